/*
 * Drives the menu scenes from launch through the main menu, level map and truck customization to
 * the loading screen, using the same Play commands and screen text as the gameplay tests.
 * Play.Launch starts the game, and Launch(false) keeps the PlayerPrefs already set, which is how
 * saved balances, unlocks and volumes are tested. The helpers read the loaded level list by level
 * number, read audio mixer parameters and walk from the main menu to customization. Assertions
 * check screen text, ad and URL log lines, PlayerPrefs keys and the GameManager and SoundManager
 * singletons.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Level numbers start at 1 and the list starts at 0, so level 3 is index 2.
    /// </summary>
    static LevelItem Level(int number)
    {
        return (LevelItem)GameManager.instance.levelsDataList[number - 1];
    }

    static float Mixer(string name)
    {
        // The success result of GetFloat is discarded; only the out value is returned.
        SoundManager.instance.musicVolume.audioMixer.GetFloat(name, out float value);
        return value;
    }

    static string ToCustomization()
    {
        // The first wait lets the main menu start, the first play click opens the map, the second
        // wait lets the map settle and the second click opens customization.
        return Play.Do("wait 0.3", "OnPlayButtonClicked", "wait 0.2", "OnPlayButtonClicked");
    }

    [Fact]
    public void FirstLaunchGrantsCoinsUnlocksLevel1AndOpensTheMainMenu()
    {
        // A fresh launch grants 2000 coins, unlocks level 1 and sets both mixer volumes to 1.
        string output = Play.Launch();

        Assert.Contains("Screen view: Main Menu", output);
        Assert.Contains("== MainScene: MainMenu", output);
        Assert.Contains("Currency: 2000", output);
        Assert.Equal(2000, PlayerPrefs.GetInt("CTXC_Curreny"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level1_isLocked", 1));
        Assert.Equal(1, Mixer("musicVolume"));
        Assert.Equal(1, Mixer("gameSound"));
    }

    [Fact]
    public void LaunchKeepsASavedBalanceAndRestoresSavedUnlocks()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CTXC_Curreny", 500);
        PlayerPrefs.SetInt("Yellow_isLocked", 0);
        PlayerPrefs.SetInt("Rim2_isLocked", 0);
        PlayerPrefs.SetInt("Level2_isLocked", 0);
        PlayerPrefs.SetInt("Level3_isLocked", 0);
        Play.Launch(false);

        // The saved balance is kept instead of the starting grant.
        Assert.Equal(500, GameManager.instance.curreny);
        // Yellow is index 2 of the colours and Rim2 is index 1 of the rims; only items with a
        // saved 0 flag open up.
        Assert.False(((UpgradeItem)GameManager.instance.colorsDataList[2]).isLocked);
        Assert.True(((UpgradeItem)GameManager.instance.colorsDataList[1]).isLocked);
        Assert.False(((UpgradeItem)GameManager.instance.rimsDataList[1]).isLocked);
        // Levels 2 and 3 are restored, and level 4, with no flag, stays locked.
        Assert.False(Level(3).isLocked);
        Assert.True(Level(4).isLocked);
    }

    [Fact]
    public void LevelUnlocksWaitForLevel2sSavedFlag()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level3_isLocked", 0);
        Play.Launch(false);

        // With no flag saved for level 2, the flag saved for level 3 is not applied either.
        Assert.True(Level(2).isLocked);
        Assert.True(Level(3).isLocked);
    }

    [Fact]
    public void MainMenuShowsLoadingThenTheLiveSceneAndPlayOpensTheMap()
    {
        string start = Play.Launch();
        // The loading image shows first, the live scene appears only after 0.2 s, and by 3.2 s the
        // image is gone.
        Assert.Contains("shown: LoadingImage", start);
        Assert.DoesNotContain("LiveScene", start);
        Assert.Contains("LiveScene", Play.Do("wait 0.2"));
        Assert.DoesNotContain("LoadingImage", Play.Do("wait 3"));

        string map = Play.Do("OnPlayButtonClicked");
        Assert.Contains("Sound: ButtonClick", map);
        Assert.Contains("== MainScene: Map", map);
        // Opening the map removes the live scene object rather than only hiding it.
        Assert.DoesNotContain(Engine.LiveObjects(), go => go.name == "LiveScene");
    }

    [Fact]
    public void QuitAsksOnceWithAnAdAndNoHidesThePopup()
    {
        Play.Launch();
        // Two Escape presses, each followed by half a second, produce a single video ad request,
        // and the popup stays open.
        string output = Play.Do("key Escape", "wait 0.5", "key Escape", "wait 0.5");
        Assert.Single(Regex.Matches(output, "Video ad asked"));
        Assert.Contains("QuitPopup", Play.Screen(output));

        // No hides the popup, and the quit button opens it again with a new ad request.
        Assert.DoesNotContain("QuitPopup", Play.Do("OnQuitNoButtonClicked"));
        output = Play.Do("OnQuitButtonClicked", "wait 0.5");
        Assert.Contains("Video ad asked", output);
        Assert.Contains("QuitPopup", Play.Screen(output));
    }

    [Fact]
    public void QuitYesEndsTheRunWithoutRebuildingTheMap()
    {
        Play.Launch();
        Play.Do("OnQuitYesButtonClicked");

        // Yes quits at once and leaves no live object, so the map is never built.
        Assert.True(Engine.quit);
        Assert.Empty(Engine.LiveObjects());
    }

    [Fact]
    public void EscapeIsIgnoredWhileSettingsAreOpen()
    {
        Play.Launch();
        // While settings are open, Escape neither opens the quit popup nor asks for an ad.
        string output = Play.Do("OnSettingsButtonClicked", "key Escape", "wait 0.5");

        Assert.Contains("SettingsPanel", Play.Screen(output));
        Assert.DoesNotContain("QuitPopup", output);
        Assert.DoesNotContain("Video ad asked", output);
    }

    [Fact]
    public void MoreFunPrivacyAndRateOpenTheirAddresses()
    {
        Play.Launch();
        // The last handler, OnClick, is the rate button; each handler logs the address it opens.
        string output = Play.Do("OnMoreFunButtonClicked", "OnPrivacyPolicyButtonClicked", "OnClick");

        Assert.Contains("URL opened: https://play.google.com/store/apps/developer?id=Example+Developer", output);
        Assert.Contains("URL opened: https://developer.example/privacy-policy/", output);
        Assert.Contains("URL opened: market://details?id=com.example.trucktransport", output);
    }

    [Fact]
    public void RewardSaysNotAvailableUntilAVideoIsThenPaysOnce()
    {
        Play.Launch();
        // Without a rewarded video, the not-available message appears and is gone a second later.
        Assert.Contains("VideoNotAvailableMsg", Play.Screen(Play.Do("OnRewardButtonClicked", "wait 0.3")));
        Assert.DoesNotContain("VideoNotAvailableMsg", Play.Screen(Play.Do("wait 1")));

        // With the flag set, the add-currency handler pays 300 and saves it at once, and its
        // message clears within 1.5 s.
        GameManager.instance.isRewardedVideoAvailable = true;
        string paid = Play.Screen(Play.Do("OnAddCurrencyButtonClicked", "wait 0.3"));
        Assert.Contains("Currency: 2300", paid);
        Assert.Contains("VideoCoinsRewardedMsg", paid);
        Assert.Equal(2300, PlayerPrefs.GetInt("CTXC_Curreny"));
        Assert.DoesNotContain("VideoCoinsRewardedMsg", Play.Screen(Play.Do("wait 1.5")));
    }

    [Fact]
    public void MapOpensOnTheHighestUnlockedLevelAndStepsWithWrap()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level2_isLocked", 0);
        PlayerPrefs.SetInt("Level3_isLocked", 0);
        Play.Launch(false);
        // With levels 2 and 3 open, the map starts on level 3, and its objective shows a 2000 cash
        // target.
        string map = Play.Screen(Play.Do("wait 0.3", "OnPlayButtonClicked", "wait 0.2"));
        Assert.Contains("ObjectiveText: Level 03  Earn 2000 cash", map);
        Assert.Contains("shown: Level3", map);

        // The right arrow moves to level 4, which is shown as locked but still becomes the
        // selected level.
        string next = Play.Screen(Play.Do("OnRightArrowButtonClicked"));
        Assert.Contains("Level4, Lock", next);
        Assert.Equal("4", GameManager.instance.selectedLevel.id);
        // Three left presses reach level 1; a fourth wraps to level 10, and a right press from
        // there wraps back to level 1.
        Play.Do("OnLeftArrowButtonClicked", "OnLeftArrowButtonClicked", "OnLeftArrowButtonClicked");
        Assert.Contains("shown: Level10, Lock", Play.Screen(Play.Do("OnLeftArrowButtonClicked")));
        Assert.Contains("shown: Level1", Play.Screen(Play.Do("OnRightArrowButtonClicked")));

        // Level button 7 opens customization, but the selected level stays the one shown on the
        // map, level 1.
        Assert.Contains("== MainScene: Customization", Play.Do("OnLevelButtonClicked 7"));
        Assert.Equal("1", GameManager.instance.selectedLevel.id);
        // Escape goes back one screen at a time, with a 0.2 s wait on the map before its Escape
        // leads to the main menu.
        Assert.Contains("== MainScene: Map", Play.Do("key Escape"));
        Assert.Contains("== MainScene: MainMenu", Play.Do("wait 0.2", "key Escape"));
    }

    [Fact]
    public void MapWithEveryLevelUnlockedOpensOnTheLast()
    {
        PlayerPrefs.DeleteAll();
        for (int i = 2; i <= 10; i++)
            PlayerPrefs.SetInt("Level" + i + "_isLocked", 0);
        Play.Launch(false);

        string map = Play.Screen(Play.Do("wait 0.3", "OnPlayButtonClicked", "wait 0.2"));
        // With all ten levels open, the map starts on the last one and shows no lock.
        Assert.Contains("shown: Level10", map);
        Assert.DoesNotContain("Lock", map);
        Assert.Contains("== MainScene: MainMenu", Play.Do("OnBackButtonClicked"));
    }

    [Fact]
    public void CustomizationPreviewsSellsAndRestoresTheOwnedTextures()
    {
        Play.Launch();
        ToCustomization();
        Assert.Contains("ColorSelection", Play.Do("OnColorSelectionButtonClicked", "wait 0.5"));

        // Colour 1 is Blue, priced at 500, and selecting it previews it on the truck before any
        // purchase.
        string blue = Play.Screen(Play.Do("OnColorDesignButtonClicked 1"));
        Assert.Contains("PriceText: 500", blue);
        Assert.Contains("BuyButton", blue);
        Assert.Contains("truck: body Blue, rims Rim1", blue);
        // Buying goes through a popup; yes takes 500 from 2000, unlocks Blue in PlayerPrefs and
        // saves index 1 as the last colour.
        Assert.Contains("BuyPopup", Play.Screen(Play.Do("OnBuyButtonClicked", "wait 0.3")));
        string bought = Play.Screen(Play.Do("OnBuyButtonYesClicked"));
        Assert.Contains("Currency: 1500", bought);
        Assert.Contains("ItemUnlockedMsg, GoButton", bought);
        Assert.DoesNotContain("BuyPopup", bought);
        Assert.Equal(0, PlayerPrefs.GetInt("Blue_isLocked", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("_lastUpdatedColor"));
        Assert.Equal(1500, PlayerPrefs.GetInt("CTXC_Curreny"));

        // Rim 4 is Rim5, which costs more than the 1500 left, so yes only shows a message and
        // keeps both the balance and the lock.
        Play.Do("OnRimSelectionButtonClicked", "OnRimDesignButtonClicked 4", "OnBuyButtonClicked", "wait 0.3");
        string refused = Play.Screen(Play.Do("OnBuyButtonYesClicked"));
        Assert.Contains("LessCurrencyMsg", refused);
        Assert.Contains("Currency: 1500", refused);
        Assert.Equal(1, PlayerPrefs.GetInt("Rim5_isLocked", 1));

        // Leaving keeps the bought Blue body but drops the unbought Rim5 preview back to Rim1.
        string map = Play.Screen(Play.Do("OnBackButtonClicked"));
        Assert.Contains("== MainScene: Map", map);
        Assert.Contains("truck: body Blue, rims Rim1", map);
    }

    [Fact]
    public void BuyingARimOrAColourChecksTheBalanceAndOwnedOnesBecomeTheChoice()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("CTXC_Curreny", 1000);
        Play.Launch(false);
        ToCustomization();

        // With exactly 1000, Rim3 at index 2 is bought down to 0 and saved as the last rim.
        string rim = Play.Screen(Play.Do("OnRimDesignButtonClicked 2", "OnBuyButtonClicked", "wait 0.3", "OnBuyButtonYesClicked"));
        Assert.Contains("Currency: 0", rim);
        Assert.Equal(0, PlayerPrefs.GetInt("Rim3_isLocked", 1));
        Assert.Equal(2, PlayerPrefs.GetInt("_lastUpdatedRim"));

        // Yellow can then no longer be afforded, so the saved colour stays at index 0.
        string color = Play.Screen(Play.Do("OnColorDesignButtonClicked 2", "OnBuyButtonClicked", "wait 0.3", "OnBuyButtonYesClicked"));
        Assert.Contains("LessCurrencyMsg", color);
        Assert.Equal(1, PlayerPrefs.GetInt("Yellow_isLocked", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("_lastUpdatedColor"));

        // No closes the buy popup without buying anything.
        Assert.DoesNotContain("BuyPopup", Play.Screen(Play.Do("OnBuyButtonClicked", "wait 0.3", "OnBuyButtonNoClicked")));
        // Selecting an owned rim saves it as the choice without any purchase.
        Play.Do("OnRimDesignButtonClicked 0");
        Assert.Equal(0, PlayerPrefs.GetInt("_lastUpdatedRim"));
        // Escape from customization restores the owned Red body and Rim1.
        Assert.Contains("truck: body Red, rims Rim1", Play.Do("key Escape"));
    }

    [Fact]
    public void LoadingLogsItsScreenAsksForAnAdThenLoadsGamePlay()
    {
        Play.Launch();
        ToCustomization();

        // Play on customization logs the loading screen view and switches to the loading scene.
        string loading = Play.Do("OnPlayButtonClicked");
        Assert.Contains("Screen view: Loading View", loading);
        Assert.Contains("== MainScene: Loading", loading);
        // After 0.3 s an interstitial is asked for while loading is still shown, and 0.2 s later
        // the gameplay scene with its play UI loads.
        string ad = Play.Do("wait 0.3");
        Assert.Contains("Interstitial ad asked at Load", ad);
        Assert.Contains("== MainScene: Loading", Play.Screen(ad));
        Assert.Contains("== GamePlay: PlayUI", Play.Do("wait 0.2"));
    }

    [Fact]
    public void VolumesAreSavedAndAppliedAtTheNextLaunchAndSoundsPlay()
    {
        Play.Launch();
        // The handlers take their values as text arguments: volumes go to the mixer and the pitch
        // goes to the background loop source.
        string output = Play.Do("SetBackgroundMusicVolume -20", "SetSoundVolume -5", "SetBackgroundMusicPitch 1.5", "PlaySuccess", "PlayFailure");
        Assert.Equal(1.5f, SoundManager.instance.backgroundLoop.pitch);
        Assert.Contains("Mixer: musicVolume = -20", output);
        Assert.Contains("Pitch: 1.5", output);
        Assert.Contains("Sound: Success", output);
        Assert.Contains("Sound: Failure", output);

        // The relaunch keeps PlayerPrefs, so the saved volumes are read back into the mixer.
        Play.Launch(false);
        Assert.Equal(-20, Mixer("musicVolume"));
        Assert.Equal(-5, Mixer("gameSound"));
    }
}
