/*
 * Checks the screen flow of UIController: ShowUI fades one panel in and the others out, keeps the
 * previous screen in uiTypeLast and raises EventShowUI for every screen shown. Game buttons and an
 * empty tank move between the game, pause and game-over screens while the camera keeps its place
 * behind the car. Shift hints are labels from a pool that rise, fade and return to it. Buttons are
 * pressed by sending OnClick to objects found by name, and frames are advanced before panel alpha
 * is read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void ShowUIShowsTheMatchingScreenKeepsTheLastAndTellsIt()
    {
        Game.New();
        UIController ui = UIController.Instance;
        UIBase selection = Object.FindObjectOfType<UICarSelection>();
        UIBase tutorial = Object.FindObjectOfType<UITutorial>();
        List<UIType> told = new List<UIType>();
        UIController.EhdlShowUI handler = t => told.Add(t);
        UIController.EventShowUI += handler;
        try
        {
            // After 20 frames the selection panel is fully shown and the tutorial panel hidden;
            // Main, shown by Game.New, becomes the last screen.
            Send("CarSelectionButton");
            Game.Frames(20);
            Assert.Equal(UIType.CarSelection, ui.uiType);
            Assert.Equal(UIType.Main, ui.uiTypeLast);
            Assert.Equal(1f, selection.panel.alpha);
            Assert.Equal(0f, tutorial.panel.alpha);

            Send("TutorialButton");
            Game.Frames(20);
            Assert.Equal(0f, selection.panel.alpha);
            Assert.Equal(1f, tutorial.panel.alpha);
            // Back returns to the last screen at once, and the tutorial becomes the last.
            Send("BackButton");
            Assert.Equal(UIType.CarSelection, ui.uiType);
            Assert.Equal(UIType.Tutorial, ui.uiTypeLast);

            // A delayed switch: the screen is still CarSelection after 20 frames and Pause only
            // after 40.
            ui.ShowUI(UIType.Pause, 0.5f);
            Game.Frames(20);
            Assert.Equal(UIType.CarSelection, ui.uiType);
            Game.Frames(20);
            Assert.Equal(UIType.Pause, ui.uiType);

            // HideAll sets uiType to Undefined and fades every panel, but leaves uiTypeLast alone,
            // so the next ShowUI still records Pause as last.
            ui.HideAll();
            Game.Frames(20);
            Assert.Equal(UIType.Undefined, ui.uiType);
            Assert.Equal(0f, selection.panel.alpha);
            ui.ShowUI(UIType.Main);
            Assert.Equal(UIType.Pause, ui.uiTypeLast);
            // HideAll raises no EventShowUI; the list holds exactly the five screens shown, the
            // Back press included.
            Assert.Equal(new[] { UIType.CarSelection, UIType.Tutorial, UIType.CarSelection, UIType.Pause, UIType.Main }, told);
        }
        finally
        {
            UIController.EventShowUI -= handler;
        }
    }

    [Fact]
    public void TheGameButtonsAndGameOverMoveTheScreensAndTheCameraFollows()
    {
        Game.New();
        UIController ui = UIController.Instance;
        Send("StartButton");
        Assert.Equal(UIType.Game, ui.uiType);
        Send("PauseButton");
        Assert.Equal(UIType.Pause, ui.uiType);
        Send("ResumeButton");
        Assert.Equal(UIType.Game, ui.uiType);

        // With NoFuelConsumption set, 60 frames of throttle leave the fuel unchanged; the flag is
        // cleared in finally because DebugSettings is shared.
        DebugSettings.Instance.NoFuelConsumption = true;
        try
        {
            float fuel = Game.Car.Fuel;
            Game.Pedal(0.68f);
            Game.Frames(60);
            Assert.Equal(fuel, Game.Car.Fuel);
        }
        finally
        {
            DebugSettings.Instance.NoFuelConsumption = false;
        }
        Transform car = Game.Car.transform;
        Vector3 behind = car.position + Quaternion.Euler(0f, car.eulerAngles.y, 0f) * CameraController.Instance.offset;
        Assert.True(Vector3.Distance(behind, CameraController.Instance.cam.transform.position) < 0.01f);

        // An empty tank hides the UI on the next frame, and within 300 frames the game-over screen
        // follows with Game as the last screen.
        Game.Car.Fuel = 0f;
        Game.Frames(1);
        Assert.Equal(UIType.Undefined, ui.uiType);
        Assert.True(Game.Until(() => GameController.Instance.State == GameState.GameOver, 300));
        Assert.Equal(UIType.GameOver, ui.uiType);
        Assert.Equal(UIType.Game, ui.uiTypeLast);
        Send("GameOverMenuButton");
        Assert.Equal(UIType.Main, ui.uiType);
    }

    [Fact]
    public void ShiftHintsRiseFadeAndGoBackToTheirPool()
    {
        Game.New();
        Game.Start();
        Game.Pedal(0.68f);
        Game.Frames(90);
        UIHintLabel hint = null;
        // Game.Output captures what the shift prints: the perfect-shift and popup sounds.
        string output = Game.Output(() => hint = NewHint(() => Game.ShiftUp(0.68f)));
        Assert.Contains("[sound] shift_perfect", output);
        Assert.Contains("[sound] ui_popup", output);
        Assert.Equal("Perfect", hint.label.text);
        Assert.Equal(Tools.COLOR_GREEN, hint.label.color);
        Assert.Same(UIController.Instance.transform, hint.transform.parent);

        // Over 120 frames the hint rises and stays opaque, then fades to between 0.2 and 0.8, then
        // is deactivated and moved out from under UIController.
        float y = hint.transform.position.y;
        Game.Frames(40);
        Assert.True(hint.transform.position.y > y);
        Assert.Equal(1f, hint.label.alpha);
        Game.Frames(40);
        Assert.InRange(hint.label.alpha, 0.2f, 0.8f);
        Game.Frames(40);
        Assert.False(hint.gameObject.activeSelf);
        Assert.NotSame(UIController.Instance.transform, hint.transform.parent);

        // on the throttle the shift fails: a red hint from the pool, fresh again
        UIHintLabel failed = NewHint(() => Object.FindObjectOfType<UIThrottleBrake>()._ShiftUp());
        Assert.Equal("Release throttle", failed.label.text);
        Assert.Equal(Tools.COLOR_RED, failed.label.color);
        Game.Frames(40);
        Assert.Equal(1f, failed.label.alpha);
    }

    private static void Send(string pname)
    {
        GameObject.Find(pname).SendMessage("OnClick");
    }

    private static UIHintLabel NewHint(System.Action paction)
    {
        // Labels present before the action are excluded, and Single fails the test unless exactly
        // one new label appeared.
        UIHintLabel[] before = Object.FindObjectsOfType<UIHintLabel>();
        paction();
        return Object.FindObjectsOfType<UIHintLabel>().Except(before).Single();
    }
}
