/*
 * Switches between the game's UI screens. In Awake it gathers every UIBase under it, initialises
 * each with itself, and subscribes to game state changes. ShowUI shows the screens whose Type
 * matches, hides the rest, records the previous screen and raises EventShowUI. On game over it
 * shows the GameOver screen and reports stats and the score. It also fades a background sprite
 * toward a target colour each frame and spawns pooled hint labels.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour {

    #region Singleton
    private static UIController instance;

    public static UIController Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<UIController>();
            }
            return instance;
        }
    }
    #endregion

    #region Events

    public delegate void EhdlShowUI(UIType ptype);
    public static event EhdlShowUI EventShowUI;

    #endregion

    public UIType uiType;
    public UIType uiTypeLast;

    public UISprite spriteBackground;
    public Color backgroundTargetColor = Color.clear;

    private UIBase[] uis;

    #region Unity Event Methods

    void Awake() {
        // Passing true includes inactive children, so screens that start hidden are found too.
        uis = GetComponentsInChildren<UIBase>(true);
        foreach (UIBase ui in uis) {
            ui.Init(this);
        }
        GameController.EventSetGameState += HandleEventSetGameState;
    }

    void OnDestroy() {
        GameController.EventSetGameState -= HandleEventSetGameState;
    }

    void Start() {
        // Start runs after every Awake, so all screens are initialised before Main is shown.
        ShowUI(UIType.Main);
    }

    void Update() {
        if (spriteBackground) {
            // Moves 5·deltaTime of the remaining gap each frame, about 8% at 60 fps. The colour
            // eases toward the target with no fixed end time.
            spriteBackground.color = Color.Lerp(spriteBackground.color, backgroundTargetColor, 5.0f * Time.deltaTime);
        }
    }

    #endregion

    #region Event Handlers

    void HandleEventSetGameState(GameState pstate) {
        if (pstate == GameState.GameOver) {
            ShowUI(UIType.GameOver);
            GoogleAnalyticsController.SendGameOverStats(GameController.Instance.GameOverState, GeneratorStatic.Instance.Stage);
            GameCenterController.Instance.SubmitScore(PlayerProfile.Instance.DistanceCurrent);
        }
    }

    #endregion

    #region Screens

    // the screen left is kept in uiTypeLast, "no screen" is not kept
    private void SetUIType(UIType ptype) {
        // Main then GameOver leaves Main in uiTypeLast. Showing the same screen twice, or coming
        // back from HideAll, leaves it unchanged.
        if (uiType != ptype && uiType != UIType.Undefined) {
            uiTypeLast = uiType;
        }
        uiType = ptype;
    }

    public void ShowUI(UIType ptype) {
        SetUIType(ptype);

        foreach (UIBase ui in uis) {
            if (ui.Type == ptype) {
                ui.Show();
            } else {
                ui.Hide();
            }
        }

        if (EventShowUI != null) {
            // Raised after showing and hiding, so listeners see the final state.
            EventShowUI(ptype);
        }
    }

    public void ShowUI(UIType ptype, float pdelay) {
        // A delayed show is not cancelled by later calls. It replaces whatever screen is up when
        // its time comes.
        if (pdelay > 0) {
            StartCoroutine(ShowUIDelayed(ptype, pdelay));
        } else {
            ShowUI(ptype);
        }
    }

    IEnumerator ShowUIDelayed(UIType ptype, float pdelay) {
        yield return new WaitForSeconds(pdelay);
        ShowUI(ptype);
    }

    public void HideAll() {
        // Unlike ShowUI, this raises no EventShowUI.
        SetUIType(UIType.Undefined);

        foreach (UIBase ui in uis) {
            ui.Hide();
        }
    }

    #endregion

    #region Hints

    public void ShowHint(string ptext, bool pplaySound) {
        ShowHint(ptext, Tools.COLOR_GREEN, pplaySound);
    }

    public void ShowHint(string ptext, Color pcolor, bool pplaySound) {
        // The hint comes from the pool with this transform as its parent and position.
        GameObject hint = FastPoolManager.FastInstantiate(FastPoolTools.ID_UI_HINT_LABEL, transform.position, transform.rotation, transform);
        hint.GetComponent<UIHintLabel>().Init(ptext, pcolor);

        if (pplaySound) {
            AudioController.Play("ui_popup");
        }
    }

    #endregion
}
