/*
 * Intersection challenge. After the base Init, OnInit takes a pooled intersection asset and places
 * it at the middle of the street curve under this object. The eco zone handler marks that asset as
 * succeeded, and ReturnToPool gives it back to the pool.
 */
using UnityEngine;

public class ChallengeIntersection : Challenge {

    #region Fields

    ChallengeAsset intersection;

    #endregion

    #region Unity Event Methods

    public override void Awake() {
        base.Awake();
        // Sets the type before Init runs; Init then overwrites it with the passed type.
        type = ChallengeType.Intersection;
    }

    #endregion

    #region Event Methods

    protected override void OnInit() {
        base.OnInit();

        Vector3 pos = streetElement.GetBezierPoint(0.5f);

        // Start minus end turns the asset toward the street's start, the opposite of the railroad
        // crossing's facing.
        Quaternion rot = Quaternion.LookRotation(streetElement.GetBezierPoint(0) - streetElement.GetBezierPoint(1));

        string strAssetType = string.Empty;

        switch (streetElement.TrackElement.scenery) {
            case SceneryType.Forest:
                strAssetType = "intersection_1";
                break;
            case SceneryType.Country:
                // With int arguments Random.Range excludes the upper bound, so it draws 0 or 1 and
                // each country variant has an even chance.
                if (Random.Range(0, 2) == 0) {
                    strAssetType = "intersection_1";
                } else {
                    strAssetType = "intersection_2";
                }
                break;
            default:
                strAssetType = "intersection_1";
                break;
        }

        if (!string.IsNullOrEmpty(strAssetType)) {
            GameObject go = null;
            // If the pool yields nothing for the key, intersection stays unset.
            if (ObjectPoolManager.Instance.Get(strAssetType, out go, pos, rot, this.transform)) {
                intersection = go.GetComponent<ChallengeAsset>();
            }
        }
    }

    #endregion

    #region Event Handlers

    protected override void HandleEventSetEcoZoneState(EcoZoneStatic pecoZone, EcoZoneState pecoZoneState) {
        base.HandleEventSetEcoZoneState(pecoZone, pecoZoneState);

        // Only Success is passed on; a failure leaves the asset unchanged.
        if (pecoZoneState == EcoZoneState.Success) {
            intersection.SetSuccess();
        }
    }

    #endregion

    #region Public Methods

    public override void ReturnToPool() {
        base.ReturnToPool();
        ObjectPoolManager.Instance.Return(intersection.gameObject);
    }

    #endregion

}
