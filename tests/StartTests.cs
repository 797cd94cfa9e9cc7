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
}
