using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Gamelogic.Grids;
using Gamelogic.Grids.Examples;

// Registers the prefabs and the scenes, and builds the scenes in code as the engine's scene files
// would hold them. Art and sounds are blank placeholders.
public static class Scenes
{
    // HexCell's and Character's material and prefab fields, by field name.
    internal static Dictionary<string, UnityEngine.Object> hexCellAssets, characterAssets;
    internal static Block cellPrefab;
    internal static TrailRenderer trailPrefab;

    public static void Register(string levelsDir)
    {
        GameObject manager = Host.CreatePrefab("LevelGameManager");
        manager.AddComponent<LevelGameManager>();
        Host.RegisterAsset("LevelGameManager", manager);

        trailPrefab = Host.CreatePrefab("Trail").AddComponent<TrailRenderer>();
        trailPrefab.material = Art("trail");
        var boost = Host.CreatePrefab("Boost").AddComponent<ParticleTrailEmitter>();
        boost.trailPrefab = trailPrefab;
        // Neighbouring cells lie 2 * FieldBehavior.HexagonRadius apart.
        cellPrefab = Host.CreatePrefab("Cell").AddComponent<Block>();
        cellPrefab.Dimensions = new Vector2(2 * FieldBehavior.HexagonRadius * 2 / Mathf.Sqrt(3), 2 * FieldBehavior.HexagonRadius);

        hexCellAssets = new Dictionary<string, UnityEngine.Object>();
        foreach (string m in new[] { "normal", "wall", "hole", "start", "finish", "boost", "slow", "swamp", "jump", "rotate120", "rotate240", "slippery", "trigger", "teleport" })
            hexCellAssets[m + "Material"] = Art(m);
        hexCellAssets["normalGravityCell"] = Art("normalGravity");
        foreach (string p in new[] { "bonus", "button", "quickSand", "teleport", "slow" })
            hexCellAssets[p + "Prefab"] = Host.CreatePrefab(p);
        hexCellAssets["boostPrefab"] = boost.gameObject;
        characterAssets = new Dictionary<string, UnityEngine.Object>();
        foreach (string p in new[] { "jumpPS", "bonusPS", "boostPickupPS", "saveCheckpointPS" })
        {
            GameObject ps = Host.CreatePrefab(p);
            Host.SetField(ps.AddComponent<ParticleSystemAutoDestroy>(), "ps", ps.AddComponent<ParticleSystem>());
            characterAssets[p] = ps;
        }
        characterAssets["teleportStart"] = Host.CreatePrefab("teleportStart");
        characterAssets["teleportEnd"] = Host.CreatePrefab("teleportEnd");

        Host.RegisterScene("EmptyStart", () => new GameObject("Accord", typeof(Accord)));
        Host.RegisterScene("MainMenu", BuildMainMenu);
        foreach (string file in Directory.GetFiles(levelsDir, "*.txt"))
        {
            int n;
            if (int.TryParse(Path.GetFileNameWithoutExtension(file), out n))
                Host.RegisterScene("Level" + n, () => LevelScene.Build(n, file));
        }
    }

