/*
 * Runs the main menu, loaded afresh in each test: settings kept in prefs across a reload, shop
 * buys that need enough gold, panels that replace each other, and the Play and ExitGame buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    public MenuTests() => Load("Menu");

    [Fact]
    public void SettingsAreSavedAndRestoredOnTheNextMenuLoad()
    {
        host.Click("Setting");
        host.Slide("Volume", 0.4f);
        host.Slide("Music", 0.7f);
        host.Click("Quality2");
        Assert.Equal(0.4f, Settings.sound);
        Assert.Equal(0.7f, Settings.music);

        // Quality is reset to 0 first, so the 2 read after the reload comes from the saved choice.
        QualitySettings.SetQualityLevel(0);
        Load("Menu");
        Assert.Equal(0.4f, Find<Slider>("Volume").value);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ABuyTakesThePriceOnlyWithEnoughGold()
    {
        host.Key("V");
        host.Frames(1);
        Assert.Equal("2500", Text("Gold"));
        host.Click("Shop");
        host.Click("Buy2200");
        Assert.Equal("300", Text("Gold"));
        Assert.Equal("1", Text("AuraSpeedAttackCount"));

        host.Click("Buy500");
        // 300 gold is short of this price, so the gold and ward count stay as they were.
        Assert.Equal("300", Text("Gold"));
        Assert.Equal("0", Text("WardCount"));
    }

    [Fact]
    public void PanelsToggleAndPlayGoesThroughLoadingToTheGame()
    {
        host.Click("Buy500");
        Assert.Equal(0, PlayerPrefs.GetInt("Ward"));
        host.Click("Shop");
        Assert.True(Find("ShopPanel").activeSelf);
        host.Click("Setting");
        Assert.False(Find("ShopPanel").activeSelf);
        Assert.True(Find("SettingsPanel").activeSelf);
        host.Click("Setting");
        Assert.False(Find("SettingsPanel").activeSelf);

        host.Click("Play");
        host.Frames(1);
        Assert.Equal("Loading", Engine.SceneName);
        // Play reaches the game scene through the two-second loading screen.
        host.Frames(125);
        Assert.Equal("Demo11", Engine.SceneName);

        Load("Menu");
        host.Click("ExitGame");
        Assert.True(Engine.QuitRequested);
    }
}
