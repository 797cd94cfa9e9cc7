/*
 * Checks the store: showroom selectors keep exactly one car marked, and BuyWheels reports each
 * answer of StoreService in a native dialog with one OK button. Buy sets the answer, captures the
 * printed dialog and presses it away, checking that exactly one dialog was open. A hosted run
 * checks that the answer cannot be set by a Game.Host command.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void ChoosingAShowroomCarDeselectsTheOthers()
    {
        Game.New();
        GameObject.Find("ShowroomPorsche").SendMessage("OnClick");
        // The chosen selector's label is wrapped in > and <, and a double click selects just as a
        // click does.
        Assert.Equal(new[] { "ShowroomCombi", "> ShowroomPorsche <", "ShowroomTruck" }, Labels());
        GameObject.Find("ShowroomTruck").SendMessage("OnDoubleClick");
        Assert.Equal(new[] { "ShowroomCombi", "ShowroomPorsche", "> ShowroomTruck <" }, Labels());
        GameObject.Find("ShowroomCombi").SendMessage("OnClick");
        Assert.Equal(new[] { "> ShowroomCombi <", "ShowroomPorsche", "ShowroomTruck" }, Labels());
    }

    [Fact]
    public void APurchaseShowsItsResultInANativeDialog()
    {
        Game.New();
        // Any dialog still open is pressed away first, so each Buy sees only its own.
        while (NativeDialog.Press(1)) { }
        try
        {
            // With no answer set the purchase fails; paid succeeds with status 0; unpaid succeeds
            // with status 10, gives its own message for 2, 4 and 6, and falls back to the general
            // failure for 3.
            Assert.Equal(Failed(Strings.FAIL_PURCHASE), Buy(null, 0));
            Assert.Equal(Done(), Buy(true, 0));
            Assert.Equal(Done(), Buy(false, 10));
            Assert.Equal(Failed(Strings.NOT_ENOUGH_PRODUCT), Buy(false, 2));
            Assert.Equal(Failed(Strings.INVALID_TOKEN), Buy(false, 4));
            Assert.Equal(Failed(Strings.NOT_FOUND), Buy(false, 6));
            Assert.Equal(Failed(Strings.FAIL_PURCHASE), Buy(false, 3));
        }
        finally
        {
            // The answer is reset to unpaid with status 0 for later tests.
            StoreService.Instance.Answer(false, 0);
        }
    }

    [Fact]
    public void OnlyATestCanMakeTheShopAnswerPaid()
    {
        string prefs = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".json");
        string output = Game.Host(prefs, "frames 2", "call StoreService.Answer true 0", "call StoreService.BuyWheels");
        File.Delete(prefs);

        // The Answer command prints an error in the hosted run, and the purchase then fails as it
        // does with no answer set.
        Assert.Contains("[error] call StoreService.Answer true 0", output);
        Assert.Contains(Failed(Strings.FAIL_PURCHASE), output);
    }

    private static string[] Labels()
    {
        StoreController store = Object.FindObjectOfType<StoreController>();
        return System.Array.ConvertAll(store._showroom.GetComponentsInChildren<StoreCarSelector>(), c => c.label.text);
    }

    private static string Buy(bool? ppaid, int pstatus)
    {
        if (ppaid.HasValue)
            StoreService.Instance.Answer(ppaid.Value, pstatus);
        string output = Game.Output(() => StoreService.Instance.BuyWheels());
        Assert.True(NativeDialog.Press(1));
        Assert.False(NativeDialog.Press(1));
        return output.Trim();
    }

    private static string Done()
    {
        return "[dialog] " + Strings.SUCCESS_PURCHASE_HEADER + ": " + Strings.SUCCESS_PURCHASE_BODY + " [1 " + Strings.OK + "]";
    }

    private static string Failed(string pmessage)
    {
        return "[dialog] " + Strings.UNSUCCESS_PURCHASE_HEADER + ": " + pmessage + " [1 " + Strings.OK + "]";
    }
}
