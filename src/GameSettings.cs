/*
 * Singleton for device settings. Awake keeps the screen awake, loads the battery-saving choice,
 * and hides and locks the cursor. Each frame it infers whether keys or touch are in use and
 * whether the screen is landscape. Setting SaveBattery applies the frame-rate cap and saves the
 * choice at once.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {

    #region Singleton
    private static GameSettings instance;

    public static GameSettings Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<GameSettings>();
            }
            return instance;
        }
    }
    #endregion

    #region Player Preferences

    public bool keyboardControls;
    public bool landscapeView;

    private bool fixedFrameRate;

    public bool SaveBattery {
        get { return fixedFrameRate; }
        // Awake loads the value through this setter, so loading also applies the cap and writes
        // the value back to storage.
        set {
            fixedFrameRate = value;
            SwitchFrameRate();
        }
    }

    #endregion

    #region Unity Event Methods

    void Awake() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        //load preferences
        SaveBattery = bool.Parse(CryptoPlayerPrefs.GetString("frame_rate", bool.FalseString));

        if (Screen.width > Screen.height) {
            landscapeView = true;
        } else {
            landscapeView = false;
        }

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    #endregion

    #region Event Methods

    void SwitchFrameRate() {
        // 30 caps the frame rate to save battery, while -1 returns to the platform's default rate.
        Application.targetFrameRate = fixedFrameRate ? 30 : -1;

        CryptoPlayerPrefs.SetString("frame_rate", fixedFrameRate.ToString());
    }

    #endregion

    #region Update

    void Update() {
        // Touch is checked after keys, so in a frame with both, keyboardControls ends up false.
        if (Input.anyKey) {
            keyboardControls = true;
        }

        if (Input.touchCount > 0) {
            keyboardControls = false;
        }

        if (Screen.width > Screen.height) {
            landscapeView = true;
        } else {
            landscapeView = false;
        }
    }

    #endregion
}
