/*
 * Holds the game flow and is reached through a lazily found singleton. It tracks a GameState
 * (idle, running, pause, game over), announced through EventSetGameState, and a GameOverState
 * reason that hides the UI and plays the engine sound. While the game runs, Update watches the
 * player vehicle's fuel, engine, speed and gear to decide when the game ends. Button methods move
 * between states and show the matching UI, and RestartGame runs ResetGame and then StartGame.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    #region Singleton
    private static GameController instance;

    public static GameController Instance {
        get {
            // The scene is searched only while the cached reference is null.
            if (instance == null) {
                instance = FindObjectOfType<GameController>();
            }
            return instance;
        }
    }
    #endregion

    #region Events

    // game state event
    public delegate void EhdlGameState(GameState pstate);
    /// <summary>
    /// Raised only by SetState, and only when the state actually changes.
    /// </summary>
    public static event EhdlGameState EventSetGameState;

    // reset game event - to call while game state doesn't change
    public delegate void Ehdl();
    /// <summary>
    /// Raised by StartGame after the state is already Running.
    /// </summary>
    public static event Ehdl EventStartGame;

    public static event Ehdl EventResetGame;

    #endregion

    #region GameState

    public GameState state = GameState.Idle;

    public GameState State {
        get { return state; }
    }

    /// <summary>
    /// The early return stops handlers from firing twice. For example, if the engine dies and the
    /// vehicle is stopped in the same frame, Update calls SetState(GameOver) twice, and the second
    /// call returns at once.
    /// </summary>
    private void SetState(GameState pstate){

        if (state == pstate){
            return;
        }

        state = pstate;

        // Entering GameOver hides all UI and asks for the rate UI before listeners hear the new
        // state.
        if (state == GameState.GameOver) {
            UIController.Instance.HideAll();
            EventManager.Call_EventShowRateUI();
        }

        if (EventSetGameState != null) {
            EventSetGameState(state);
        }
    }

    #endregion

    #region GameOverState

    private GameOverState gameOverState;

    public GameOverState GameOverState {
        get { return gameOverState; }
    }

    /// <summary>
    /// Undefined means no end condition is pending. Any other reason hides the UI, and going back
    /// to Undefined while running shows the game UI again. For example, an empty tank sets NoFuel
    /// and hides the UI; if fuel returns before the car stops, Update sets Undefined and the game
    /// UI comes back.
    /// </summary>
    private void SetGameOverState(GameOverState pstate) {

        if (gameOverState == pstate) {
            return;
        }

        gameOverState = pstate;

        if (gameOverState != GameOverState.Undefined) {
            UIController.Instance.HideAll();
        } else {
            if (state == GameState.Running) {
                UIController.Instance.ShowUI(UIType.Game);
            }
        }

        if (gameOverState == GameOverState.NoFuel || gameOverState == GameOverState.EngineDamage) {
            AudioController.Play("engine_dies");
        }

    }

    #endregion

    [HideInInspector] public PlayerVehicle playerVehicle;
    [HideInInspector] public int curVehicle;
    public GameObject[] aryVehicles;
    private AndroidDialog _dialog;

    #region Unity Event Methods

    void Awake() {
        // The saved vehicle index, 0 by default, is used directly as an index into aryVehicles, so
        // it must fall within the array's length.
        curVehicle = CryptoPlayerPrefs.GetInt("current_car", 0);
        // Instance finds a GameController in the scene if the static field is still null, and
        // caches it.
        Instance.playerVehicle = aryVehicles[curVehicle].GetComponent<PlayerVehicle>();
        EventManager.EventCrash += HandleEventCrash;
    }

    void Start() {
        // Setting Undefined first makes the Idle set by ResetGame count as a change, so
        // EventSetGameState fires even though state starts as Idle.
        SetState(GameState.Undefined);
        ResetGame();
    }

    void OnDestroy() {
        EventManager.EventCrash -= HandleEventCrash;
    }

    #endregion

    #region Event Handlers

    void HandleEventCrash() {
        // Assigns the field directly, so SetGameOverState's UI and sound effects do not run for a
        // crash; SetState(GameOver) still hides the UI.
        gameOverState = GameOverState.Crash;
        SetState(GameState.GameOver);
    }

    #endregion

    #region Setup Screens

    // prepare to start a new game
    public void ResetGame() {
        // Clearing the reason while not running only changes the field, because the game UI is
        // shown only for the Running state.
        SetGameOverState(GameOverState.Undefined);
        SetState(GameState.Idle);
        EventResetGame();
    }

    // start a new game
    public void StartGame() {
        // Clears the reason without SetGameOverState's UI side effects.
        gameOverState = GameOverState.Undefined;
        SetState(GameState.Running);
        EventStartGame();
    }

    // resume playing after game over
    public void RestartGame() {
        ResetGame();
        StartGame();
    }

    void Update() {

        if (state == GameState.Running) {

            // check if player is out of petrol
            if (!playerVehicle.HasFuel()) {
                // An empty tank only records NoFuel; the game does not end until the stop check
                // below passes, and having fuel again clears the reason.
                SetGameOverState(GameOverState.NoFuel);
            } else {
                SetGameOverState(GameOverState.Undefined);
            }

            // check if engine is damaged
            if (playerVehicle.Engine.State == VehicleEngineState.Dead && playerVehicle.HasFuel()) {
                // Engine death counts only while fuel remains, so an empty tank stays classed as
                // NoFuel; this case ends the game at once.
                SetGameOverState(GameOverState.EngineDamage);
                SetState(GameState.GameOver);
            }

            // check if vehicle stopped
            if (gameOverState != GameOverState.Undefined && playerVehicle.Speed == 0 &&
                playerVehicle.Gearbox.CurrentGearId == 0) {
                // A pending reason ends the game only when speed is exactly 0 and the gear id is
                // 0, so a car that runs out of fuel while rolling keeps the game running until it
                // stops.
                SetState(GameState.GameOver);
            }

            // is back key pressed
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // Escape is also the key Unity reports for the Android back button.
                _OnButtonPauseGame();
            }
        }
    }

    /// <summary>
    /// YES quits the application; any other answer unsubscribes this handler and destroys the
    /// dialog object.
    /// </summary>
    void HandleDialogEvent(AndroidDialogResult result) {

        if (result == AndroidDialogResult.YES) {
            Application.Quit();
        } else {
            _dialog.ActionComplete -= HandleDialogEvent;
            Destroy(_dialog.gameObject);
        }
    }

    #endregion

    /// <summary>
    /// Starts directly without ResetGame, unlike RestartGame.
    /// </summary>
    public void Restart() {
        StartGame();
    }

    #region Button Events

    public void _OnButtonResetGame() {
        ResetGame();
        UIController.Instance.ShowUI(UIType.Main);
    }

    public void _OnButtonStartGame() {
        StartGame();
        UIController.Instance.ShowUI(UIType.Game);
    }

    public void _OnButtonRestartGame() {
        RestartGame();
        UIController.Instance.ShowUI(UIType.Game);
    }

    public void _OnButtonPauseGame() {
        // Only a running game pauses and only a paused game resumes, so repeated presses are
        // ignored.
        if (state == GameState.Running) {
            SetState(GameState.Pause);
            UIController.Instance.ShowUI(UIType.Pause);
        }
    }

    public void _OnButtonResumeGame() {
        if (state == GameState.Pause) {
            SetState(GameState.Running);
            UIController.Instance.ShowUI(UIType.Game);
        }
    }

    #endregion
}
