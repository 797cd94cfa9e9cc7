/*
 * After Game.New, TextManager.Get must answer a hint in English, German, French and Italian and a
 * header key in Italian, and it must answer an unknown key with that key lowercased, so
 * "No_Such_Key" gives "no_such_key".
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void TextManagerAnswersInEachLanguageWithFallbacks()
    {
        Game.New();

        Assert.Equal("Nice", TextManager.Get("hint_eco_zone_success", LangCode.EN));
        Assert.Equal("Rollen lassen", TextManager.Get("hint_eco_zone_failure", LangCode.DE));
        Assert.Equal("Laisser rouler", TextManager.Get("hint_eco_zone_failure", LangCode.FR));
        Assert.Equal("Lascia correre", TextManager.Get("hint_eco_zone_failure", LangCode.IT));
        Assert.Equal("EcoDriver", TextManager.Get(TextManager.RATE_DIALOG_HEADER, LangCode.IT));
        Assert.Equal("no_such_key", TextManager.Get("No_Such_Key", LangCode.DE));
    }
}
