using System;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void SceneZeroLoadsTheGameWhichStartsFromTheMainMenu()
    {
        string output = Game.Host(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"), "frames 10", "call GameController._OnButtonStartGame", "frames 60");

        Assert.Contains("state=Idle over=Undefined ui=Main car=Combi", output);
        Assert.Contains("state=Running over=Undefined ui=Game car=Combi", output);
        Assert.DoesNotContain("[error]", output);
    }

    /// <summary>
    /// Only the achievements' OnDestroy stores the unlocked optimal-distance flags.
    /// </summary>
    [Fact]
    public void QuittingEndsTheSceneSoWhatIsSavedOnDestroyIsKept()
    {
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Game.Host(prefs, "frames 10", "quit");
        string saved = File.ReadAllText(prefs);
        File.Delete(prefs);

        Assert.Contains("\"optimal_distance_1\":\"s:False\"", saved);
        Assert.Contains("\"optimal_distance_2\":\"s:False\"", saved);
    }
}
