/*
 * Static factory for challenges. It creates a GameObject named after the type under the object
 * street and adds the component that matches the type. For a recognized type it also builds a
 * static eco zone on the eco-zone street and initializes the challenge with it.
 */
using UnityEngine;

public class ChallengeController : MonoBehaviour {

    #region CreateChallenge

    /// <summary>
    /// Uses one street for both the eco zone and the object, with zone times 0 and 1.
    /// </summary>
    public static Challenge CreateChallenge(ChallengeType ptype, StreetElement pstreet) {
        return CreateChallenge(ptype, pstreet, pstreet, 0, 1);
    }

    /// <summary>
    /// Lets the eco zone lie on a different street from the challenge object, again with zone times
    /// 0 and 1.
    /// </summary>
    public static Challenge CreateChallenge(ChallengeType ptype, StreetElement pstreetEz, StreetElement pstreetObj) {
        return CreateChallenge(ptype, pstreetEz, pstreetObj, 0, 1);
    }

    public static Challenge CreateChallenge(ChallengeType ptype,
                                            StreetElement pstreetEz,
                                            StreetElement pstreetObj,
                                            float pecoZoneStartTime,
                                            float pecoZoneEndTime) {

        GameObject go = Tools.NewGameObject("Challenge [" + ptype.ToString() + "]", pstreetObj.transform);
        Challenge challenge = null;

        switch (ptype) {

            case ChallengeType.Intersection:
                challenge = go.AddComponent<ChallengeIntersection>();
                break;

            case ChallengeType.RailroadCrossing:
                challenge = go.AddComponent<ChallengeRailroadCrossing>();
                break;

            // Any other type leaves challenge null, so no eco zone is built and null is returned.
            default:
                break;

        }

        if (challenge != null) {
            // The zone is created before Init because Init subscribes to it at once.
            EcoZoneStatic ecoZone = GeneratorStatic.Instance.CreateEcoZoneStatic(pstreetEz, pecoZoneStartTime, pecoZoneEndTime, "eco_zone_static");
            challenge.Init(ptype, pstreetObj, ecoZone);
        }

        return challenge;
    }

    #endregion

}
