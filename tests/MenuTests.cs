/*
 * Checks the menus and first-run UI: the beginner hints that follow the drive, the tutorial pages,
 * the language choice across two starts, the save battery switch, and input and screen detection.
 * Input is simulated by queuing UnityEngine.Touch values and key presses on Engine and then
 * stepping frames. Drive shifts up near the top of the revs until a distance is reached, and
 * Scaled measures ButtonScaler on a given screen. HostIn runs the start program in a child process
 * under a chosen locale. Global state changed by a test (screen size, LC_ALL, frame rate) is put
 * back in finally blocks or by the test itself.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void BeginnerHintsFollowTheDriveThenTheTutorialIsDoneForGood()
    {
        Game.New();
        HintController hints = HintController.Instance;

        Game.Start();
        // The first hint shows as soon as the game starts.
        Assert.Equal(TextManager.Get("hint_1"), hints.labelHintText.text);
        Game.Pedal(1f);
        Game.Frames(20);
        Game.ShiftUp(1f);
        // The first shift up moves the hint to hint_2.
        Game.Frames(1);
        Assert.Equal(TextManager.Get("hint_2"), hints.labelHintText.text);
        // Picking up any coin moves the hint on to hint_3.
        UnityEngine.Object.FindObjectOfType<PickupCoin>().OnPickup();
        Game.Frames(1);
        Assert.Equal(TextManager.Get("hint_3"), hints.labelHintText.text);
        // Hint_3 came before 70 m were driven, so the coin moved it on, not the distance.
        Assert.True(PlayerProfile.Instance.DistanceCurrent < 70);
        string shown = Game.Output(() => Drive(150));
        Assert.Equal(TextManager.Get("hint_4"), hints.labelHintText.text);
        // Exactly one ui_ok line shows that the drive to 150 m moved the hint on once.
        Assert.Single(shown.Split('\n'), line => line == "[sound] ui_ok");
        // A sideways finger swipe from x 400 to x 200 is what moves the hint to hint_5.
        LaneSwipe(400f, 200f);
        Assert.Equal(TextManager.Get("hint_5"), hints.labelHintText.text);
        Assert.True(PlayerProfile.Instance.DistanceCurrent < 215);
        shown = Game.Output(() => Drive(300));
        Assert.Equal(TextManager.Get("hint_6"), hints.labelHintText.text);
        Assert.Single(shown.Split('\n'), line => line == "[sound] ui_ok");
        Drive(375);
        // Ending the hints stores "true" under hints_played.
        Assert.Equal("true", CryptoPlayerPrefs.GetString("hints_played", ""));

        // After a reset, the stored flag keeps the hint group hidden, while the label keeps its
        // last text.
        GameController.Instance._OnButtonResetGame();
        Game.Start();
        Game.Frames(30);
        Assert.False(hints.hintGroup.activeSelf);
        Assert.Equal(TextManager.Get("hint_6"), hints.labelHintText.text);
    }

    [Fact]
    public void TutorialPagesByClickAndSwipeWithItsTextsAndIsStoredOnTheLastPage()
    {
        Game.New();
        UITutorial tutorial = UnityEngine.Object.FindObjectOfType<UITutorial>();
        GameObject.Find("TutorialButton").SendMessage("OnClick");
        Game.Frames(2);
        AssertPage(tutorial, 1, "tutorial_text_1");
        Assert.False(tutorial.close.gameObject.activeSelf);
        // Going left on the first page stays on page 1.
        tutorial.OnClickLeft();
        Game.Frames(20);
        AssertPage(tutorial, 1, "tutorial_text_1");

        tutorial.OnClickRight();
        Game.Frames(20);
        AssertPage(tutorial, 2, "tutorial_text_2");
        // A leftward swipe of 500 px goes forward one page.
        TutorialSwipe(600f, 600f, 100f, 600f);
        AssertPage(tutorial, 3, "tutorial_text_3");
        // The rightward swipe goes back to 2. The 40 px swipe and the mostly vertical one leave
        // the page unchanged, so page 2 remains.
        TutorialSwipe(100f, 600f, 600f, 600f);
        TutorialSwipe(600f, 600f, 560f, 600f);
        TutorialSwipe(400f, 900f, 300f, 300f);
        AssertPage(tutorial, 2, "tutorial_text_2");
        // The power-up labels stay empty until page 7.
        Assert.Equal(string.Empty, tutorial.aryLabelPowerUp[0].text);

        // Five clicks go from page 2 to page 7.
        for (int i = 3; i <= 7; i++)
        {
            tutorial.OnClickRight();
            Game.Frames(20);
        }
        AssertPage(tutorial, 7, "tutorial_text_7");
        Assert.Equal(TextManager.Get("powerup_titel_1"), tutorial.aryLabelPowerUpTitle[0].text);
        Assert.Equal(TextManager.Get("tutorial_text_powerup_fillfuel"), tutorial.aryLabelPowerUp[3].text);
        // tutorial_played is written only when the last page, 9, is reached.
        Assert.False(CryptoPlayerPrefs.HasKey("tutorial_played"));
        tutorial.OnClickRight();
        Game.Frames(20);
        tutorial.OnClickRight();
        Game.Frames(20);
        AssertPage(tutorial, 9, "tutorial_text_9");
        Assert.True(tutorial.startGame.gameObject.activeSelf);
        Assert.Equal("true", CryptoPlayerPrefs.GetString("tutorial_played", ""));

        // After key A is pressed, the reopened tutorial shows the keyboard variant of page 1, and
        // a touch switches keyboard controls off again.
        Engine.PressKey(KeyCode.A);
        Game.Frames(1);
        UIController.Instance.ShowUI(UIType.Main, 0f);
        UIController.Instance.ShowUI(UIType.Tutorial, 0f);
        AssertPage(tutorial, 1, "tutorial_text_1_keyboard");
        Touch(0, TouchPhase.Began, 10f, 10f);
        Game.Frames(1);
        Assert.False(GameSettings.Instance.keyboardControls);
        UIController.Instance.ShowUI(UIType.Main, 0f);
    }

    [Fact]
    public void FirstStartTakesTheDeviceLanguageAButtonSwitchesTheLabelsAndTheChoiceSurvives()
    {
        Game.New();
        // A unique temp prefs file lets both child runs share their settings with nothing else.
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

        // The first run starts in Italian and clicks the German button. The second starts in
        // French on the same prefs.
        string first = HostIn("it_IT.UTF-8", prefs, "frames 2", "send LangDE OnClick", "frames 1");
        string second = HostIn("fr_FR.UTF-8", prefs, "frames 2");
        File.Delete(prefs);

        int italian = first.IndexOf(StartLabel(LangCode.IT));
        Assert.True(italian >= 0, first);
        // The German start label appears after the Italian one, so the button switched the labels.
        Assert.True(first.IndexOf(StartLabel(LangCode.DE)) > italian, first);
        Assert.Contains("[label] LanguageLabel: " + TextManager.Get("menu_settings_language", LangCode.DE).ToUpper(), first);
        Assert.Contains(StartLabel(LangCode.DE), second);
        // The stored German choice wins over the French device language.
        Assert.DoesNotContain(StartLabel(LangCode.FR), second);
    }

    [Fact]
    public void TheSaveBatterySwitchHoldsThirtyFramesIsStoredAndAppliedAtTheNextStart()
    {
        Game.New();
        GameSettings settings = GameSettings.Instance;
        UIToggleSwitch toggle = UnityEngine.Object.FindObjectOfType<UIToggleSwitch>();

        Tap(toggle.gameObject);
        Game.Frames(60);
        Assert.True(settings.SaveBattery);
        // Saving battery caps the frame rate at 30.
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(toggle.toggleOffsetOn, toggle.spriteToggle.transform.localPosition.x, 1);
        // The frame rate is reset to -1, so the next check proves that a new GameSettings applies
        // the stored choice by itself.
        Application.targetFrameRate = -1;
        GameObject restart = new GameObject("NextStart");
        GameSettings restarted = restart.AddComponent<GameSettings>();
        UnityEngine.Object.Destroy(restart);
        Game.Frames(1);
        Assert.True(restarted.SaveBattery);
        Assert.Equal(30, Application.targetFrameRate);

        Tap(toggle.gameObject);
        Game.Frames(60);
        Assert.False(settings.SaveBattery);
        Assert.Equal(-1, Application.targetFrameRate);
        // The switch stores its state as bool.FalseString under frame_rate.
        Assert.Equal(bool.FalseString, CryptoPlayerPrefs.GetString("frame_rate", ""));
        Assert.Equal(toggle.toggleOffsetOff, toggle.spriteToggle.transform.localPosition.x, 1);
    }

    /// <summary>
    /// Sends the press, release and click messages a real tap delivers to the widget.
    /// </summary>
    private static void Tap(GameObject pwidget)
    {
        pwidget.SendMessage("OnPress", true);
        pwidget.SendMessage("OnPress", false);
        pwidget.SendMessage("OnClick");
    }

    [Fact]
    public void InputScreenShapeAndSmallScreensAreDetected()
    {
        Game.New();
        GameSettings settings = GameSettings.Instance;
        Engine.PressKey(KeyCode.A);
        Game.Frames(1);
        Assert.True(settings.keyboardControls);
        Touch(0, TouchPhase.Began, 10f, 10f);
        Game.Frames(1);
        Assert.False(settings.keyboardControls);

        // A 720 x 1280 portrait screen at 320 dpi scales buttons by 1 and builds no side terrain
        // models.
        Assert.Equal(1f, Scaled(720, 1280));
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<TerrainElementStatic>(), t => t.models.Exists(m => m.Find("left_model") != null));
        try
        {
            // The smaller 480 x 800 screen scales buttons by 1.1.
            Assert.Equal(1.1f, Scaled(480, 800));
            Engine.SetScreen(1280, 720, 320f);
            Game.Frames(1);
            Assert.True(settings.landscapeView);
            // Game.New rebuilds the world in landscape, which adds side models 100 units left and
            // right of the forest terrain's model.
            Game.New();
            TerrainElementStatic terrain = Array.Find(UnityEngine.Object.FindObjectsOfType<TerrainElementStatic>(), t => t.name.StartsWith("terrain_forest_2x20("));
            Transform model = terrain.models[0];
            Assert.Equal(model.localPosition.x + 100f, model.Find("left_model").localPosition.x, 2);
            Assert.Equal(model.localPosition.x - 100f, model.Find("right_model").localPosition.x, 2);
        }
        finally
        {
            // The finally restores the portrait screen for later tests, even after a failure.
            Engine.SetScreen(720, 1280, 320f);
            Game.Frames(1);
        }
        Assert.False(settings.landscapeView);
    }

    private static void AssertPage(UITutorial ptutorial, int pstep, string ptextKey)
    {
        Assert.Equal(TextManager.Get("tutorial_title_" + pstep), ptutorial.title.text);
        Assert.Equal(TextManager.Get(ptextKey), ptutorial.instructions.text);
        // Steps are numbered from 1 but stored from index 0.
        Assert.Equal("Tutorial_Circle_Active", ptutorial.steps[pstep - 1].spriteName);
    }

    private static void Touch(int pfinger, TouchPhase pphase, float px, float py)
    {
        // Touch is a struct, so a fresh value is filled field by field and then queued on Engine.
        Touch touch = new Touch();
        touch.fingerId = pfinger;
        touch.phase = pphase;
        touch.position = new Vector2(px, py);
        Engine.AddTouch(touch);
    }

    private static void TutorialSwipe(float px0, float py0, float px1, float py1)
    {
        Touch(0, TouchPhase.Began, px0, py0);
        Game.Frames(1);
        Touch(0, TouchPhase.Ended, px1, py1);
        Game.Frames(20);
    }

    /// <summary>
    /// A finger across the road: the car's lane switch.
    /// </summary>
    private static void LaneSwipe(float px0, float px1)
    {
        // Uses finger 1 at y 600 over three frames: began, moved, ended.
        Touch(1, TouchPhase.Began, px0, 600f);
        Game.Frames(1);
        Touch(1, TouchPhase.Moved, px1, 600f);
        Game.Frames(1);
        Touch(1, TouchPhase.Ended, px1, 600f);
        Game.Frames(1);
    }

    /// <summary>
    /// Full throttle, shifting up near the top of the revs, until pmeters are driven.
    /// </summary>
    private static void Drive(int pmeters)
    {
        Assert.True(Game.Until(() =>
        {
            // Shifts up past 6000 rpm unless already in top gear. It fails after 900 frames if
            // pmeters are not reached.
            if (Game.Car.Engine.Rpm > 6000f && !Game.Car.Gearbox.IsGearMax())
                Game.ShiftUp(1f);
            return PlayerProfile.Instance.DistanceCurrent >= pmeters;
        }, 900));
        Game.Frames(1);
    }

    /// <summary>
    /// The scale ButtonScaler gives its buttons on a screen of pwidth x pheight at 320 dpi.
    /// </summary>
    private static float Scaled(int pwidth, int pheight)
    {
        Engine.SetScreen(pwidth, pheight, 320f);
        GameObject go = new GameObject("Scaler");
        // The object stays inactive while ButtonScaler is added, so Unity delays its Awake until
        // the button list is set and the object is activated.
        go.SetActive(false);
        Transform button = new GameObject("Button").transform;
        go.AddComponent<ButtonScaler>().lstButtons = new[] { button };
        go.SetActive(true);
        UnityEngine.Object.Destroy(go);
        UnityEngine.Object.Destroy(button.gameObject);
        Engine.SetScreen(720, 1280, 320f);
        // Destroy takes effect only at the end of the frame, so the button's scale can still be
        // read.
        return button.localScale.x;
    }

    private static string StartLabel(LangCode plang)
    {
        return "[label] StartLabel: " + TextManager.Get(TextManager.START_GAME, plang).ToUpper();
    }

    /// <summary>
    /// The start program on a device whose language is pculture (the child takes the UI culture from LC_ALL).
    /// </summary>
    private static string HostIn(string pculture, string pprefs, params string[] pcommands)
    {
        // LC_ALL is saved and restored in finally. A saved null removes the variable again.
        string old = Environment.GetEnvironmentVariable("LC_ALL");
        Environment.SetEnvironmentVariable("LC_ALL", pculture);
        try
        {
            return Game.Host(pprefs, pcommands);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LC_ALL", old);
        }
    }
}
