using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Services;

/// <summary>
/// Keeps the save, the energy, the strings and the talk with the online services; created from the
/// Resources prefab and kept across scenes by BaseGameManager.
/// </summary>
public class LevelGameManager : BaseGameManager<LevelGameManager> {
    public const float kEnergyRefillTime = 60f;
    public const float kEnergyMaxByTime = 5f;

    const string kTries100 = "tries_100";
    const string kTriesInfinite = "tries_infinite";

    /// <summary>
    /// Per level: hexagon, drop and clock achievements, then the teardrops and time leaderboards.
    /// The tutorial only gets its hexagon and the earth boards; the lost planet has no boards, its
    /// two record achievements come with its drop and clock.
    /// </summary>
    static readonly string[,] ids = {
        { GooglePlayConst.achievement_the_little_prince, null, null, GooglePlayConst.leaderboard_earth_teardrops, GooglePlayConst.leaderboard_earth_time },
        { GooglePlayConst.achievement_the_kings_planet, GooglePlayConst.achievement_happy_rose_on_the_kings_planet, GooglePlayConst.achievement_the_king, GooglePlayConst.leaderboard_magical_hillsteardrops, GooglePlayConst.leaderboard_magical_hillstime },
        { GooglePlayConst.achievement_the_conceited_mans_planet, GooglePlayConst.achievement_happy_rose_on_the_conceited_mans_planet, GooglePlayConst.achievement_the_conceited_man, GooglePlayConst.leaderboard_mysterious_forestteardrops, GooglePlayConst.leaderboard_mysterious_foresttime },
        { GooglePlayConst.achievement_the_tipplers_planet, GooglePlayConst.achievement_happy_rose_on_the_tipplers_planet, GooglePlayConst.achievement_the_tippler, GooglePlayConst.leaderboard_eternal_winterteardrops, GooglePlayConst.leaderboard_eternal_wintertime },
        { GooglePlayConst.achievement_the_businessmans_planet, GooglePlayConst.achievement_happy_rose_on_the_businessmans_planet, GooglePlayConst.achievement_the_businessman, GooglePlayConst.leaderboard_celestial_heightsteardrops, GooglePlayConst.leaderboard_celestial_heightstime },
        { GooglePlayConst.achievement_the_lamplighters_planet, GooglePlayConst.achievement_happy_rose_on_the_lamplighters_planet, GooglePlayConst.achievement_the_lamplighter, GooglePlayConst.leaderboard_burning_volcanosteardrops, GooglePlayConst.leaderboard_burning_volcanostime },
        { GooglePlayConst.achievement_the_geographers_planet, GooglePlayConst.achievement_happy_rose_on_the_geographers_planet, GooglePlayConst.achievement_the_geographer, GooglePlayConst.leaderboard_impassible_junglesteardrops, GooglePlayConst.leaderboard_impassible_junglestime },
        { GooglePlayConst.achievement_the_lazy_mans_planet, GooglePlayConst.achievement_happy_rose_on_the_lazy_mans_planet, GooglePlayConst.achievement_the_lazy_man, GooglePlayConst.leaderboard_forgotten_asteroidteardrops, GooglePlayConst.leaderboard_forgotten_asteroidtime },
        { GooglePlayConst.achievement_the_snakes_planet, GooglePlayConst.achievement_happy_rose_on_snakes_planet, GooglePlayConst.achievement_the_snake, GooglePlayConst.leaderboard_sweltering_canyonteardrops, GooglePlayConst.leaderboard_sweltering_canyontime },
        { GooglePlayConst.achievement_the_planet_of_echo, GooglePlayConst.achievement_happy_rose_on_the_planet_of_echo, GooglePlayConst.achievement_the_echo, GooglePlayConst.leaderboard_secret_caveteardrops, GooglePlayConst.leaderboard_secret_cavetime },
        { GooglePlayConst.achievement_the_switchmans_planet, GooglePlayConst.achievement_happy_rose_on_the_switchmans_planet, GooglePlayConst.achievement_the_switchman, GooglePlayConst.leaderboard_hurrying_trainsteardrops, GooglePlayConst.leaderboard_hurrying_trainstime },
        { GooglePlayConst.achievement_the_seagulls_planet, GooglePlayConst.achievement_happy_rose_on_the_seagulls_planet, GooglePlayConst.achievement_the_seagull, GooglePlayConst.leaderboard_sea_breezeteardrops, GooglePlayConst.leaderboard_sea_breezetime },
        { GooglePlayConst.achievement_lost_planet, GooglePlayConst.achievement_all_drops_on_level_lost_planet, GooglePlayConst.achievement_perfect_time_on_level_lost_planet, null, null },
    };

    GameSave save;
    Dictionary<string, string> strings = new Dictionary<string, string>();

    // The session clock: the real time when the manager was made, moved on by the engine's clock.
    readonly DateTime clockStart = DateTime.UtcNow.AddSeconds(-Time.realtimeSinceStartup);

    public string textOf100TriesCost = String.Empty;
    public string textOfInfiniteTriesCost = String.Empty;

    void Awake() {
        this.LoadLocalization();
        this.textOf100TriesCost = StoreService.GetPrice(kTries100);
        this.textOfInfiniteTriesCost = StoreService.GetPrice(kTriesInfinite);
    }

    DateTime Now() {
        return this.clockStart.AddSeconds(Time.realtimeSinceStartup);
    }

