/*
 * Checks the game's outward calls by what they print: the rate dialog, links and sharing,
 * achievements and leaderboards, analytics on game over, and the Tools helpers. Game.Output
 * captures lines tagged such as [dialog], [url], [share], [achievement], [leaderboard] and
 * [analytics]. NativeDialog.Press answers the open dialog with a button number and returns false
 * when none is open. Runs through Game.Host get their own prefs file, which the test deletes
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void RateDialogComesOnTheThirtiethAndNinetiethGameOverUntilRatedOrDeclined()
    {
        Game.New();
        string dialog = "[dialog] " + TextManager.Get(TextManager.RATE_DIALOG_HEADER) + ": " + TextManager.Get(TextManager.RATE_DIALOG_MESSAGE);

        // Each game over raises games_played and the dialog is shown at 30: 28 becomes 29 with
        // nothing shown, then 30 shows it. Button 2 keeps it on offer, so 31 passes quietly and 90
        // shows it again.
        CryptoPlayerPrefs.SetInt("games_played", 28);
        Assert.DoesNotContain("[dialog]", GameOver());
        Assert.Contains(dialog, GameOver());
        Assert.True(NativeDialog.Press(2));
        Assert.DoesNotContain("[dialog]", GameOver());
        Assert.Equal(31, CryptoPlayerPrefs.GetInt("games_played", 0));

        CryptoPlayerPrefs.SetInt("games_played", 89);
        Assert.Contains(dialog, GameOver());
        // Button 3 declines: at 29 the next game over neither shows the dialog nor counts, so
        // games_played stays 29.
        Assert.True(NativeDialog.Press(3));
        CryptoPlayerPrefs.SetInt("games_played", 29);
        Assert.DoesNotContain("[dialog]", GameOver());
        Assert.Equal(29, CryptoPlayerPrefs.GetInt("games_played", 0));

        // Setting show_rate_dialog to "true" offers it again; button 1 prints a single [url] line
        // for the store page, after which even the 90th game over shows nothing.
        CryptoPlayerPrefs.SetString("show_rate_dialog", "true");
        Assert.Contains(dialog, GameOver());
        Assert.Equal("[url] market://details?id=ch.dordeFen.EcoDriver", Game.Output(() => NativeDialog.Press(1)).Trim());
        CryptoPlayerPrefs.SetInt("games_played", 89);
        Assert.DoesNotContain("[dialog]", GameOver());
    }

    [Fact]
    public void LinksOpenTheAppWhenInstalledElseTheWebAndSharingSharesTheTranslatedText()
    {
        Game.New();
        HashSet<string> installed = AndroidNativeUtility.InstalledPackages;
        LangCode lang = TextManager.Instance.Lang;
        try
        {
            // With no packages installed the social links open web pages; with the Facebook and
            // Twitter apps installed the same calls open app links. The website button prints its
            // own url either way.
            AndroidNativeUtility.InstalledPackages = new HashSet<string>();
            string web = Game.Output(OpenLinks);
            AndroidNativeUtility.InstalledPackages = new HashSet<string> { "com.facebook.katana", "com.twitter.android" };
            string app = Game.Output(OpenLinks);
            // In French, sharing prints the French share text after the game's title; the original
            // language and package set are put back in finally.
            TextManager.Instance.SwitchLangTo(LangCode.FR);
            string share = Game.Output(() => GameObject.Find("ShareButton").SendMessage("OnClick"));

            string site = "[url] " + GameObject.Find("WebsiteButton").GetComponent<UIButtonOpenURL>().url + "\n";
            Assert.Equal(site + "[url] https://www.facebook.com/dradelix.ch\n[url] http://www.twitter.com/dradelix\n", web);
            Assert.Equal(site + "[url] fb://page/YOUR_FACEBOOK_PAGE_ID\n[url] twitter://user?screen_name=dradelix\n", app);
            Assert.Equal("[share] Eco Driver: " + TextManager.Get(TextManager.SHARE_TEXT, LangCode.FR) + "\n", share);
            Assert.True(Facebook.Unity.FB.IsInitialized);
        }
        finally
        {
            AndroidNativeUtility.InstalledPackages = installed;
            TextManager.Instance.SwitchLangTo(lang);
        }
    }

    [Fact]
    public void AchievementsAndScoresReachTheGameServiceOnlyOnceSignedIn()
    {
        Game.New();
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        // Four perfect shifts and 24 eco-zone successes are one short of the 5 and 25
        // achievements, so a single further one unlocks each.
        File.WriteAllText(prefs, "{\"total_perfect_shifts\":\"i:4\",\"total_eco_zone_successes\":\"i:24\",\"total_coins\":\"i:499\"}");
        // A full-throttle start released after 5 frames and shifted up at once; it is played in
        // both games.
        string[] fastShift = { "call UIThrottleBrake.OnPress", "call UISlider.set_value 1", "frames 5", "call UIThrottleBrake.OnRelease", "frames 1", "call UIThrottleBrake._ShiftUp" };
        List<string> commands = new List<string> { "frames 2", "call GameController._OnButtonStartGame" };
        commands.AddRange(fastShift);
        commands.AddRange(new[] { "call PickupCoin.OnPickup", "call EventManager.Call_EventCrash", "frames 1",
            "send LeaderboardButton OnClick", "send LeaderboardButton OnClick", "call GameController._OnButtonRestartGame" });
        commands.AddRange(fastShift);
        commands.AddRange(new[] { "call EventManager.Call_EventGearShiftPerfect", "call EventManager.Call_EventEcoZoneSuccess",
            "call EventManager.Call_EventCrash", "frames 1", "send AchievementsButton OnClick" });

        string output = Game.Host(prefs, commands.ToArray());
        // Everything before the first "try to connect" counts as signed out and must hold no
        // achievement or leaderboard line; the progress made before sign-in is expected to arrive
        // after it.
        string signedOut = output.Substring(0, output.IndexOf("try to connect"));
        string signedIn = output.Substring(signedOut.Length);

        Assert.DoesNotContain("[achievement]", signedOut);
        Assert.DoesNotContain("[leaderboard]", signedOut);
        Assert.Contains("[leaderboard] no scores", signedIn);
        foreach (string line in new[] { "fast_shifter unlocked", "perfect_shift_5 unlocked", "eco_zone_success_25 unlocked",
            "perfect_shift_50 +1 (1/50)", "eco_zone_success_50 +1 (1/50)", "pickup_coin_500: 0%", "fast_shifter: 100%" })
        {
            // Each expected line is matched with its newline, so a longer line with the same start
            // does not pass.
            Assert.Contains("[achievement] " + line + "\n", signedIn);
        }
        Assert.Contains("[leaderboard] leaderboard_combi: submitted 0", signedIn);
        Assert.DoesNotContain("[error]", output);

        // current_car 2 in the prefs selects the third car, so its crash score goes to that car's
        // own leaderboard.
        File.WriteAllText(prefs, "{\"current_car\":\"i:2\"}");
        output = Game.Host(prefs, "frames 2", "send AchievementsButton OnClick", "call GameController._OnButtonStartGame", "call EventManager.Call_EventCrash", "frames 1");
        File.Delete(prefs);
        Assert.Contains("[leaderboard] leaderboard_truck: submitted 0", output);
    }

    [Fact]
    public void GameOverSendsItsStateAndStageToAnalytics()
    {
        Game.New();
        string output = GameOver();

        // One game over sends three events under the same category: the state, the stage, and both
        // together; an immediate crash is stage 0, and SendGameOverStats passes any stage through,
        // as 3 shows.
        string category = "[analytics] Game Over Stats / ";
        Assert.Contains(category + "Game Over State / Crash / -1\n", output);
        Assert.Contains(category + "Stage / 0 / -1\n", output);
        Assert.Contains(category + "Game Over State / Stage / Crash / 0 / -1\n", output);
        Assert.Contains(category + "Stage / 3 / -1\n", Game.Output(() => GoogleAnalyticsController.SendGameOverStats(GameOverState.NoFuel, 3)));
    }

    [Fact]
    public void ToolsConvertColoursRoundFindTheGroundAndPlaceNewObjectsAtTheParent()
    {
        Game.New();
        Tools tools = new GameObject("Tools").AddComponent<Tools>();
        Transform parent = new GameObject("Parent").transform;
        try
        {
            // ColorToHex writes six uppercase hex digits with no alpha, and HexToColor reads them
            // back unchanged.
            Assert.Equal("42C97F", tools.ColorToHex(Tools.COLOR_GREEN));
            Assert.Equal("E64123", tools.ColorToHex(tools.HexToColor("E64123")));
            // The half in 2.5 rounds to 2, not 3; 1.236 to two places gives 1.24.
            Assert.Equal(2f, Tools.Round(2.5f, 0));
            Assert.Equal(1.24f, Tools.Round(1.236f, 2));

            RaycastHit hit;
            // From y 5 the ground is found at y 0; from y −5, or at x 500, none is found.
            Assert.True(Tools.GetGroundHit(new Vector3(1f, 5f, 5f), out hit));
            Assert.Equal(0f, hit.point.y, 3);
            Assert.False(Tools.GetGroundHit(new Vector3(1f, -5f, 5f), out hit));
            Assert.False(Tools.GetGroundHit(new Vector3(500f, 5f, 5f), out hit));

            parent.position = new Vector3(3f, 4f, 5f);
            parent.rotation = Quaternion.Euler(0f, 90f, 0f);
            // NewGameObject parents the new object and puts it at the parent's position and
            // facing; without a parent it still creates one, destroyed at once here.
            Transform child = Tools.NewGameObject("Child", parent).transform;
            Assert.Equal(parent, child.parent);
            Assert.Equal(0f, (child.position - parent.position).magnitude, 4);
            Assert.Equal(parent.forward, child.forward);
            UnityEngine.Object.Destroy(Tools.NewGameObject("Alone"));
        }
        finally
        {
            UnityEngine.Object.Destroy(tools.gameObject);
            UnityEngine.Object.Destroy(parent.gameObject);
            // One frame lets the Destroy calls take effect before the next test.
            Game.Frames(1);
        }
    }

    /// <summary>
    /// A new game on the menu, started and crashed at once; what it printed.
    /// </summary>
    private static string GameOver()
    {
        return Game.Output(() =>
        {
            // Resetting first means every call plays a fresh game from the menu; the single frame
            // after the crash lets the game-over output be printed.
            GameController.Instance._OnButtonResetGame();
            Game.Start();
            EventManager.Call_EventCrash();
            Game.Frames(1);
        });
    }

    private static void OpenLinks()
    {
        GameObject.Find("WebsiteButton").SendMessage("OnClick");
        SocialController.Instance.OpenFacebookDradelix();
        SocialController.Instance.OpenTwitterDradelix();
    }
}
