/*
 * Plays whole levels through the scripted Play harness and checks what the HUD, pause, game-over,
 * finish and main-menu screens end up showing. Each test builds Play from map texts, where the
 * first map is level 0 and the following ones are levels 1, 2 and so on. It then opens a level or
 * the menu and feeds Run command strings such as "frames n", "click Type.Method", "key", "focus"
 * and "show". The returned text is read with Number, Word or plain Contains checks. Play.Save,
 * Play.Gameplay and Play.Fox are static and are read between runs, so later assertions rely on
 * state left by earlier Run calls in the same test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // Level 0 for the ordinary maps: the fox runs into a wall at once.
    const string Wall0 = "start 0 1\ncell 0 0 StartCell\ncell 0 1 WallCell\npath 0 0 0 1\n";

    // A straight run up from the start cell at 0 0 through the given cells (0 1, 0 2, ...).
    static string Line(params string[] cells)
    {
        // Every map built here shares the same start and clock lines, and its cells run up the y
        // axis. For example, Line("NormalCell", "FinishCell") yields cells 0 1 and 0 2 after the
        // StartCell. Callers append their own path line, which may stop short of the last cell or
        // run past it.
        return "start 0 1\nclock 20 20\ncell 0 0 StartCell\n" + string.Concat(cells.Select((c, i) => "cell 0 " + (i + 1) + " " + c + "\n"));
    }

    /// <summary>
    /// This is the standard finishable map. It has one BonusCell, which matches the "DropsGot: 1"
    /// in the finish test, and a path that covers every cell up to the finish at 0 4.
    /// </summary>
    static readonly string Run = Line("BonusCell", "NormalCell", "NormalCell", "FinishCell") + "path 0 0 0 4";

    static int Number(string shown, string label)
    {
        // A missing label leaves the group empty, so int.Parse throws and the test fails. It does
        // not read the value as 0.
        return int.Parse(Regex.Match(shown, label + @": (\d+)").Groups[1].Value);
    }

    static string Word(string shown, string label)
    {
        // \S* stops at the first space, so "Hud/Timer: 00:00:07" yields 00:00:07, and a value with
        // two words yields only the first.
        return Regex.Match(shown, label + @": (\S*)").Groups[1].Value;
    }

    [Fact]
    public void HudPercentGrowsAlongThePathToNinetyNineAndTimeCounts()
    {
        // The path ends a cell before the finish, so the fox runs past its end.
        var play = new Play(Wall0, Line("NormalCell", "NormalCell", "NormalCell", "FinishCell") + "path 0 0 0 3").Level(1);
        // A single frame gives the starting percent, before the fox has covered any of the path.
        string shown = play.Run("frames 1", "show");
        Assert.Equal(0, Number(shown, "Hud/Percent"));
        var percents = new List<int>();
        // Eight samples taken 10 frames apart. The timer text must change in every step, and each
        // percent is kept for the ordering checks below.
        for (int i = 0; i < 8; i++)
        {
            string timer = Word(shown, "Hud/Timer");
            shown = play.Run("frames 10", "show");
            Assert.NotEqual(timer, Word(shown, "Hud/Timer"));
            percents.Add(Number(shown, "Hud/Percent"));
        }
        // 0.8 s of level time: whole seconds and hundredths are cut, not rounded.
        Assert.Matches("^00:00:[78][0-9]$", Word(play.Run("click Gameplay.Restart", "frames 2", "frames 46", "show"), "Hud/Timer"));
        // The list must never go down. The joined list is the failure message, so a dip shows
        // where it happened.
        Assert.True(percents.Zip(percents.Skip(1), (a, b) => a <= b).All(x => x), string.Join(",", percents));
        Assert.True(percents[0] > 0);
        // The fox runs beyond the path's end at 0 3, yet the last sample shows 99 and not 100.
        Assert.Equal(99, percents.Last());
    }

    [Fact]
    public void DeathShowsGameOverWithPercentRecordAndAttempt()
    {
        // The path reaches 0 4, but cells stop at 0 2, so within 90 frames the fox dies somewhere
        // between the start and the end.
        var play = new Play(Wall0, Line("NormalCell", "NormalCell") + "path 0 0 0 4").Level(1);
        string died = play.Run("frames 90", "show");
        int percent = Number(died, "GameOverScreen/Percent");
        Assert.InRange(percent, 1, 99);
        Assert.Contains("GameOverScreen/Record: New record!", died);
        Assert.Contains("GameOverScreen/Attempt: Attempt #1", died);
        Assert.Contains("GameOverScreen/Menu [button]", died);
        Assert.DoesNotContain("Rewind", died);
        // The first death writes the shown percent into the saved level 1 data as its passed
        // value.
        Assert.Equal(percent, Play.Save.levelsData[1].passed);

        // Turning left at the first cell runs off the map sooner.
        string again = play.Run("click Gameplay.Restart", "frames 5", "key LeftArrow", "frames 60", "show");
        // The shorter run must land strictly below the first percent. That is why no new record
        // appears, while the attempt count still rises to 2.
        Assert.InRange(Number(again, "GameOverScreen/Percent"), 1, percent - 1);
        Assert.DoesNotContain("New record", again);
        Assert.Contains("GameOverScreen/Attempt: Attempt #2", again);

        // Level 0 is the Wall0 map. Its game-over screen shows without the Menu button.
        string tutorial = play.Level(0).Run("frames 30", "show");
        Assert.Contains("Canvas/GameOverScreen [image]", tutorial);
        Assert.DoesNotContain("GameOverScreen/Menu", tutorial);
    }

    [Fact]
    public void RestartFromThePausePutsEveryObjectBack()
    {
        var play = new Play(Wall0, Line("BonusCell", "NormalCell", "NormalCell", "NormalCell") + "path 0 0 0 4\n" +
            "object Mover 0 2 MoveForward speed=1\nobject Slider 0 3 MoveForwardVec direction=1,0,0 speed=1\nobject Platform 0 4 DropDown delay=0.2 speed=1").Level(1);
        // The three objects are looked up right after loading, so these are their starting
        // positions.
        GameObject[] objects = { GameObject.Find("Mover"), GameObject.Find("Slider"), GameObject.Find("Platform") };
        Vector3[] starts = objects.Select(o => o.transform.position).ToArray();

        // After 40 frames all three objects have moved and the fox stands on cell 0 1, the
        // BonusCell.
        string paused = play.Run("frames 40", "click Hud.Pause", "show");
        Assert.Contains("Canvas/Pause [image]", paused);
        Assert.Contains("fox: cell (0, 1)", paused);
        for (int i = 0; i < objects.Length; i++)
            Assert.NotEqual(starts[i], objects[i].transform.position);

        // The pause screen's restart button: resume, then restart (Gameplay.Restart leaves the pause screen up).
        play.Run("click Gameplay.Resume", "click Gameplay.Restart");
        // The positions are compared right after the Restart click, before any frame has run.
        Assert.Equal(starts, objects.Select(o => o.transform.position).ToArray());
        string restarted = play.Run("frames 2", "show");
        Assert.DoesNotContain("Canvas/Pause ", restarted);
        Assert.Contains("fox: cell (0, 0)", restarted);
        // The drop taken on the bonus cell is cleared by the restart, and the timer starts again
        // in its first ten seconds.
        Assert.Contains("Hud/Drops: 0", restarted);
        Assert.StartsWith("00:00:0", Word(restarted, "Hud/Timer"));
    }

    [Fact]
    public void EscapeAndFocusPauseWithPercentAndAttemptAndResumeGoesOn()
    {
        var play = new Play(Wall0, Run).Level(1);
        // Frame 31 runs no physics step (one frame in six), yet its Escape pauses.
        string paused = play.Run("frames 30", "key Escape", "frames 1", "show");
        // While paused, no HUD line is shown, and percent, record and attempt move onto the pause
        // screen.
        Assert.DoesNotContain("Hud/", paused);
        Assert.InRange(Number(paused, "Pause/Percent"), 1, 99);
        Assert.Contains("Pause/Record: New record!", paused);
        Assert.Contains("Pause/Attempt: Attempt #1", paused);
        Vector3 at = Play.Fox.transform.position;
        float time = Play.Gameplay.levelTime;
        // Thirty paused frames must leave both the fox's position and levelTime exactly unchanged.
        play.Run("frames 30");
        Assert.Equal(at, Play.Fox.transform.position);
        Assert.Equal(time, Play.Gameplay.levelTime);

        string resumed = play.Run("click Gameplay.Resume", "frames 10", "show");
        Assert.DoesNotContain("Canvas/Pause ", resumed);
        Assert.Contains("Hud/Percent", resumed);
        Assert.NotEqual(at, Play.Fox.transform.position);
        // A focus command alone also brings up the pause screen.
        Assert.Contains("Canvas/Pause [image]", play.Run("focus", "show"));
    }

    [Fact]
    public void FinishQueuesRewardSplashesThenResultsAndNextOpensTheNextLevel()
    {
        var play = new Play(Wall0, Run, Run).Level(1);
        // The energy is kept so that the cost of opening the next level can be measured.
        float energy = Play.Save.energy;
        // After 120 frames the fox has finished. Each tap on the splash brings the next reward in
        // order: planet, tear, time.
        Assert.Contains("WinSplash [animation: appear_planet, idle_planet]", play.Run("frames 120", "show"));
        Assert.Contains("WinSplash [animation: appear_tear, idle_tear]", play.Run("click Hud.WinSplashTapped", "show"));
        Assert.Contains("WinSplash [animation: appear_time, idle_time]", play.Run("click Hud.WinSplashTapped", "show"));

        // The fourth tap replaces the splashes with the result screen.
        string result = play.Run("click Hud.WinSplashTapped", "show");
        Assert.DoesNotContain("Hud/WinSplash", result);
        Assert.Contains("FinishScreen/DropsGot: 1", result);
        Assert.Contains("FinishScreen/DropsNeeded: 1 to complete", result);
        Assert.Contains("FinishScreen/DropsBest: 1 best", result);
        // ClockGot is levelTime formatted with "#.00". Because this is the first finish, it also
        // becomes the best time.
        Assert.Equal(Play.Gameplay.levelTime.ToString("#.00"), Word(result, "FinishScreen/ClockGot"));
        Assert.Contains("FinishScreen/ClockNeeded: 20.00 to complete", result);
        Assert.Contains("FinishScreen/ClockBest: " + Word(result, "FinishScreen/ClockGot") + " best", result);
        Assert.Contains("FinishScreen/DropsEnabled [image]", result);
        Assert.Contains("FinishScreen/ClockEnabled [image]", result);

        // Next loads level 2 and costs exactly one energy, compared to two decimal places.
        play.Run("click FinishScreen.Next", "frames 2");
        Assert.Equal(2, Play.Gameplay.levelID);
        Assert.Equal(energy - 1, Play.Save.energy, 2);

        // With no try left Next goes to the main menu.
        LevelGameManager.GetInstance().UpdateEnergy(-Play.Save.energy);
        // Level 2 is also the Run map, so it finishes the same way. With no energy left, Next
        // closes the gameplay and opens the MainMenu.
        play.Run("frames 120", "click Hud.WinSplashTapped", "click Hud.WinSplashTapped", "click Hud.WinSplashTapped", "click FinishScreen.Next", "frames 2");
        Assert.Null(Play.Gameplay);
        Assert.NotNull(Object.FindObjectOfType<MainMenu>());
    }

    [Fact]
    public void HardModeShowsFireFirstAndAReplayOnlyTheResultAgainstTheBests()
    {
        var play = new Play(Wall0, Run);
        // Hard mode is set on the save between building Play and opening level 1.
        Play.Save.isHardMode = true;
        play.Level(1);
        // In hard mode a fire splash comes before the usual three.
        Assert.Contains("WinSplash [animation: appear_fire, idle_fire]", play.Run("frames 120", "show"));
        Assert.Contains("appear_planet", play.Run("click Hud.WinSplashTapped", "show"));
        Assert.Contains("appear_tear", play.Run("click Hud.WinSplashTapped", "show"));
        Assert.Contains("appear_time", play.Run("click Hud.WinSplashTapped", "show"));
        string best = Word(play.Run("click Hud.WinSplashTapped", "show"), "FinishScreen/ClockGot");

        // After a hard-mode finish, planet 1 on the menu shows its fire and 100%.
        string menu = play.Run("click FinishScreen.GoToMainMenu", "frames 30", "show");
        Assert.Contains("MainMenu/Planets/Planet1/Fire [image]", menu);
        Assert.Contains("MainMenu/Planets/Planet1/Percent: 100%", menu);

        // Slower without hard mode: every reward is had, so the result comes at once.
        Play.Save.isHardMode = false;
        // Level 1 is opened a second time on the same save.
        string replay = play.Level(1).Run("frames 150", "show");
        Assert.DoesNotContain("Hud/WinSplash", replay);
        Assert.NotEqual(best, Word(replay, "FinishScreen/ClockGot"));
        // The slower replay leaves the earlier time as the best.
        Assert.Contains("FinishScreen/ClockBest: " + best + " best", replay);
    }

    [Fact]
    public void LogReportsAchievementsScoresAndAnalyticsOfADeathAndAFinish()
    {
        var play = new Play(Wall0, Run).Level(1);
        // Turning left at the first cell runs off the map.
        string log = play.Run("frames 5", "key LeftArrow", "frames 60");
        Assert.Contains("Analytics: level_started level 1", log);
        Assert.Contains("Analytics: player_died level 1", log);
        Assert.Contains("Achievement progress: " + GooglePlayConst.achievement_stubborn_as_a_stone + " +1", log);

        log = play.Run("click Gameplay.Restart", "frames 120", "click Hud.WinSplashTapped", "click Hud.WinSplashTapped");
        // This is the time score in milliseconds, cut rather than rounded by the cast. For
        // example, 2.3456 s gives 2345.
        long time = (long)(Play.Gameplay.levelTime * 1000f);
        Assert.Contains("Analytics: level_started level 1", log);
        Assert.Contains("Analytics: level_completed level 1", log);
        Assert.Contains("Leaderboard score: " + GooglePlayConst.leaderboard_magical_hillsteardrops + " 1", log);
        Assert.Contains("Leaderboard score: " + GooglePlayConst.leaderboard_magical_hillstime + " " + time, log);
        // A single finish of level 1 unlocks all three of these achievements.
        foreach (string id in new[] { GooglePlayConst.achievement_the_kings_planet, GooglePlayConst.achievement_happy_rose_on_the_kings_planet, GooglePlayConst.achievement_the_king })
            Assert.Contains("Achievement unlocked: " + id, log);
        // The second Run's text has no player_died, so the earlier death is not reported again.
        Assert.DoesNotContain("player_died", log);
    }

    [Fact]
    public void TutorialOverlaysHoldTheFoxOnceAndItsHexagonOpensLevelOne()
    {
        var play = new Play().Menu();
        // Forty frames into the tutorial, the first overlay is up. The HUD shows the percent but
        // neither the drops nor the timer.
        string held = play.Run("click MainMenu.GoToTutorial", "frames 40", "show");
        Assert.Contains("Canvas/Tutorial1 [image]", held);
        Assert.Contains("Hud/Percent", held);
        Assert.DoesNotContain("Hud/Drops", held);
        Assert.DoesNotContain("Hud/Timer", held);
        Vector3 at = Play.Fox.transform.position;
        // While the overlay is shown, the fox stays exactly where it was.
        play.Run("frames 30");
        Assert.Equal(at, Play.Fox.transform.position);

        // TutrialContinue is the method name as it stands. The first continue leads to the second
        // overlay after 80 frames.
        string second = play.Run("click Gameplay.TutrialContinue", "frames 80", "show");
        Assert.DoesNotContain("Tutorial1", second);
        Assert.Contains("Canvas/Tutorial2 [image]", second);

        string end = play.Run("click Gameplay.TutrialContinue", "frames 60", "show");
        Assert.DoesNotContain("Canvas/Tutorial", end);
        Assert.Contains("WinSplash [animation: appear_planet, idle_planet]", end);

        // Tapping the tutorial's splash returns to the menu and unlocks level 1 in the save.
        string menu = play.Run("click Hud.WinSplashTapped", "frames 30", "show");
        Assert.Contains("MainMenu/Planets/Planet1/Percent", menu);
        Assert.DoesNotContain("Planet1/Lock", menu);
        Assert.False(Play.Save.levelsData[1].locked);
    }

    [Fact]
    public void FpsDisplayDrawsItsLabelOnlyWhenEnabled()
    {
        // The map ends in "isEnabled=", so adding true or false gives two otherwise equal levels 1
        // and 2.
        string map = Line("NormalCell") + "path 0 0 0 1\nobject FPS 0 0 FPSDisplay isEnabled=";
        var play = new Play(Wall0, map + "true", map + "false").Level(1);
        // The label reports 16.7 ms per frame, that is 60 frames a second.
        Assert.Contains("label: 16.7 ms (60 fps)", play.Run("frames 120", "show"));
        Assert.DoesNotContain("label:", play.Level(2).Run("frames 120", "show"));
    }

    [Fact]
    public void LevelEffectsPlacedFromTheMapWorkAndRestart()
    {
        var play = new Play(Wall0, Run + "\nobject Night 0 0 MaterialChanger materialPairs=normal>night\n" +
            "object Sky 0 0 MaterialColorSwitcher material=night startColor=0,0,0,1 endColor=1,0.5,1,1 switchTime=1\n" +
            "object Haze 0 3 Mirage targetCells=0,3;0,4 FadeTime=0.5 FadeTimeOffset=0.1\nobject Rock 0 0\nobject Crater 0 4\nobject Burst 0 4 ParticleSystem\n" +
            "object Meteor 0 4 Meterorit targetCell=0,4 meteor=Rock crater=Crater Ps=Burst FlightTime=0.1 EmissionTime=0.1 ActionTime=0.2").Level(1);
        // Two flames under one fire, which a map cannot nest.
        var fire = new GameObject("Fire");
        // Both flames start at intensity 2 and are parented before LightFire is added to the fire.
        Light[] flames = { new GameObject("Flame").AddComponent<Light>(), new GameObject("Flame").AddComponent<Light>() };
        foreach (Light flame in flames)
        {
            flame.intensity = 2;
            flame.transform.parent = fire.transform;
        }
        fire.AddComponent<LightFire>();
        // The cells at 0 1 and 0 2 carry the normal material, and 0 3 and 0 4 are the mirage's
        // target cells.
        Renderer[] cells = { GameObject.Find("Cell 0,1").GetComponent<Renderer>(), GameObject.Find("Cell 0,2").GetComponent<Renderer>() };
        Renderer[] haze = { GameObject.Find("Cell 0,3").GetComponent<Renderer>(), GameObject.Find("Cell 0,4").GetComponent<Renderer>() };
        Renderer fox = Play.Fox.GetComponentInChildren<Renderer>();
        Material foxMaterial = fox.sharedMaterial;
        play.Run("frames 30");
        // At 60 frames a second, 30 frames are 0.5 s. That is half of switchTime 1, so green moves
        // halfway from 0 toward 0.5, reaching 0.25.
        Material night = cells[0].sharedMaterial;
        Assert.Equal("night", night.name);
        Assert.Same(night, cells[1].sharedMaterial);
        // The fox's material is left as it was, even though the night pair is applied.
        Assert.Same(foxMaterial, fox.sharedMaterial);
        // Half of the colour switch; the mirage fades from 1 after 0.1 s to 0 after 0.6 s.
        Assert.Equal(0.25f, night.color.g, 2);
        // At 0.5 s the fade has run 0.4 s of its 0.5 s, so transparency is 1 - 0.8 = 0.2.
        Assert.All(haze, c => Assert.InRange(c.sharedMaterial.GetFloat("_Transparency"), 0.15f, 0.25f));
        // Half of the fire's fade-in; the crater has grown to nearly its full depth of 100.
        Assert.All(flames, f => Assert.InRange(f.intensity, 0.85f, 1.15f));
        Transform crater = GameObject.Find("Crater").transform;
        // The crater's depth is its z scale, compared against a full depth of 100.
        Assert.InRange(crater.localScale.z, 90f, 100f);

        // The restart is checked after only one frame has passed.
        play.Run("click Gameplay.Restart", "frames 1");
        Assert.All(cells, c => Assert.Same(night, c.sharedMaterial));
        // The cells keep the same night material, but its colour starts over. One frame of a 1 s
        // switch gives green about 0.008.
        Assert.InRange(night.color.g, 0f, 0.02f);
        Assert.All(haze, c => Assert.Equal(1f, c.sharedMaterial.GetFloat("_Transparency")));
        // The mirage is back at full transparency and the crater at zero depth.
        Assert.Equal(0f, crater.localScale.z);
    }
}
