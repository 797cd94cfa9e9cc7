/*
 * Railroad crossing challenge. OnInit places the pooled crossing asset at the middle of the street
 * curve, facing along the street. Eco zone results are relayed to the asset as success or failure,
 * and ReturnToPool gives the asset back.
 */
using UnityEngine;

public class ChallengeRailroadCrossing : Challenge {

    #region Fields

    ChallengeAsset crossing;

    #endregion

    #region Unity Event Methods

    public override void Awake() {
        base.Awake();
        type = ChallengeType.RailroadCrossing;
    }

    #endregion

    #region Event Methods

    protected override void OnInit() {
        base.OnInit();

        Vector3 pos = streetElement.GetBezierPoint(0.5f);

        // End minus start faces the asset from curve point 0 toward point 1.
        Quaternion rot = Quaternion.LookRotation(streetElement.GetBezierPoint(1) - streetElement.GetBezierPoint(0));

        GameObject go = null;
        // The crossing uses a single pool key whatever the scenery; on a failed Get, crossing
        // stays unset.
        if (ObjectPoolManager.Instance.Get("railroad_crossing", out go, pos, rot, this.transform)) {
            crossing = go.GetComponent<ChallengeAsset>();
        }
    }

    #endregion

    #region Event Handlers

    protected override void HandleEventSetEcoZoneState(EcoZoneStatic pecoZone, EcoZoneState pecoZoneState) {
        base.HandleEventSetEcoZoneState(pecoZone, pecoZoneState);

        if (pecoZoneState == EcoZoneState.Success) {
            crossing.SetSuccess();
        }

        // States other than Success and Failure reach neither branch.
        if (pecoZoneState == EcoZoneState.Failure) {
            crossing.SetFailure();
        }
    }

    #endregion

    #region Public Methods

    public override void ReturnToPool() {
        base.ReturnToPool();
        ObjectPoolManager.Instance.Return(crossing.gameObject);
    }

    #endregion
}