    static void BuildMainMenu()
    {
        new GameObject("Camera", typeof(Camera));
        GameObject menuObject = Obj("MainMenu", null, typeof(RectTransform), typeof(Animator), typeof(MainMenu));
        Transform m = menuObject.transform;
        SkeletonGraphic logo = Obj("Logo", m, typeof(RectTransform), typeof(SkeletonGraphic)).GetComponent<SkeletonGraphic>();
        Text planetTitle = Label(m, "PlanetTitle"), persTitle = Label(m, "PersTitle");
        var intro = menuObject.GetComponent<Animator>();
        intro.AddState("MainMenu", 2f, false, "SpeedMultiplier", Event(0.5f, "StartLogo"), Event(1f, "StartMusic"), Event(1.5f, "ShowPromo"));
        foreach (string panel in new[] { "MainMenuToOptionsNoAds", "OptionsToAboutNoAds", "MainMenuToEnergy" })
            intro.AddState(panel, 0.5f, false, "SpeedMultiplier");

        GameObject gradient = Obj("GradientMM", m, typeof(RectTransform), typeof(Image), typeof(GradientMM));
        gradient.GetComponent<Image>().material = Art("gradient");
        Wire(gradient.GetComponent<GradientMM>(), "image", gradient.GetComponent<Image>());

        GameObject planetsObject = Obj("Planets", m, typeof(RectTransform), typeof(Animator));
        planetsObject.GetComponent<Animator>().AddState("PlanetsLoop", 12f, true);
        var planets = new List<Planet>();
        var titles = new List<string>();
        var points = new List<float> { 0f };
        for (int i = 1; i <= 12; i++)
        {
            Transform p = Obj("Planet" + i, planetsObject.transform, typeof(RectTransform), typeof(Planet)).transform;
            // The unlock button lies on the lock, so an open planet never shows it.
            Transform lockSign = Img(p, "Lock").transform;
            Wire(p.GetComponent<Planet>(), "lockSign", lockSign.gameObject, "clockBadge", Img(p, "Clock").gameObject,
                "dropBadge", Img(p, "Drop").gameObject, "fireBadge", Img(p, "Fire").gameObject,
                "percentText", Label(p, "Percent"), "unlockButton", Btn(lockSign, "Unlock", null).gameObject);
            planets.Add(p.GetComponent<Planet>());
            titles.Add("PLANET_" + i);
            points.Add(0.04f + 0.08f * (i - 1));
        }
        Btn(m, "Tutorial", "TUTORIAL");
        Btn(m, "OptionsButton", "OPTIONS");

        Transform options = Obj("Options", m, typeof(RectTransform)).transform;
        Switcher music = Toggle(options, "MusicSwitcher", "MUSIC"), sounds = Toggle(options, "SoundSwitcher", "SOUNDS");
        Transform language = Btn(options, "LanguageSwitcher", "LANGUAGE").transform;
        var flags = new List<Image>();
        for (int i = 0; i < 10; i++)
            flags.Add(Img(language, "Flag" + i));
        Wire(language.gameObject.AddComponent<LanguageSwitcher>(), "langs", flags);
        Transform mode = Btn(options, "ModeSwitcher", "HARD_MODE").transform;
        Text message = Label(mode, "Message");
        message.gameObject.AddComponent<Animator>().AddState("ShowMessage", 2f);
        Wire(mode.gameObject.AddComponent<ModeSwitcher>(), "hardOn", Img(mode, "HardOn").gameObject, "hardOff", Img(mode, "HardOff").gameObject,
            "locked", Img(mode, "Locked").gameObject, "message", message.GetComponent<Animator>());
        Button facebook = Btn(options, "Facebook", null), restore = Btn(options, "RestorePurchases", "RESTORE");
        Image gameCenter = Img(options, "GameCenter"), googlePlay = Btn(options, "GooglePlay", null).GetComponent<Image>();
        Btn(options, "Credits", "CREDITS");
        Btn(options, "Back", "BACK");
        GameObject about = Obj("About", m, typeof(RectTransform), typeof(Animator));
        about.GetComponent<Animator>().AddState("Credits", 20f);
        Label(about.transform, "Text", "CREDITS");

        Transform energy = Obj("Energy", m, typeof(RectTransform)).transform;
        Label(energy, "Title", "ENERGY");
        GameObject clock = Obj("EnergyClock", energy, typeof(RectTransform), typeof(Image), typeof(EnergyClock));
        Wire(clock.GetComponent<EnergyClock>(), "clockImage", clock.GetComponent<Image>());
        Button video = Btn(energy, "Video", null), tries100 = Btn(energy, "Tries100", null), triesInfinite = Btn(energy, "TriesInfinite", null);
        GameObject bar = Obj("EnergyBar", m, typeof(RectTransform), typeof(Animator), typeof(EnergyBar));
        bar.GetComponent<Animator>().AddState("Fill", 1f);
        Wire(bar.GetComponent<EnergyBar>(), "animator", bar.GetComponent<Animator>(), "duration", 1f);

        Wire(menuObject.GetComponent<MainMenu>(), "audioSource", Sound(m, "Music"), "logo", logo,
            "planets", planets, "planetTitles", titles, "persTitles", new List<string>(), "pointsOfAttachment", points,
            "currentPlanetTitle", planetTitle, "currentPersTitle", persTitle,
            "planetsAnimator", planetsObject.GetComponent<Animator>(), "musicButton", music, "shotsButton", sounds,
            "languageButton", language.GetComponent<LanguageSwitcher>(), "about", about.GetComponent<Animator>(),
            "facebookButton", facebook.GetComponent<Image>(), "facebookStates", new[] { new Sprite { name = "facebookOut" }, new Sprite { name = "facebookIn" } },
            "fade", Img(video.transform, "Fade").gameObject, "gameCenterButtonImage", gameCenter, "googlePlayButtonImage", googlePlay,
            "energyPoitnsInBar", Label(bar.transform, "Points"), "energyPointsInCounter", Label(energy, "Counter"),
            "energyClock", clock.GetComponent<EnergyClock>(), "countDown", Label(energy, "CountDown"),
            "price100Tries", Label(tries100.transform, "Price"), "priceInfiniteTries", Label(triesInfinite.transform, "Price"),
            "videoButton", video, "tries100Button", tries100, "triesInfiniteButton", triesInfinite, "energyBar", bar.GetComponent<EnergyBar>(),
            "offline100Tries", Img(tries100.transform, "Offline"), "offlineInfiniteTries", Img(triesInfinite.transform, "Offline"),
            "offlineVideo", Img(video.transform, "Offline"), "cameraImage", Img(video.transform, "Camera"), "restorePurchases", restore);
    }

    static Switcher Toggle(Transform parent, string name, string key)
    {
        Transform t = Btn(parent, name, key).transform;
        Switcher s = t.gameObject.AddComponent<Switcher>();
        Wire(s, "onState", Img(t, "On").gameObject, "offState", Img(t, "Off").gameObject);
        return s;
    }

    // ---- builders the level scene shares ----

    // A new object under parent (null: a root of the scene) with those components.
    internal static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    // A UI text; with a key, a LocalizedText fills it.
    internal static Text Label(Transform parent, string name, string key = null)
    {
        GameObject go = Obj(name, parent, typeof(RectTransform), typeof(Text));
        if (key != null)
            Wire(go.AddComponent<LocalizedText>(), "key", key);
        return go.GetComponent<Text>();
    }

    internal static Image Img(Transform parent, string name)
    {
        return Obj(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
    }

    internal static Button Btn(Transform parent, string name, string key)
    {
        GameObject go = Obj(name, parent, typeof(RectTransform), typeof(Image), typeof(Button));
        if (key != null)
            Label(go.transform, "Label", key);
        return go.GetComponent<Button>();
    }

    internal static AudioSource Sound(Transform parent, string name)
    {
        return Obj(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
    }

    internal static Material Art(string name)
    {
        return new Material { name = name };
    }

    internal static AnimationEvent Event(float time, string functionName)
    {
        return new AnimationEvent { time = time, functionName = functionName };
    }

    // Sets serialized fields by name, as a scene file would: Wire(target, "field", value, "field", value, ...).
    internal static void Wire(object target, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
            Host.SetField(target, (string)pairs[i], pairs[i + 1]);
    }
}
