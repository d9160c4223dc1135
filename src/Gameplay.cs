/*
 * Runs one level. It keeps the level clock, the count of collected drops and the character's
 * position along up to three splines, drives the Hud, pause, game-over and finish screens, and
 * writes results into the save held by LevelGameManager. FixedUpdate advances levelTime while play
 * is not paused, pushes drops, time and percent to the Hud, and samples the character's nearest
 * point on each assigned spline; GetLevelPercent turns the main spline position into the percent
 * that is shown and recorded. Revive continues a run from where it stopped, while Restart resets
 * scene objects, the tutorial and the counters to the level start. Finish fills a queue of reward
 * screens, and each tap on the Hud's win splash calls ResumeAfterRewards to show the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class Gameplay : MonoBehaviour
{
	/// <summary>
	/// Kinds of screen that Finish queues and ProcessRewardScreens shows in order. Only
	/// HexagonScreen, DropScreen, ClockScreen, FireScreen and ResultScreen have a branch there, so
	/// dequeuing any other value shows nothing.
	/// </summary>
	public enum RewardScreen
	{
		HexagonScreen,
		HexagonComic,
		DropScreen,
		DropComic,
		ClockScreen,
		ClockComic,
		ResultScreen,
		FinalScene,
		FireScreen,
	};

	/// <summary>
	/// Key into the save's levelsData, and the argument to the analytics and LevelGameManager
	/// calls. Level 0 is the tutorial: the Hud hides drops and timer, finishing unlocks level 1,
	/// only the hexagon reward is queued, and the game-over screen hides its main-menu option.
	/// </summary>
	[SerializeField]
	public	int	                levelID;

	[SerializeField]
	private GameOverScreen			gameOverScreen;

	[SerializeField]
	private FinishScreen			finishScreen;

	[SerializeField]
	private Hud						hud;

	[SerializeField]
	private List<GameObject>		tutorialSequence;

	[SerializeField]
	private FieldBehavior			m_field;
	public 	FieldBehavior 			field { get { return m_field; } }

	[SerializeField]
	private Character				m_character;
	public 	Character 				character { get { return m_character; } }

	[SerializeField]
	private PlayerCamera			m_playerCamera;
	public	PlayerCamera			playerCamera { get { return m_playerCamera; } }

	public	Spline					pathSpline;
	public	Spline 					secondSpline;
	public  Spline					thirdSpline;

	/// <summary>
	/// Spline parameter of the character's nearest point on pathSpline, refreshed in FixedUpdate.
	/// GetLevelPercent multiplies it by 100, so it is read as running from 0 to 1 over the level.
	/// </summary>
	public float	closestPointOnSplinePath;
	/// <summary>
	/// World distance from the character to that nearest point.
	/// </summary>
	public float	distanceToPathSpline;

	/// <summary>
	/// The second and third spline values are only refreshed while that spline is assigned;
	/// otherwise they keep their last value.
	/// </summary>
	public float	closestPointOnSecondarySpline;
	public float 	distanceToSecondarySpline;

	public float 	closestPointOnThirdSpline;
	public float 	distanceToThirdSpline;

	/// <summary>
	/// Drops collected in this attempt. CollectGold adds one, Restart sets it to 0, Revive sets it
	/// back to character.LastReviveDrops, and Finish compares it with field.bonusesCount to decide
	/// the drop reward.
	/// </summary>
	public	int 	gold;

	/// <summary>
	/// Index of the tutorial panel that ShowTutorialScreen opens next. CloseTutorialScreen advances
	/// it, and once it equals the list count both calls do nothing.
	/// </summary>
	private int 	tutorialSequenceId;
	public  float 	levelTime;
	/// <summary>
	/// levelTime at the last Hud and spline refresh. Because levelTime only grows between resets,
	/// the refresh runs on every unpaused step where deltaTime is above zero. Zeroing this value in
	/// Restart and Revive keeps the check from blocking after the clock starts again.
	/// </summary>
	private float 	cameraUpdateTime;

	/// <summary>
	/// Время, которое необходимо, чтобы получить часики.
	/// </summary>
	[SerializeField]
	private float 	timeToGetClock;

	/// <summary>
	/// Время, которое необходимо, чтобы получить часики, если включен жесткий режим.
	/// </summary>
	[SerializeField]
	private float 	timeToGetClockHard;

	/// <summary>
	/// Changed only through SetGamePaused. While it is true, FixedUpdate returns at once, and
	/// Escape or a focus change does not open the pause screen a second time.
	/// </summary>
	private bool isGamePaused = false;

	[SerializeField]
	AudioSource BackgroundMusic;

	/// <summary>
	/// On the result screen the next-level button is hidden for this level.
	/// </summary>
	public const int finalLevelID = 12;

	/// <summary>
	/// Covers the same movers and drops as Revive, plus the field. FindObjectsOfType returns only
	/// active objects, so inactive ones are skipped.
	/// </summary>
	public void Snapshot()
	{
		var movers = GameObject.FindObjectsOfType<MoveForward>();
		foreach (var mover in movers)
		{
			mover.Snapshot();
		}

		var moversVec = GameObject.FindObjectsOfType<MoveForwardVec>();
		foreach (var moverVec in moversVec)
		{
			moverVec.Snapshot();
		}

		var drops = GameObject.FindObjectsOfType<DropDown>();
		foreach (var drop in drops)
		{
			drop.Snapshot();
		}

		field.Snapshot();
		
	}

	/// <summary>
	/// Set by Revive and Restart. The next unpaused FixedUpdate clears it, shows the Hud and hides
	/// the game-over and finish screens, so the screen swap waits until play is running again.
	/// </summary>
	bool removeFailScreensInNextFrame = false;

	/// <summary>
	/// Continues after a death without resetting levelTime or the tutorial. Gold returns to the
	/// count kept on the character, the camera arm goes back to 7.5, and the pause is lifted so
	/// that the next FixedUpdate swaps the screens.
	/// </summary>
	public void Revive()
	{
		var movers = GameObject.FindObjectsOfType<MoveForward>();
		foreach (var mover in movers)
		{
			mover.Revive();
		}

		var moversVec = GameObject.FindObjectsOfType<MoveForwardVec>();
		foreach (var moverVec in moversVec)
		{
			moverVec.Revive();
		}

		var drops = GameObject.FindObjectsOfType<DropDown>();
		foreach (var drop in drops)
		{
			drop.Revive();
		}

		SetGamePaused(false);

		cameraUpdateTime = 0;
		gold = character.LastReviveDrops;

		field.Revive();
		character.Revive();
		playerCamera.armLength = 7.5f;

		LevelGameManager.GetInstance().GCStart(levelID);

		removeFailScreensInNextFrame = true;
	}

	/// <summary>
	/// Puts the whole level back to its start. Every active object of the listed component types
	/// gets Restart, the tutorial panels are hidden and their index goes back to 0, and levelTime,
	/// the refresh mark and gold are set to 0. Unlike Revive, it reports a new level start to
	/// GameAnalytics.
	/// </summary>
	public void Restart()
	{
		GameAnalytics.LevelStarted(levelID);

		var movers = GameObject.FindObjectsOfType<MoveForward>();
		foreach (var mover in movers)
		{
			mover.Restart();
		}

		var moversVec = GameObject.FindObjectsOfType<MoveForwardVec>();
		foreach (var moverVec in moversVec)
		{
			moverVec.Restart();
		}

		var tutorialColliders = GameObject.FindObjectsOfType<TutorialCollider>();
		foreach (var tutorialCollider in tutorialColliders)
		{
			tutorialCollider.Restart();
		}

		var meteorits = GameObject.FindObjectsOfType<Meterorit>();
		foreach (var meterorit in meteorits)
		{
			meterorit.Restart();
		}

		var mirages = GameObject.FindObjectsOfType<Mirage>();
		foreach (var mirage in mirages)
		{
			mirage.Restart();
		}

		var mirageDissolves = GameObject.FindObjectsOfType<MirageDissolve>();
		foreach (var mirageDissolve in mirageDissolves)
		{
			mirageDissolve.Restart();
		}

		var drops = GameObject.FindObjectsOfType<DropDown>();
		foreach (var drop in drops)
		{
			drop.Restart();
		}

		var startPSs = GameObject.FindObjectsOfType<StartPS>();
		foreach (var startPS in startPSs)
		{
			startPS.Restart();
		}

		SetGamePaused(false);

		foreach (var go in tutorialSequence)
		{
			go.SetActive(false);
		}
		tutorialSequenceId = 0;

		levelTime 		= 0;
		cameraUpdateTime = 0;
		gold 			= 0;

		field.Restart();
		character.Restart();

		var colorSwitchers = GameObject.FindObjectsOfType<MaterialColorSwitcher>();
		foreach (var colorSwitcher in colorSwitchers)
		{
			colorSwitcher.Restart();
		}

		var skyRotators = GameObject.FindObjectsOfType<SkyRotator>();
		foreach (var skyRotator in skyRotators)
		{
			skyRotator.Restart();
		}

		var lightTweakers = GameObject.FindObjectsOfType<LightTweaker>();
		foreach (var lightTweaker in lightTweakers)
		{
			lightTweaker.Restart();
		}

		var materialChangers = GameObject.FindObjectsOfType<MaterialChanger>();
		foreach (var materialChanger in materialChangers)
		{
			materialChanger.Restart();
		}

		playerCamera.armLength = 7.5f;

		LevelGameManager.GetInstance().GCStart(levelID);

		removeFailScreensInNextFrame = true;
	}

	public bool firstFrame;
	/// <summary>
	/// Runs once when the level loads. It creates the reward queue that Finish fills, unpauses
	/// play, starts the music if the save allows it, and turns camera grain off.
	/// </summary>
	private void Start()
	{
		Application.targetFrameRate = 60;

		rewardScreens = new List<RewardScreen>();
		GameAnalytics.LevelStarted(levelID);
		firstFrame = true;
		SetGamePaused(false);
		SetGameMusicPaused(false);
		playerCamera.SetGrainActive(false);

		LevelGameManager.GetInstance().GCStart(levelID);

		// The reward splashes switch this canvas to world space; both this setup and
		// ResumeAfterRewards set it back to overlay.
		this.hud.transform.parent.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		this.hud.transform.parent.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		this.hud.transform.parent.GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
		// A match value of 0 scales the UI by screen width alone.
		this.hud.transform.parent.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.0f;
	}

	private void Update()
	{
		// Escape is read once a frame, and not while paused.
		if (!isGamePaused && Input.GetKeyDown(KeyCode.Escape) == true)
		{
			this.Pause();
		}
	}

	private void FixedUpdate()
	{
		// While paused, levelTime stops.
		if (isGamePaused)	
			return;

		if (removeFailScreensInNextFrame)
		{
			removeFailScreensInNextFrame = false;
			this.hud.gameObject.SetActive(true);
			gameOverScreen.gameObject.SetActive(false);
			if (finishScreen)
				finishScreen.gameObject.SetActive(false);
		}

		levelTime += 	Time.deltaTime;

		if (cameraUpdateTime < levelTime)
		{
			cameraUpdateTime = levelTime;
			if (levelID != 0)
			{
				hud.SetDrops		(gold);
				hud.SetTime			(levelTime);
			}
			// While the character is teleporting, the percent is not pushed, so the Hud keeps
			// showing the last value.
			if (!character.isInTeleport)
			{
				hud.SetLevelPercent	(GetLevelPercent());
			}

			// pathSpline is read without a null check, so every level must assign it; the second
			// and third splines are optional.
			closestPointOnSplinePath 		= pathSpline.GetClosestPoint(character.transform.position, 5);
			if (secondSpline!= null) {
				closestPointOnSecondarySpline 	= secondSpline.GetClosestPoint(character.transform.position, 5);
			}
			if (thirdSpline != null) {
				closestPointOnThirdSpline		= thirdSpline.GetClosestPoint(character.transform.position, 5);
			}
			distanceToPathSpline 			= (pathSpline.GetPositionOnSpline(closestPointOnSplinePath) - character.transform.position).magnitude;
			if (secondSpline)
			{
				distanceToSecondarySpline 		= (secondSpline.GetPositionOnSpline(closestPointOnSecondarySpline) - character.transform.position).magnitude;
			}
			if (thirdSpline)
			{
				distanceToThirdSpline			= (thirdSpline.GetPositionOnSpline(closestPointOnThirdSpline) - character.transform.position).magnitude;
			}

		}
	}

	/// <summary>
	/// First-in, first-out queue: Finish appends, and ProcessRewardScreens removes one entry from
	/// the front per call.
	/// </summary>
	List<RewardScreen> rewardScreens;

	// скрипт, который вызывается после тапа на кнопку после туториала
	public void TutrialContinue()
	{
		SetGamePaused(false);
		character.tutorialSpeedMP = 1.0f;
		character.isTutorialSlowActive = false;
		character.isInputEnabled = true;
		CloseTutorialScreen();
	}

	/// <summary>
	/// Показать награды за уровень. Обработчик скринов награды за уровень.
	/// </summary>
	private void ProcessRewardScreens()
	{
		if (rewardScreens.Count() > 0)
		{
			RewardScreen currScreen = rewardScreens.First();
			rewardScreens.RemoveAt(0);
			if (currScreen == RewardScreen.ResultScreen)
			{
				var save = LevelGameManager.GetInstance().GetSave();

				string toComplete 	= LevelGameManager.GetInstance().GetString("TO_COMPLETE");
				string best			= LevelGameManager.GetInstance().GetString("BEST");

				finishScreen.dropsCount = gold;
				finishScreen.dropsCountMax = field.bonusesCount;

				finishScreen.dropsGot.text  = gold.ToString();
				finishScreen.dropsNeeded.text = field.bonusesCount.ToString() + " " + toComplete;
				finishScreen.next.gameObject.SetActive(levelID != finalLevelID);
				
				// A stored best of 0 means there is no best yet, so the label is hidden.
				if  (save.levelsData[levelID].drops > 0)
				{
					int bestDrops = save.levelsData[levelID].drops;
					finishScreen.dropsBest.text = bestDrops.ToString() + " " + best;
					finishScreen.dropsBest.gameObject.SetActive(true);
				}
				else
				{
					finishScreen.dropsBest.gameObject.SetActive(false);
				}

				// The "#.00" format keeps two decimals: 42.5 shows as "42.50". Values under 1 get
				// no leading zero, so 0.5 shows as ".50".
				finishScreen.clockGot.text  = levelTime.ToString("#.00");
				finishScreen.clockNeeded.text = (save.isHardMode ? timeToGetClockHard : timeToGetClock).ToString("#.00") + " " + toComplete;

				if (save.levelsData[levelID].time > 0)
				{
					finishScreen.clockBest.text = save.levelsData[levelID].time.ToString("#.00") + " " + best;
				}
				else
				{
					finishScreen.clockBest.gameObject.SetActive(false);
					
				}

				finishScreen.gameObject.SetActive(true);
				hud.gameObject.SetActive(false);
			}
			else if (currScreen == RewardScreen.ClockScreen)
			{
				this.hud.transform.parent.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				LevelGameManager.GetInstance().GCClockGot(levelID);
				hud.ShowClockScreen();
				hud.gameObject.SetActive(true);
			}
			else if (currScreen == RewardScreen.DropScreen)
			{
				this.hud.transform.parent.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				LevelGameManager.GetInstance().GCDropGot(levelID);
				hud.ShowDropScreen();
				hud.gameObject.SetActive(true);
			}
			else if (currScreen == RewardScreen.HexagonScreen)
			{
				this.hud.transform.parent.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				LevelGameManager.GetInstance().GCHexagonGot(levelID);
				hud.ShowHexagonScreen();
				hud.gameObject.SetActive(true);
			}
			else if (currScreen == RewardScreen.FireScreen)
			{
				this.hud.transform.parent.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				LevelGameManager.GetInstance().GCHexagonGot(levelID);
				hud.ShowFireScreen();
				hud.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Activates the panel at the current index without advancing it. After the last panel has been
	/// closed, the index equals the count and nothing is shown.
	/// </summary>
	public void ShowTutorialScreen(bool isPausing = true)
	{
		if (tutorialSequenceId < tutorialSequence.Count())
		{
			tutorialSequence[tutorialSequenceId].SetActive(true);
		}
	}

	public void CloseTutorialScreen()
	{
		if (tutorialSequenceId < tutorialSequence.Count())
		{
			tutorialSequence[tutorialSequenceId].SetActive(false);
			tutorialSequenceId++;
		}
	}

	/// <summary>
	/// Handles a failed run. It reports the failure, enables rewind only when the character's
	/// revive state is Revive, shows the game-over screen with the reached percent, hides every
	/// tutorial panel, records a better percent in the save, and pauses last.
	/// </summary>
	public void Die()
	{
		LevelGameManager.GetInstance().GCFail();

		LevelGameManager.GetInstance().ResetEnergyUpdateTime();
		if (character.reviveCount == ReviveState.Revive)
		{
			gameOverScreen.rewindEnabled = true;
		}
		else
		{
			gameOverScreen.rewindEnabled = false;
		}
		GameAnalytics.PlayerDied(levelID);
		m_character.foxSounds.Fail();
		m_character.foxSounds.IceStop();
		gameOverScreen.percentText.text = GetLevelPercent().ToString() + "%";
		gameOverScreen.hideMainMenu = levelID == 0;
		gameOverScreen.gameObject.SetActive(true);
		this.hud.gameObject.SetActive(false);

		foreach (var go in tutorialSequence)
		{
			go.SetActive(false);
		}

		GameSave sv = LevelGameManager.GetInstance().GetSave();

		// записывваем рекорд.
		if (sv.levelsData[levelID].passed < GetLevelPercent())
		{
			gameOverScreen.record.text = LevelGameManager.GetInstance().GetString("NEW_RECORD");
			sv.levelsData[levelID].passed = GetLevelPercent();
		}
		else
		{
			gameOverScreen.record.text = string.Empty;
		}

		// записываем рекорд для хардмода
		if (sv.isHardMode)
		{
			if (sv.levelsData[levelID].firePassed < GetLevelPercent())
			{
				gameOverScreen.record.text = LevelGameManager.GetInstance().GetString("NEW_RECORD");
				sv.levelsData[levelID].firePassed = GetLevelPercent();
			}
		}

		gameOverScreen.attempt.text = LevelGameManager.GetInstance().GetString("ATTEMPT") + " #" + sv.levelsData[levelID].starts;
		LevelGameManager.GetInstance().SetSave(sv, false);

		SetGamePaused(true);
	}

	/// <summary>
	/// Changes only the flag and, on pausing, stops the camera rotation. Music is handled
	/// separately by SetGameMusicPaused.
	/// </summary>
	public void SetGamePaused(bool isPaused)
	{
		isGamePaused = isPaused;
		if (isGamePaused)
		{
			playerCamera.StopCamRotation();
		}
	}

	/// <summary>
	/// Does nothing when music is off in the save or when no AudioSource is assigned.
	/// </summary>
	public void SetGameMusicPaused(bool isPaused)
	{
		if (!LevelGameManager.GetInstance().GetSave().musicEnabled)
			return;
		
		if (BackgroundMusic)
		{
			if (isPaused)
				BackgroundMusic.Stop();
			else
				BackgroundMusic.Play();
		}
	}

	/// <summary>
	/// Called when the Hud's win splash is tapped. It puts the canvas back into overlay mode and
	/// shows the next queued screen.
	/// </summary>
	public void ResumeAfterRewards()
	{
		this.hud.transform.parent.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		ProcessRewardScreens();
	}

	public bool IsGamePaused()
	{
		return isGamePaused;
	}

	public void CollectGold()
	{
		
		m_character.foxSounds.Drop();
		gold++;
	}

	/// <summary>
	/// Completes the level: it pauses play, queues reward screens from the save and this run,
	/// updates stored bests and unlocks, saves, and then shows the first queued screen. The checks
	/// read passed and firePassed before both are set to 100, so the hexagon and fire splashes only
	/// appear the first time the level is completed in each mode.
	/// </summary>
	public void Finish()
	{
		GameSave sv = LevelGameManager.GetInstance().GetSave();
		int numberOfStarts = 0;
		if (sv.levelsData != null && sv.levelsData.Count > levelID)
		{
			numberOfStarts = sv.levelsData[levelID].starts;
		}
		GameAnalytics.LevelCompleted(levelID);
		LevelGameManager.GetInstance().GCWin(levelID, gold, levelTime);
		LevelGameManager.GetInstance().ResetEnergyUpdateTime();
		SetGamePaused(true);

		if (levelID == 0) // если проходится тьюториал
		{
			// выдаем достижение за прохождение тьюториала
			LevelGameManager.GetInstance().GCTutorialPassed();

			// после тьюториала показываем только шестиугольник
			rewardScreens.Add(RewardScreen.HexagonScreen); 
		}
		else
		{
			if (sv.isHardMode && sv.levelsData[levelID].firePassed < 100)
			{
				rewardScreens.Add(RewardScreen.FireScreen);
			}

			if (sv.levelsData[levelID].passed < 100)
			{
				rewardScreens.Add(RewardScreen.HexagonScreen);
			}

			// A full collection sets dropGot even when the reward was already held, so the drop
			// splash is queued only once.
			if (gold >= field.bonusesCount)
			{
				if (!sv.levelsData[levelID].dropGot)
				{
					rewardScreens.Add(RewardScreen.DropScreen);
				}
				sv.levelsData[levelID].dropGot = true;
			}

			// The clock reward needs a time at or under the target for the current mode; for
			// example, 29.9 against a target of 30 qualifies. Like the drop reward, it is granted
			// only once.
			if (levelTime <= (sv.isHardMode ? timeToGetClockHard : timeToGetClock) && !sv.levelsData[levelID].clockGot)
			{
				sv.levelsData[levelID].clockGot = true;
				rewardScreens.Add(RewardScreen.ClockScreen);
			}

			if (sv.levelsData[levelID].dropGot)
			{
				finishScreen.dropsEnabled.enabled = true;
				finishScreen.dropsDisabled.enabled = false;
			}
			else
			{
				finishScreen.dropsEnabled.enabled = false;
				finishScreen.dropsDisabled.enabled = true;
			}
			if (sv.levelsData[levelID].clockGot)
			{
				finishScreen.clockEnabled.enabled = true;
				finishScreen.clockDisabled.enabled = false;
			}
			else
			{
				finishScreen.clockEnabled.enabled = false;
				finishScreen.clockDisabled.enabled = true;
			}

			if (gold > sv.levelsData[levelID].drops)
			{
				sv.levelsData[levelID].drops = gold;
			}
			// A stored time of 0 means no time yet, so the first finish always writes; after that,
			// only a faster run replaces it.
			if (levelTime < sv.levelsData[levelID].time || sv.levelsData[levelID].time == 0)
			{
				sv.levelsData[levelID].time = levelTime;
			}

			// ResultScreen goes in last, after every reward splash.
			rewardScreens.Add(RewardScreen.ResultScreen);
		}

		sv.levelsData[levelID].passed = 100;

		if (sv.isHardMode)
		{
			sv.levelsData[levelID].firePassed = 100;
		}

		// Unlocks the next level when the save contains it; the tutorial always unlocks level 1.
		if (levelID != 0)
		{
			if (sv.levelsData.ContainsKey(levelID + 1))
			{
				sv.levelsData[levelID + 1].locked = false;
			}
		}
		else
		{
			sv.levelsData[1].locked = false;
		}

		LevelGameManager.GetInstance().SetSave(sv, true);

		ProcessRewardScreens();
	}

	/// <summary>
	/// Floors the main spline position times 100 and caps the result at 99, so only Finish records
	/// 100. For example, 0.456 gives 45 and 0.999 gives 99.
	/// </summary>
	public int GetLevelPercent()
	{
		int levelPercent = Mathf.FloorToInt(closestPointOnSplinePath * 100.0f);
		if (levelPercent > 99)
			levelPercent = 99;
		return levelPercent;
	}

	/// <summary>
	/// Unity passes true here when the application gains focus, so the pause screen opens on
	/// returning to the game if play was running.
	/// </summary>
	void OnApplicationFocus(bool pauseStatus)
	{
		if (pauseStatus)
		{
			if (!isGamePaused)
				this.Pause();
		}
	}

	[SerializeField]
	Pause pauseScreen;

	/// <summary>
	/// Shows the pause screen with the current percent and attempt number. Unlike Die, it only
	/// shows the new-record text and does not write the percent to the save. The character's input
	/// is cleared after pausing.
	/// </summary>
	public void Pause()
	{
		m_character.foxSounds.IceStop();
		this.hud.gameObject.SetActive(false);
		this.pauseScreen.gameObject.SetActive(true);
		pauseScreen.percentText.text = GetLevelPercent().ToString() + "%";

		GameSave sv = LevelGameManager.GetInstance().GetSave();

		// записывваем рекорд.
		if (sv.levelsData[levelID].passed < GetLevelPercent())
		{
			pauseScreen.record.text = LevelGameManager.GetInstance().GetString("NEW_RECORD");
		}
		else
		{
			pauseScreen.record.text = string.Empty;
		}


		pauseScreen.attempt.text = LevelGameManager.GetInstance().GetString("ATTEMPT") + " #" + sv.levelsData[levelID].starts;
		SetGamePaused(true);
		m_character.ClearInput();
	}

	/// <summary>
	/// Reactivating the Hud runs its OnEnable, which sets its shown counters to 0 until the next
	/// unpaused FixedUpdate pushes the real values back.
	/// </summary>
	public void Resume()
	{
		this.hud.gameObject.SetActive(true);
		this.pauseScreen.gameObject.SetActive(false);
		SetGamePaused(false);
	}
}
