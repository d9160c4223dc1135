/*
 * Drives the main menu through Play, which boots a fresh engine and an empty save for each test,
 * then checks both the printed scene text and the live save object. Each step feeds commands such
 * as clicks, keys and frame counts to Play.Run, which returns only the text printed since its
 * previous call, so each assertion sees just that step's effect. The helpers build the paths that
 * "show" prints, and they fetch the manager and the menu animator anew on every use, so they still
 * reach live objects after a relaunch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Looked up on every access rather than cached, so after Play.Relaunch it returns whatever
    /// instance GetInstance gives then.
    /// </summary>
    static LevelGameManager Manager { get { return LevelGameManager.GetInstance(); } }

    /// <summary>
    /// Searched for on every access, so it finds the menu of the current scene, including one
    /// rebuilt by a relaunch.
    /// </summary>
    static Animator MenuAnimator { get { return Object.FindObjectOfType<MainMenu>().GetComponent<Animator>(); } }

    /// <summary>
    /// Builds a planet child's path as "show" prints it; Planet(2, "Lock [image]") gives
    /// "MainMenu/Planets/Planet2/Lock [image]".
    /// </summary>
    static string Planet(int i, string rest) { return "MainMenu/Planets/Planet" + i + "/" + rest; }

    // Frames of the engine's clock that last the given seconds.
    static string Seconds(float s) { return "frames " + Mathf.RoundToInt(s * 60); }

    [Fact]
    public void NewSaveOpensMenuWithOnlyTutorialOpenAndFullEnergy()
    {
        // The first Run after boot returns everything printed so far, so this text also holds the
        // startup log, not only the dump.
        string screen = new Play().Menu().Show();

        Assert.Contains("MainMenu/Tutorial [button]", screen);
        for (int i = 1; i <= 12; i++)
            Assert.Contains(Planet(i, "Lock [image]"), screen);
        Assert.Contains("MainMenu/Energy/Counter: 5", screen);
        Assert.Contains("MainMenu/EnergyBar/Points: 5", screen);
        Assert.Contains("MainMenu/Energy/EnergyClock [image]", screen);
        Assert.DoesNotContain("CountDown", screen);
        Assert.False(Play.Save.levelsData[0].locked);
        // Keys above zero are the planets and key 0 is the tutorial, so exactly twelve planet
        // entries must start locked.
        Assert.Equal(12, Play.Save.levelsData.Count(l => l.Key > 0 && l.Value.locked));
    }

    [Fact]
    public void TappingOpenPlanetSpendsPointPlaysBarThenLoadsLevel()
    {
        var play = new Play().Menu();
        // Changes the live save directly, so the menu treats planet 1 as open without playing the
        // tutorial.
        Play.Save.levelsData[1].locked = false;

        // One frame after the tap the point is already spent (5 to 4) and the bar animation runs,
        // but no level is loaded yet.
        string text = play.Run("click MainMenu.LoadLevel 1", "frames 1", "show");
        Assert.Contains("MainMenu/Energy/Counter: 4", text);
        Assert.Equal("Fill", Object.FindObjectOfType<EnergyBar>().GetComponent<Animator>().CurrentState);
        Assert.Null(Play.Gameplay);

        // Seventy more frames let the bar finish before the level scene loads and logs its start.
        text = play.Run("frames 70");
        Assert.Contains("level_started level 1", text);
        Assert.NotNull(Play.Gameplay);
    }

    [Fact]
    public void TappingPlanetWithoutEnergyPlaysBarAndOpensEnergyPanel()
    {
        var play = new Play().Menu();
        Manager.UpdateEnergy(-5f);

        play.Run("click MainMenu.LoadLevel 1", "frames 1");
        // The bar plays even with no energy; the switch to the energy panel comes only after it
        // ends.
        Assert.Equal("Fill", Object.FindObjectOfType<EnergyBar>().GetComponent<Animator>().CurrentState);
        string text = play.Run("frames 70", "show");

        Assert.Equal("MainMenuToEnergy", MenuAnimator.CurrentState);
        Assert.Null(Play.Gameplay);
        Assert.DoesNotContain("level_started", text);
        Assert.Contains("MainMenu/Energy/Counter: 0", text);
        // Energy is a float in the save, so the check is near zero, not exactly zero.
        Assert.True(Play.Save.energy < 0.1f);
    }

    [Fact]
    public void CountdownFillsClockAndBringsPointBackUpToTheTimeLimit()
    {
        // Seconds converts this at 60 frames per second, so the waits below follow the refill time
        // whatever its value.
        float refill = LevelGameManager.kEnergyRefillTime;
        var play = new Play().Menu();
        Manager.UpdateEnergy(-2f);

        string text = play.Run("frames 1", "show");
        Assert.Contains("MainMenu/Energy/Counter: 3", text);
        // Right after the drop the countdown shows the whole refill time.
        Assert.Contains("MainMenu/Energy/CountDown: " + refill + " sec", text);

        text = play.Run(Seconds(refill / 2), "show");
        // Halfway through the refill the clock is filled to one half and the countdown shows the
        // other half.
        Assert.Contains("MainMenu/Energy/EnergyClock [image filled 0.50]", text);
        Assert.Contains("MainMenu/Energy/CountDown: " + refill / 2 + " sec", text);

        // One second short of the full refill no point has arrived yet; two more seconds cross the
        // boundary and the counter goes from 3 to 4.
        text = play.Run(Seconds(refill / 2 - 1), "show");
        Assert.Contains("MainMenu/Energy/Counter: 3", text);
        text = play.Run(Seconds(2), "show");
        Assert.Contains("MainMenu/Energy/Counter: 4", text);

        // Long past the next point the refill stops at the limit.
        text = play.Run(Seconds(3 * refill), "show");
        Assert.Equal(LevelGameManager.kEnergyMaxByTime, Play.Save.energy);
        Assert.Contains("MainMenu/Energy/Counter: " + LevelGameManager.kEnergyMaxByTime, text);
        Assert.Contains("MainMenu/Energy/EnergyClock [image]", text);
        Assert.DoesNotContain("CountDown", text);

        // Spending one point more than is held returns -1 and leaves the stored energy as it was.
        Assert.Equal(-1f, Manager.UpdateEnergy(-LevelGameManager.kEnergyMaxByTime - 1));
        Assert.Equal(LevelGameManager.kEnergyMaxByTime, Play.Save.energy);
    }

    [Fact]
    public void LanguageButtonChangesEveryLabelAndWrapsAfterNine()
    {
        var play = new Play().Menu();
        // Every label with a LocalizedText plus the planet title, kept in one fixed order so texts
        // compare position by position after each switch.
        Text[] labels = Object.FindObjectsOfType<LocalizedText>().Select(l => l.GetComponent<Text>())
            .Concat(new[] { GameObject.Find("PlanetTitle").GetComponent<Text>() }).ToArray();
        string[] english = labels.Select(l => l.text).ToArray();

        play.Run("click MainMenu.ClickLanguage", "frames 1");
        Assert.Equal(1, Play.Save.language);
        for (int i = 0; i < labels.Length; i++)
            Assert.NotEqual(english[i], labels[i].text);
        Assert.Contains("MainMenu/Options/LanguageSwitcher/Flag1 [image]", play.Show());

        // Nine more clicks make ten in all, which brings the index back to 0, the language the
        // labels started in.
        for (int i = 0; i < 9; i++)
            play.Run("click MainMenu.ClickLanguage");
        play.Run("frames 1");
        Assert.Equal(0, Play.Save.language);
        Assert.Equal(english, labels.Select(l => l.text).ToArray());
    }

    [Fact]
    public void SettingsAndProgressSurviveRelaunch()
    {
        var play = new Play().Menu();
        // The shots button drives the SoundSwitcher, so both switchers turn off.
        string text = play.Run("click MainMenu.ClickMusicButton", "click MainMenu.ClickShotsButton", "show");
        Assert.Contains("MainMenu/Options/MusicSwitcher/Off [image]", text);
        Assert.Contains("MainMenu/Options/SoundSwitcher/Off [image]", text);
        // Play.Save returns the manager's save; it is edited in place and handed back with SetSave
        // before the relaunch.
        GameSave save = Play.Save;
        save.levelsData[1] = new LevelData { passed = 100, firePassed = 100, drops = 3, time = 42.5f, dropGot = true, clockGot = true };
        save.levelsData[2].locked = false;
        Manager.SetSave(save, false);

        // Relaunch ends the app and boots again on the same data folder; no music log shows the
        // stored off setting is kept at startup.
        text = play.Relaunch().Run("show");
        Assert.DoesNotContain("sound: Music", text);
        Assert.Contains("MainMenu/Options/MusicSwitcher/Off [image]", text);
        Assert.Contains("MainMenu/Options/SoundSwitcher/Off [image]", text);
        Assert.DoesNotContain(Planet(1, "Lock"), text);
        Assert.DoesNotContain(Planet(2, "Lock"), text);
        foreach (string badge in new[] { "Clock [image]", "Drop [image]", "Fire [image]", "Percent: 100%" })
            Assert.Contains(Planet(1, badge), text);
        LevelData level = Play.Save.levelsData[1];
        Assert.Equal(3, level.drops);
        Assert.Equal(42.5f, level.time);

        // Turning both back on starts the music, which the log reports.
        text = play.Run("click MainMenu.ClickMusicButton", "click MainMenu.ClickShotsButton", "show");
        Assert.Contains("sound: Music", text);
        Assert.Contains("MainMenu/Options/MusicSwitcher/On [image]", text);
        Assert.Contains("MainMenu/Options/SoundSwitcher/On [image]", text);
        Assert.True(Play.Save.musicEnabled && Play.Save.shotsEnabled);
    }

    [Fact]
    public void PlanetShowsSaveStateAndUnlockButtonOnlyAfterOpenLevel()
    {
        var play = new Play().Menu();
        Play.Save.levelsData[2].passed = 40;
        Play.Save.levelsData[2].dropGot = true;
        Play.Save.levelsData[3].firePassed = 99;

        string text = play.Run("frames 1", "show");
        // Planet 1 follows the open tutorial, so it offers an unlock button; planet 2 follows a
        // locked planet and shows only its lock.
        Assert.Contains(Planet(1, "Lock/Unlock [button]"), text);
        Assert.DoesNotContain(Planet(2, "Lock/Unlock"), text);
        Assert.Contains(Planet(2, "Lock [image]"), text);
        Assert.Contains(Planet(2, "Drop [image]"), text);
        Assert.Contains(Planet(2, "Percent: 40%"), text);
        Assert.DoesNotContain(Planet(2, "Clock"), text);
        // A fire score of 99 shows no fire badge, while the full 100 in the relaunch test does.
        Assert.DoesNotContain(Planet(3, "Fire"), text);
    }

    [Fact]
    public void VideosGivePointAndOpenLevel()
    {
        var play = new Play().Menu();
        Manager.UpdateEnergy(-2f);

        string text = play.Run("click MainMenu.ShowRewardVideo", "frames 1", "show");
        // The reward video adds one point, 3 to 4.
        Assert.Contains("MainMenu/Energy/Counter: 4", text);

        // The unlock video takes a planet number and opens that planet at once.
        text = play.Run("click MainMenu.ShowUnlockVideo 1", "frames 1", "show");
        Assert.False(Play.Save.levelsData[1].locked);
        Assert.DoesNotContain(Planet(1, "Lock"), text);
        // The next planet offers its video once the menu polls the videos again.
        text = play.Run(Seconds(15), "show");
        Assert.Contains(Planet(2, "Lock/Unlock [button]"), text);
    }

    [Fact]
    public void PurchaseButtonsStayGreyedOutAndBuyingGrantsNothing()
    {
        var play = new Play().Menu();
        string text = play.Run("click MainMenu.Buy100Tries", "click MainMenu.BuyInfiniteTries", "frames 1", "show");

        Assert.Contains("MainMenu/Energy/Tries100 [button] (not interactable)", text);
        Assert.Contains("MainMenu/Energy/TriesInfinite [button] (not interactable)", text);
        Assert.Contains("MainMenu/Energy/Counter: 5", text);
        Assert.False(Play.Save.premium);
    }

    [Fact]
    public void PaidPurchasesGrantEnergyAndPremiumThatSkipsEnergy()
    {
        // The flag is static and tests run one at a time, so the finally block resets it to keep
        // later tests on the unpaid store.
        Services.StoreService.TestPaid = true;
        try
        {
            var play = new Play().Menu();
            string text = play.Run("click MainMenu.Buy100Tries", "frames 1", "show");
            // The line ends right after the button name, so it no longer carries the
            // not-interactable mark.
            Assert.Contains("MainMenu/Energy/Tries100 [button]" + System.Environment.NewLine, text);
            Assert.Contains("MainMenu/Energy/Counter: 105", text);

            text = play.Run("click MainMenu.BuyInfiniteTries", "frames 1", "show");
            Assert.True(Play.Save.premium);
            Assert.DoesNotContain("MainMenu/EnergyBar", text);

            play.Run("click MainMenu.LoadLevel 1", "frames 1");
            Assert.NotNull(Play.Gameplay);
            // With premium a level loads within one frame and spends no point, so the energy stays
            // at 5 + 100 = 105.
            Assert.Equal(105f, Play.Save.energy);
        }
        finally
        {
            Services.StoreService.TestPaid = false;
        }
    }

    [Fact]
    public void EscapeGoesBackFromPanelsAndAsksBeforeQuitting()
    {
        var play = new Play().Menu();
        foreach (string panel in new[] { "MMToOptions", "MMToEnergy" })
        {
            string text = play.Run("click MainMenu." + panel, "key Escape", "frames 1");
            Assert.DoesNotContain("Dialog", text);
            Assert.Null(MobileNativeDialog.Current);
            // Escape plays the menu animator backward at speed -1 to leave the panel.
            Assert.Equal(-1f, MenuAnimator.GetFloat("SpeedMultiplier"));
        }

        Assert.Contains("Do you want to quit the game?", play.Run("key Escape", "frames 1"));
        play.Run("answer NO", "frames 1");
        // NO keeps the app running with the menu loaded; the next Escape asks again and YES quits.
        Assert.False(Host.HasQuit);
        Assert.NotNull(Object.FindObjectOfType<MainMenu>());

        Assert.Contains("Do you want to quit the game?", play.Run("key Escape", "frames 1"));
        play.Run("answer YES");
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void HardModeSwitchStaysLockedUntilLevelFivePassedThenToggles()
    {
        var play = new Play().Menu();
        string text = play.Run("click ModeSwitcher.ModeClicked", "show");
        Assert.Contains("MainMenu/Options/ModeSwitcher/Locked [image]", text);
        Assert.Contains("ModeSwitcher/Message: Complete Burning Volcanoes to unlock hard mode", text);
        Assert.False(Play.Save.isHardMode);

        // A passed value of 100 on level 5 opens the switch.
        Play.Save.levelsData[5].passed = 100;
        text = play.Run("click ModeSwitcher.ModeClicked", "show");
        Assert.True(Play.Save.isHardMode);
        Assert.Contains("MainMenu/Options/ModeSwitcher/HardOn [image]", text);
        Assert.Contains("ModeSwitcher/Message: Hard mode on", text);
        Assert.DoesNotContain("ModeSwitcher/Locked", text);

        // With the energy full nothing else stores the save, yet the switch survives a relaunch.
        Assert.Equal(LevelGameManager.kEnergyMaxByTime, Play.Save.energy);
        text = play.Relaunch().Run("show");
        Assert.True(Play.Save.isHardMode);
        Assert.Contains("MainMenu/Options/ModeSwitcher/HardOn [image]", text);

        // A second click turns hard mode off again, so the switch toggles.
        text = play.Run("click ModeSwitcher.ModeClicked", "show");
        Assert.False(Play.Save.isHardMode);
        Assert.Contains("MainMenu/Options/ModeSwitcher/HardOff [image]", text);
        Assert.Contains("ModeSwitcher/Message: Hard mode off", text);
    }
}
