/*
 * Runs the main menu, whose centrepiece is a drag-driven planet carousel. The carousel's position
 * scrubs a looping animation and springs to attachment points, which in turn pick the title and
 * the gradient luminance. The menu also handles transitions between the main menu, options,
 * credits and energy screens; settings toggles written to the game save; and the energy and
 * purchase panel. Start copies save data into the planets and buttons and picks the first-visit
 * logo intro or the resumed state. Update then runs carousel physics, Escape handling, and energy
 * and planet refresh every frame. Planet list entry i corresponds to save level key i+1 and
 * attachment point i+1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;


public class MainMenu : MonoBehaviour {
    /// <summary>
    /// Static, so it outlives scene reloads; the appear animation plays only on the first menu
    /// visit.
    /// </summary>
    static bool logoShown = false;

    /// <summary>
    /// While true, the next mouse frame only records its position, so a new press does not produce
    /// a jump.
    /// </summary>
    bool firstTouch;
    float pickerPositionX;

    bool isClosing = false;

    bool inCredits = false;
    bool inEnergy = false;
    bool inOptions = false;

    [SerializeField]
    float mouseDragScale = 2000.0f;
    [SerializeField]
    float touchDragScale = 2000.0f;
    [SerializeField]
    float androidDragScale = 2000.0f;
    [SerializeField]
    float planetsElastsity = 200.0f;
    [SerializeField]
    float planetsViscosity = 20.0f;

    [SerializeField]
    AudioSource audioSource = null;
    [SerializeField]
    SkeletonGraphic logo = null;

    [SerializeField]
    List <Planet> planets = null;

    [SerializeField]
    List <string> planetTitles = null;
    [SerializeField]
    List <string> persTitles = null;
    [SerializeField]
    Text currentPlanetTitle = null;
    [SerializeField]
    Text currentPersTitle = null;

    /// <summary>
    /// Normalized time of the PlanetsLoop animation, kept between pointsOfAttachment[0] and 0.9999.
    /// </summary>
    float planetsPosition = 0.0f;
    float planetsSpeed = 0.0f;
    [SerializeField]
    List<float> pointsOfAttachment = null;
    [SerializeField]
    Animator planetsAnimator = null;

    [SerializeField]
    Switcher musicButton = null;
    [SerializeField]
    Switcher shotsButton = null;
    [SerializeField]
    LanguageSwitcher languageButton = null;
    [SerializeField]
    Animator about = null;
    [SerializeField]
    Image facebookButton = null;
    [SerializeField]
    Sprite[] facebookStates = null;

    [SerializeField]
    GameObject fade = null;
    [SerializeField]
    Image gameCenterButtonImage = null;
    [SerializeField]
    Image googlePlayButtonImage = null;

    [SerializeField]
    Text energyPoitnsInBar = null;
    [SerializeField]
    Text energyPointsInCounter = null;
    [SerializeField]
    EnergyClock energyClock = null;
    [SerializeField]
    Text countDown = null;
    [SerializeField]
    Text price100Tries = null;
    [SerializeField]
    Text priceInfiniteTries = null;

    /// <summary>
    /// Set once a level load has been started, so further taps in LoadLevel are ignored.
    /// </summary>
    bool blockTaps = false;
    [SerializeField]
    Button videoButton = null;
    [SerializeField]
    Button tries100Button = null;
    [SerializeField]
    Button triesInfiniteButton = null;
    [SerializeField]
    EnergyBar energyBar = null;

    [SerializeField]
    Image offline100Tries;
    [SerializeField]
    Image offlineInfiniteTries;
    [SerializeField]
    Image offlineVideo;
    [SerializeField]
    Image cameraImage;
    [SerializeField]
    Button restorePurchases = null;

    void Start() {
        var save = BaseGameManager<LevelGameManager>.GetInstance().GetSave();

        // Planets start.
        this.firstTouch = true;
        this.blockTaps = false;

        this.pickerPositionX = 0.0f;
        this.planetsSpeed = 0.0f;
        this.planetsPosition = 0.0f;

        // Level key 0 has no planet and is skipped; GoToTutorial loads it directly.
        foreach (KeyValuePair<int, LevelData> levelData in save.levelsData) {
            if (levelData.Key != 0) {
                LevelData data = levelData.Value;

                this.planets[levelData.Key - 1].gameObject.SetActive(true);

                this.planets[levelData.Key - 1].isLocked = data.locked;
                this.planets[levelData.Key - 1].clock = data.clockGot;
                this.planets[levelData.Key - 1].drop = data.dropGot;
                // The fire mark shows only when firePassed is exactly 100.
                this.planets[levelData.Key - 1].fire = data.firePassed == 100;
                this.planets[levelData.Key - 1].percentPassed = data.passed;

                // The carousel starts at the largest attachment value among unlocked levels. For
                // example, with levels 1–3 unlocked at 0.1, 0.3 and 0.5, it starts at 0.5.
                if (!data.locked && this.pointsOfAttachment[levelData.Key] > this.planetsPosition) {
                    this.planetsPosition = this.pointsOfAttachment[levelData.Key];
                }
            }
        }
        this.musicButton.currentState = save.musicEnabled;
        this.musicButton.Clicked();
        this.shotsButton.currentState = save.shotsEnabled;
        this.shotsButton.Clicked();

        this.languageButton.SetLanguage(save.language);

        // Planets end.
        this.UpdateFacebookButton();

        // Credits start.
        this.about.speed = 0.0f; // Stop about page animation.
        this.about.Play("Base Layer.Credits", 0, 0f); // Reset position to the first frame.

        // Stretches the credits panel to fill its parent and resets its transform, whatever it was
        // left at in the scene.
        this.about.gameObject.GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 0.0f);
        this.about.gameObject.GetComponent<RectTransform>().anchorMax = new Vector2(1.0f, 1.0f);
        this.about.gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0.0f, 0.0f);
        this.about.gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(0.0f, 0.0f);

        this.about.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        this.about.gameObject.GetComponent<RectTransform>().localRotation = Quaternion.identity;
        this.about.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);


        // On the first visit, the menu animation plays from the start and the logo queues appear
        // then idle. Its timeScale stays 0 until StartLogo is called. On later visits, the menu
        // jumps to its final frame with speed 0, and music and promo start at once.
        if (!MainMenu.logoShown) {
            GetComponent<Animator>().Play("Base Layer.MainMenu", 0, 0f);
            GetComponent<Animator>().SetFloat("SpeedMultiplier", 1.0f);
            this.logo.AnimationState.ClearTracks();
            this.logo.AnimationState.AddAnimation(0, "appear", false, 0.0f);
            this.logo.AnimationState.AddAnimation(0, "idle", true, 0.0f);
            this.logo.timeScale = 0.0f;

            MainMenu.logoShown = true;
        }
        else {
            GetComponent<Animator>().Play("Base Layer.MainMenu", 0, 1f);
            GetComponent<Animator>().SetFloat("SpeedMultiplier", 0.0f);
            this.logo.AnimationState.ClearTracks();
            this.logo.AnimationState.AddAnimation(0, "idle", true, 0.0f);
            this.StartMusic();
            this.ShowPromo();
        }

        // Passes a change of 0 to read the current energy; the bar shows its whole part, which
        // UpdateEnergy later parses back as an int.
        var uiEnergy = BaseGameManager<LevelGameManager>.GetInstance().UpdateEnergy(0.0f);
        this.energyPoitnsInBar.text = Mathf.FloorToInt(uiEnergy).ToString();

        this.gameCenterButtonImage.gameObject.SetActive(false);
        this.googlePlayButtonImage.gameObject.SetActive(true);
        this.restorePurchases.gameObject.SetActive(false);

        StartCoroutine(UpdateVideoButtonsCoroutine());
	}

    public void StartMusic() {
        if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().musicEnabled) {
            this.audioSource.Play();
        }
    }

    public void StartLogo() {
        this.logo.timeScale = 1.0f;
    }

    private void UpdateFacebookButton() {
        // Index 1 when logged in and 0 otherwise, so facebookStates needs at least two sprites.
        var state = BaseGameManager<LevelGameManager>.GetInstance().IsFBLoggedIn() ? 1 : 0;

        this.facebookButton.sprite = this.facebookStates[state];
    }

	void Update() {
        // PLANETS
        float deltaTouch = GetDeltaTouch();

        if (IsTouched()) {
            // While dragging, speed relaxes toward deltaTouch / deltaTime. For example, with delta
            // 0.01 and dt 0.02, speed goes 0 → 0.1 → 0.18 and converges on 0.5.
            this.planetsSpeed += 10.0f * (deltaTouch - planetsSpeed * Time.deltaTime);
            this.planetsPosition += this.planetsSpeed * Time.deltaTime;
        }
        else {
            // When released, this finds the signed offset to the nearest attachment point other
            // than entry 0, starting from point 1. IndexOf returns the first equal value, so any
            // point equal to entry 0's value is skipped as well.
            float closestAttachment = 0.0f;

            closestAttachment = this.pointsOfAttachment[1] - planetsPosition;

            foreach (float temp in this.pointsOfAttachment) {
                if (Mathf.Abs(temp - this.planetsPosition) < Mathf.Abs(closestAttachment) && this.pointsOfAttachment.IndexOf(temp) != 0) {
                    closestAttachment = temp - this.planetsPosition;
                }
            }

            if (closestAttachment != 0.0f) {
                // Spring step: the pull grows with the distance to the nearest point, so the
                // carousel settles on a planet.
                this.planetsSpeed += this.planetsElastsity * closestAttachment * Time.deltaTime;
            }

            // Damping opposes motion with strength |speed|^0.75. For example, speed 1, viscosity
            // 20 and dt 0.02 remove 0.4 this frame.
            this.planetsSpeed -= this.planetsViscosity * Mathf.Pow(Mathf.Abs(this.planetsSpeed), 0.75f) * Mathf.Sign(this.planetsSpeed) * Time.deltaTime;

            this.planetsPosition += this.planetsSpeed * Time.deltaTime;
        }

        // Hitting either bound also zeroes the speed, so the carousel does not push against the
        // limit.
        if (this.planetsPosition < pointsOfAttachment[0]) {
            this.planetsPosition = pointsOfAttachment[0];
            this.planetsSpeed = 0.0f;
        }

        if (this.planetsPosition > 0.9999f) {
            this.planetsPosition = 0.9999f;
            this.planetsSpeed = 0.0f;
        }

        // Calculate current planet.
        int currentPlanet = 1;

        // Scrubs the loop animation directly to the position; the animator is not advanced by time
        // here.
        this.planetsAnimator.Play("Base Layer.PlanetsLoop", 0, planetsPosition);

        // Picks the nearest attachment index, never 0, to use as the current planet; its title
        // comes from planetTitles[currentPlanet - 1].
        foreach (float temp in this.pointsOfAttachment) {
            if (Mathf.Abs(this.planetsPosition - temp) < Mathf.Abs(this.planetsPosition - this.pointsOfAttachment[currentPlanet]) && this.pointsOfAttachment.IndexOf(temp) != 0) {
                currentPlanet = this.pointsOfAttachment.IndexOf(temp);
            }
        }


        // Set title under the picker.
        this.currentPlanetTitle.text = BaseGameManager<LevelGameManager>.GetInstance().GetString(this.planetTitles[currentPlanet - 1]);


        // Set gradient mesh luminance.
        foreach (float temp in this.pointsOfAttachment) {
            int index = this.pointsOfAttachment.IndexOf(temp);

            if (index == 0) {
                continue;
            }

            // A negative product means the position lies strictly between points index-1 and
            // index.
            if (Mathf.Sign((this.planetsPosition - temp) * (this.planetsPosition - this.pointsOfAttachment[index - 1])) == -1.0f) {

                // Luminance blends from 0.5 for a locked planet to 0 for an unlocked one across
                // the segment. Midway between points 1 and 2, with planet 0 unlocked and planet 1
                // locked, it gives 0.25. The first segment clamps both ends to planet 0.
                float start = this.planets[Mathf.Clamp(index - 2, 0, this.planets.Count() - 1)].isLocked ? 0.5f : 0.0f;
                float end = this.planets[Mathf.Clamp(index - 1, 0, this.planets.Count() - 1)].isLocked ? 0.5f : 0.0f;

                float luminance = Mathf.Lerp(start, end, (this.planetsPosition - this.pointsOfAttachment[index - 1]) / (temp - this.pointsOfAttachment[index - 1]));

                GradientMM gradientMM = GetComponentInChildren<GradientMM>();

                if (gradientMM) {
                    gradientMM.luminance = luminance;
                }
            }
        }


        // Android backbuttun.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (this.inOptions || this.inEnergy || this.inCredits) {
                this.BackButton();
            }
            else if(!Application.isEditor) {
                this.ShowCloseDialogAndroid();
            }
        }

        this.UpdateEnergy();
        this.UpdatePlanets();
    }

    /// <summary>
    /// Returns this frame's drag as a fraction of the carousel. A mouse move from x 500 to 460 with
    /// scale 2000 gives +0.02, so dragging left advances. A moving touch overrides the mouse value,
    /// and releasing the mouse resets the first-press state.
    /// </summary>
    private float GetDeltaTouch() {
        float deltaTouch = 0.0f;

        if (Input.GetMouseButton(0)) {
            if (this.firstTouch) {
                this.firstTouch = false;
                this.pickerPositionX = Input.mousePosition.x;
            }
            else {
                deltaTouch = (this.pickerPositionX - Input.mousePosition.x) / this.mouseDragScale;

                this.pickerPositionX = Input.mousePosition.x;
            }
        }

        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                deltaTouch = -Input.GetTouch(0).deltaPosition.x / this.androidDragScale;
            }
        }

        if (Input.GetMouseButtonUp(0)) {
            this.firstTouch = true;
            this.pickerPositionX = 0.0f;
        }

        return deltaTouch;
    }

    private bool IsTouched() {
        if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only reacts when the carousel has nearly stopped and no load is already pending. Premium
    /// players load at once. Others spend one energy, and a return of -1 means they instead get the
    /// bar animation followed by the energy screen.
    /// </summary>
    public void LoadLevel(int i) {
        if (Mathf.Abs(this.planetsSpeed) < 0.1f && this.blockTaps == false) {
            if (!BaseGameManager<LevelGameManager>.GetInstance().GetSave().premium) {
                if ((BaseGameManager<LevelGameManager>.GetInstance().UpdateEnergy(-1.0f)) != -1) {
                    this.blockTaps = true;

                    // The load starts only when the bar animation calls back.
                    this.energyBar.Play(() => {
                        BaseGameManager<LevelGameManager>.GetInstance().LoadLevel(i);
                    });
                }
                else {
                    this.energyBar.Play(() => {
                        this.MMToEnergy();
                    });
                }
            }
            else {
                this.blockTaps = true;

                BaseGameManager<LevelGameManager>.GetInstance().LoadLevel(i);
            }
        }
    }

    public void ShowAchievements() {
        BaseGameManager<LevelGameManager>.GetInstance().ShowAchievements();
    }

    /// <summary>
    /// Flips the saved flag, stores it, then starts or stops audio to match, touching it only if
    /// its playing state differs.
    /// </summary>
    public void ClickMusicButton() {
        var save = BaseGameManager<LevelGameManager>.GetInstance().GetSave();

        save.musicEnabled = !save.musicEnabled;

        this.musicButton.currentState = save.musicEnabled;
        this.musicButton.Clicked();

        BaseGameManager<LevelGameManager>.GetInstance().SetSave(save, false);

        if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().musicEnabled) {
            if (!this.audioSource.isPlaying) {
                this.audioSource.Play();
            }
        }
        else {
            if (this.audioSource.isPlaying) {
                this.audioSource.Stop();
            }
        }

    }

    public void ClickShotsButton() {
        var save = BaseGameManager<LevelGameManager>.GetInstance().GetSave();

        save.shotsEnabled = !save.shotsEnabled;

        BaseGameManager<LevelGameManager>.GetInstance().SetSave(save, false);

        this.shotsButton.currentState = save.shotsEnabled;
        this.shotsButton.Clicked();
    }

    public void ClickLanguage() {
        var save = BaseGameManager<LevelGameManager>.GetInstance().GetSave();

        // Language indices cycle 0 to 9 and wrap back to 0.
        if (save.language != 9) {
            save.language++;
        }
        else {
            save.language = 0;
        }

        this.languageButton.SetLanguage(save.language);

        BaseGameManager<LevelGameManager>.GetInstance().SetSave(save, false);
        BaseGameManager<LevelGameManager>.GetInstance().LoadLocalization();

        // Every LocalizedText found in the scene re-reads its string after the localization
        // reload.
        var localizedTexts = FindObjectsOfType<LocalizedText>();

        foreach (LocalizedText text in localizedTexts) {
            text.UpdateText();
        }
    }

    /// <summary>
    /// Each transition plays forward from its first frame and sets exactly one screen flag.
    /// </summary>
    public void MMToOptions() {
        GetComponent<Animator>().Play("Base Layer.MainMenuToOptionsNoAds", 0, 0f);
        GetComponent<Animator>().SetFloat("SpeedMultiplier", 1.0f);
        this.inEnergy = false;
        this.inCredits = false;
        this.inOptions = true;
    }

    public void OptionsToAbout() {
        GetComponent<Animator>().Play("Base Layer.OptionsToAboutNoAds", 0, 0f);
        GetComponent<Animator>().SetFloat("SpeedMultiplier", 1.0f);
        // Unlike Start, this lets the credits animation run from its first frame.
        this.about.speed = 1.0f; // Play about page animation.
        this.about.Play("Base Layer.Credits", 0, 0f); // Reset position to the first frame.
        this.inEnergy = false;
        this.inCredits = true;
        this.inOptions = false;
    }

    public void MMToEnergy() {
        GetComponent<Animator>().Play("Base Layer.MainMenuToEnergy", 0, 0f);
        GetComponent<Animator>().SetFloat("SpeedMultiplier", 1.0f);
        this.inEnergy = true;
        this.inCredits = false;
        this.inOptions = false;
    }

    /// <summary>
    /// Replays the transition that led to the current screen from its last frame with a negative
    /// speed, so it runs backwards. Credits returns to options; energy and options return to the
    /// main menu.
    /// </summary>
    public void BackButton() {
        if (this.inCredits) {
            GetComponent<Animator>().Play("Base Layer.OptionsToAboutNoAds", 0, 1f);
            this.about.speed = 0.0f; // Stop about page animation.
            this.about.Play("Base Layer.Credits", 0, 0f); // Reset position to the first frame.
            this.inOptions = true;
            this.inEnergy = false;
            this.inCredits = false;
        }
        else if (this.inEnergy) {
            GetComponent<Animator>().Play("Base Layer.MainMenuToEnergy", 0, 1f);
            this.inOptions = false;
            this.inEnergy = false;
            this.inCredits = false;
        }
        else if (this.inOptions) {
            GetComponent<Animator>().Play("Base Layer.MainMenuToOptionsNoAds", 0, 1f);
            this.inOptions = false;
            this.inEnergy = false;
            this.inCredits = false;
        }

        // This runs even when no screen flag is set, reversing whatever animation is current.
        GetComponent<Animator>().SetFloat("SpeedMultiplier", -1.0f);
    }

    public void GoToTutorial() {
        BaseGameManager<LevelGameManager>.GetInstance().LoadLevel(0);
    }

    public void TapFB() {
        if (!Application.isEditor) {
            Application.OpenURL("https://www.facebook.com/examplestudio/");
        }
    }

    /// <summary>
    /// Toggles the login: it logs out if logged in, otherwise waits for the login routine, and then
    /// refreshes the button sprite.
    /// </summary>
    IEnumerator PrivateLogInFb() {
        if (BaseGameManager<LevelGameManager>.GetInstance().IsFBLoggedIn()) {
            BaseGameManager<LevelGameManager>.GetInstance().LogoutFB();
        }
        else {
            yield return BaseGameManager<LevelGameManager>.GetInstance().LoginFB();
        }

        this.UpdateFacebookButton();
    }

    public void Buy100Tries() {
        BaseGameManager<LevelGameManager>.GetInstance().Buy100Tries();
    }

    public void BuyInfiniteTries() {
        BaseGameManager<LevelGameManager>.GetInstance().BuyInfiniteTries();
    }

    /// <summary>
    /// For premium saves the energy bar is hidden and the energy screen is left. Otherwise the
    /// counters, refill clock and purchase buttons are refreshed every frame.
    /// </summary>
    private void UpdateEnergy() {
        if (BaseGameManager<LevelGameManager>.GetInstance().GetSave().premium) {
            this.energyBar.gameObject.SetActive(false);
            if (this.inEnergy) {
                this.BackButton();
            }
        } else {
            float uiEnergy = BaseGameManager<LevelGameManager>.GetInstance().UpdateEnergy(0f);
            // The bar animation plays only when the whole number of energy points has risen since
            // the last frame.
            if (int.Parse(energyPoitnsInBar.text) < Mathf.FloorToInt(uiEnergy))
            {
                energyBar.Play(null);
            }
            energyPointsInCounter.text = Mathf.FloorToInt(uiEnergy).ToString();
            energyPoitnsInBar.text = Mathf.FloorToInt(uiEnergy).ToString();

            if (uiEnergy < LevelGameManager.kEnergyMaxByTime)
            {
                // Below the time-based maximum, the clock fills with the fractional part and the
                // countdown shows seconds to the next point. For example, 3.25 energy with a
                // 60-second refill gives ceil(0.75 × 60) = 45.
                energyClock.fillAmount = uiEnergy - Mathf.Floor(uiEnergy);
                countDown.gameObject.SetActive(true);
                countDown.text = Mathf.CeilToInt(((1f-uiEnergy+Mathf.Floor(uiEnergy)) * LevelGameManager.kEnergyRefillTime)).ToString() + " " + BaseGameManager<LevelGameManager>.GetInstance().GetString("GC_SECONDS");
            }
            else
            {
                energyClock.fillAmount = 1f;
                countDown.gameObject.SetActive(false);
            }

            // An empty price string disables the purchase button and shows its offline image.
            if (BaseGameManager<LevelGameManager>.GetInstance().textOf100TriesCost != String.Empty)
            {
                this.tries100Button.interactable = true;
                this.offline100Tries.gameObject.SetActive(false);
                price100Tries.text = BaseGameManager<LevelGameManager>.GetInstance().textOf100TriesCost;
            }
            else
            {
                this.tries100Button.interactable = false;
                this.offline100Tries.gameObject.SetActive(true);
                price100Tries.text = String.Empty;
            }

            if (BaseGameManager<LevelGameManager>.GetInstance().textOfInfiniteTriesCost != String.Empty)
            {
                this.triesInfiniteButton.interactable = true;
                this.offlineInfiniteTries.gameObject.SetActive(false);
                priceInfiniteTries.text = BaseGameManager<LevelGameManager>.GetInstance().textOfInfiniteTriesCost;
            }
            else
            {
                this.triesInfiniteButton.interactable = false;
                this.offlineInfiniteTries.gameObject.SetActive(true);
                priceInfiniteTries.text = String.Empty;
            }
        }
    }

    /// <summary>
    /// Every second, copies save data into the planets and enables video unlocking where the
    /// previous level is unlocked and a video is ready.
    /// </summary>
    private IEnumerator UpdatePlanetsCoroutine() {
        while (true) {
            GameSave save = BaseGameManager<LevelGameManager>.GetInstance().GetSave();
            foreach (KeyValuePair<int, LevelData> levelData in save.levelsData) {
                if (levelData.Key != 0) {
                    LevelData data = levelData.Value;
                    this.planets[levelData.Key - 1].gameObject.SetActive(true);
                    this.planets[levelData.Key - 1].isLocked = data.locked;
                    this.planets[levelData.Key - 1].clock = data.clockGot;
                    this.planets[levelData.Key - 1].drop = data.dropGot;
                    this.planets[levelData.Key - 1].fire = data.firePassed == 100;
                    this.planets[levelData.Key - 1].percentPassed = data.passed;
                    // A level can be unlocked by video only if the level before it exists and is
                    // unlocked; for key 1 that is level 0.
                    if (save.levelsData.ContainsKey(levelData.Key - 1) && !save.levelsData[levelData.Key - 1].locked)
                    {
                        this.planets[levelData.Key - 1].unlockEnabled = BaseGameManager<LevelGameManager>.GetInstance().IsVideoReady();
                    }
                    else
                    {
                        this.planets[levelData.Key - 1].unlockEnabled = false;
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void ShowUnlockVideo(int level) {
        BaseGameManager<LevelGameManager>.GetInstance().ShowVideo(level);
    }

    public void ShowRewardVideo() {
        // -1 asks for the reward video rather than the unlock of a level.
        BaseGameManager<LevelGameManager>.GetInstance().ShowVideo(-1);
    }

    private void ShowPromo() {
        if (!Application.isEditor) {
            BaseGameManager<LevelGameManager>.GetInstance().ShowPromo();
        }
    }

    /// <summary>
    /// isClosing stops a second dialog while one is open; CloseApp clears it, and the app quits
    /// only on YES.
    /// </summary>
    public void ShowCloseDialogAndroid() {
        if (!this.isClosing) {
            string message = BaseGameManager<LevelGameManager>.GetInstance().GetString("CLOSE_QUESTION");
            string yes = BaseGameManager<LevelGameManager>.GetInstance().GetString("YES");
            string no = BaseGameManager<LevelGameManager>.GetInstance().GetString("NO");

            MobileNativeDialog dialog = new MobileNativeDialog(string.Empty, message, yes, no);

            dialog.OnComplete += CloseApp;

            this.isClosing = true;
        }
    }

    public void CloseApp(MNDialogResult result) {
        this.isClosing = false;

        if (result == MNDialogResult.YES) {
            Application.Quit();
        }
    }

    public void RestorePurchases() {
        BaseGameManager<LevelGameManager>.GetInstance().RestorePurchases();
    }

    /// <summary>
    /// Every 15 seconds, toggles the video button, camera, offline image and fade by video
    /// readiness, and refreshes planets including unlockEnabled.
    /// </summary>
    private IEnumerator UpdateVideoButtonsCoroutine()
    {
        while (true)
        {
            bool videoReady = BaseGameManager<LevelGameManager>.GetInstance().IsVideoReady();
            if (videoReady)
            {
                videoButton.interactable = true;
                cameraImage.gameObject.SetActive(true);
                offlineVideo.gameObject.SetActive(false);
                fade.SetActive(true);
            } else
            {
                videoButton.interactable = false;
                cameraImage.gameObject.SetActive(false);
                offlineVideo.gameObject.SetActive(true);
                fade.SetActive(false);
            }

            GameSave save = BaseGameManager<LevelGameManager>.GetInstance().GetSave();
            foreach (KeyValuePair<int, LevelData> levelData in save.levelsData)
            {
                if (levelData.Key != 0)
                {
                    LevelData data = levelData.Value;
                    planets[levelData.Key - 1].gameObject.SetActive(true);
                    planets[levelData.Key - 1].isLocked = data.locked;
                    planets[levelData.Key - 1].clock = data.clockGot;
                    planets[levelData.Key - 1].drop = data.dropGot;
                    planets[levelData.Key - 1].fire = data.firePassed == 100;
                    planets[levelData.Key - 1].percentPassed = data.passed;
                    if (save.levelsData.ContainsKey(levelData.Key - 1) && !save.levelsData[levelData.Key - 1].locked)
                    {
                        planets[levelData.Key - 1].unlockEnabled = videoReady;
                    }
                    else
                    {
                        planets[levelData.Key - 1].unlockEnabled = false;
                    }
                }
            }
            yield return new WaitForSeconds(15f);
        }        
    }

    /// <summary>
    /// Runs every frame to copy lock and progress flags into the planets; it leaves unlockEnabled
    /// to the coroutine.
    /// </summary>
    void UpdatePlanets()
    {
        var save = BaseGameManager<LevelGameManager>.GetInstance().GetSave();
        foreach (KeyValuePair<int, LevelData> levelData in save.levelsData)
        {
            if (levelData.Key != 0)
            {
                LevelData data = levelData.Value;

                this.planets[levelData.Key - 1].gameObject.SetActive(true);

                this.planets[levelData.Key - 1].isLocked = data.locked;
                this.planets[levelData.Key - 1].clock = data.clockGot;
                this.planets[levelData.Key - 1].drop = data.dropGot;
                this.planets[levelData.Key - 1].fire = data.firePassed == 100;
                this.planets[levelData.Key - 1].percentPassed = data.passed;
            }
        }
    }
}