    public GameSave GetSave() {
        if (this.save == null) {
            if (PlayerPrefs.HasKey("save")) {
                this.save = JsonConvert.DeserializeObject<GameSave>(PlayerPrefs.GetString("save"));
            }
            else {
                this.save = new GameSave();
                this.save.levelsData = new Dictionary<int, LevelData>();
                for (int i = 0; i <= Gameplay.finalLevelID; i++) {
                    this.save.levelsData[i] = new LevelData { locked = i != 0 };
                }
                this.save.musicEnabled = true;
                this.save.shotsEnabled = true;
                this.save.energy = kEnergyMaxByTime;
                this.save.energyUpdateTime = this.Now();
            }
        }
        return this.save;
    }

    // Stores the save in PlayerPrefs at once; writeToDisk also writes PlayerPrefs to disk now, else that waits for the next PlayerPrefs.Save() or the quit.
    public void SetSave(GameSave save, bool writeToDisk) {
        this.save = save;
        PlayerPrefs.SetString("save", JsonConvert.SerializeObject(save));
        if (writeToDisk) {
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Adds the refill earned since the last update, then applies delta. Returns -1 (and applies
    /// nothing) when the energy can't cover it, else the energy, whose fraction is the progress
    /// toward the next point.
    /// </summary>
    public float UpdateEnergy(float delta) {
        var save = this.GetSave();
        float before = save.energy;
        DateTime now = this.Now();

        // Time refills only up to kEnergyMaxByTime (energy bought above it stays as it is), and a
        // clock set back earns nothing.
        if (save.energy < kEnergyMaxByTime) {
            float earned = (float)(now - save.energyUpdateTime).TotalSeconds / kEnergyRefillTime;
            save.energy = Mathf.Clamp(save.energy + earned, save.energy, kEnergyMaxByTime);
        }
        save.energyUpdateTime = now;

        if (save.energy + delta < 0) {
            return -1;
        }
        save.energy += delta;

        if (save.energy != before) {
            this.SetSave(save, false);
        }
        return save.energy;
    }

    public void ResetEnergyUpdateTime() {
        // The refill earned so far is added first, so restarting the clock loses nothing.
        this.UpdateEnergy(0f);
    }

    public void LoadLocalization() {
        int column = this.GetSave().language + 1;
        this.strings = new Dictionary<string, string>();

        // A header row, then a key and its 10 translations a row, separated by tabs.
        string[] rows = Resources.Load<TextAsset>("Localization").text.Split('\n');
        for (int i = 1; i < rows.Length; i++) {
            string[] cells = rows[i].TrimEnd('\r').Split('\t');
            if (cells.Length > column) {
                this.strings[cells[0]] = cells[column];
            }
        }
    }

    public string GetString(string key) {
        string text;
        return this.strings.TryGetValue(key, out text) ? text : key;
    }

    public void LoadLevel(int i) {
        SceneManager.LoadScene("Level" + i);
    }

    public void LoadMainMenu() {
        SceneManager.LoadScene("MainMenu");
    }

    public void GCStart(int level) {
        var save = this.GetSave();
        save.levelsData[level].starts++;
        this.SetSave(save, false);
        GameServices.Increment(GooglePlayConst.achievement_lets_make_the_world_better, 1);
    }

    public void GCWin(int level, int drops, float time) {
        if (ids[level, 3] != null) {
            GameServices.PostScore(ids[level, 3], drops);
            GameServices.PostScore(ids[level, 4], (long)(time * 1000f));
        }
    }

    public void GCHexagonGot(int level) {
        GameServices.Unlock(ids[level, 0]);
    }

    public void GCDropGot(int level) {
        GameServices.Unlock(ids[level, 1]);
    }

    public void GCClockGot(int level) {
        GameServices.Unlock(ids[level, 2]);
    }

    public void GCTutorialPassed() {
        GameServices.Unlock(GooglePlayConst.achievement_making_acquaintances);
    }

    public void GCJump() {
        GameServices.Increment(GooglePlayConst.achievement_flying_fox, 1);
    }

    public void GCStep() {
        GameServices.Increment(GooglePlayConst.achievement_wild_endurance, 1);
    }

    public void GCFail() {
        GameServices.Increment(GooglePlayConst.achievement_stubborn_as_a_stone, 1);
    }

    public void ShowAchievements() {
        GameServices.ShowAchievements();
    }

    public void Buy100Tries() {
        StoreService.Buy(kTries100, paid => {
            if (paid) {
                this.UpdateEnergy(100f);
                this.SetSave(this.GetSave(), true);
            }
        });
    }

    public void BuyInfiniteTries() {
        StoreService.Buy(kTriesInfinite, paid => {
            if (paid) {
                this.GetSave().premium = true;
                this.SetSave(this.GetSave(), true);
            }
        });
    }

    public void RestorePurchases() {
        StoreService.Restore(productId => {
            if (productId == kTriesInfinite) {
                this.GetSave().premium = true;
                this.SetSave(this.GetSave(), true);
            }
        });
    }

    public bool IsVideoReady() {
        return AdService.IsReady();
    }

    /// <summary>
    /// Level -1 is the reward video (one energy point); any other level is unlocked by the view.
    /// </summary>
    public void ShowVideo(int level) {
        AdService.Show(level == -1 ? "reward" : "unlock_level_" + level, finished => {
            if (finished) {
                if (level == -1) {
                    this.UpdateEnergy(1f);
                }
                else {
                    this.GetSave().levelsData[level].locked = false;
                    this.SetSave(this.GetSave(), false);
                }
            }
        });
    }

    public bool IsFBLoggedIn() {
        return FacebookService.IsLoggedIn();
    }

    public IEnumerator LoginFB() {
        return FacebookService.LogIn();
    }

    public void LogoutFB() {
        FacebookService.LogOut();
    }

    public void ShowPromo() {
        PromoService.Show();
    }
}
