/*
 * Holds three switches, NoTraffic, NoFuelConsumption and NoCollision, reached through an instance
 * found in the scene on first use and then cached.
 */
using UnityEngine;

public class DebugSettings : MonoBehaviour {

    #region Singleton
    private static DebugSettings instance;

    public static DebugSettings Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<DebugSettings>();
            }
            return instance;
        }
    }
    #endregion

    public bool NoTraffic;
    public bool NoFuelConsumption;
    public bool NoCollision;
}
