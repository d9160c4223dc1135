/*
 * Shows the running level's drops, timer and percent, and a win splash for each reward. Gameplay
 * pushes values through SetDrops, SetTime and SetLevelPercent, and Update formats them into the
 * texts every frame. Each Show*Screen method opens the splash with a one-shot Spine animation
 * followed by a looping idle one. Tapping the splash hides it and asks Gameplay for the next
 * queued screen, except in the tutorial, where it loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class Hud : MonoBehaviour
{
    [SerializeField]
	Gameplay		gameplay;

    [SerializeField]
    Text            dropText;
    private int     drops;

    [SerializeField]
    Text            timerText;
    private float   seconds;

    [SerializeField]
    Text            levelPercentText;
    private float   percent;

	[SerializeField]
	SkeletonGraphic winSplash;

	[SerializeField]
	Image			backgroundSplash;

	[SerializeField]
	Button			winButton;

	[SerializeField]
	Image			stop;

	[SerializeField]
	Image 			fire;

	/// <summary>
	/// Runs each time Gameplay reactivates the Hud, so the counters start again at 0 until the next
	/// push and the splash is hidden. The rect is stretched to fill its parent with zero offsets
	/// and reset to identity rotation and unit scale. The tutorial keeps only the percent visible,
	/// and the fire icon follows hard mode.
	/// </summary>
	void OnEnable()
	{

		drops 	= 0;
		seconds = 0;
		percent = 0;

		if (gameplay.levelID == 0)
		{
			levelPercentText.gameObject.SetActive(true);

			dropText.gameObject.SetActive(false);
			timerText.gameObject.SetActive(false);
		}
		else
		{
			levelPercentText.gameObject.SetActive(true);

			dropText.gameObject.SetActive(true);
            timerText.gameObject.SetActive(true);
		}

		winSplash.gameObject.SetActive(false);
		backgroundSplash.gameObject.SetActive(false);
		winButton.gameObject.SetActive(false);

		GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 0.0f);
		GetComponent<RectTransform>().anchorMax = new Vector2(1.0f, 1.0f);
		GetComponent<RectTransform>().offsetMin = new Vector2(0.0f, 0.0f);
		GetComponent<RectTransform>().offsetMax = new Vector2(0.0f, 0.0f);
		GetComponent<RectTransform>().localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		GetComponent<RectTransform>().localRotation = Quaternion.identity;
		GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        
		if (LevelGameManager.GetInstance().GetSave().isHardMode)
		{
			fire.gameObject.SetActive(true);
		}
		else
		{
			fire.gameObject.SetActive(false);
		}
	}

    void Update()
    {
        levelPercentText.text = percent.ToString() + "%";

		if (gameplay.levelID != 0)
		{
			// For example, 75.25 shows as "01:15:25".
			var min = Mathf.Floor(seconds / 60).ToString("00");
			var sec = Mathf.Floor(seconds % 60).ToString("00");
			var  ms = Mathf.Floor((seconds * 100.0f) % 100.0f).ToString("00");
		
			timerText.text = min + ":" + sec + ":" + ms;

			dropText.text = drops.ToString();
		}

		stop.gameObject.SetActive(wrongWay);
    }

    public void SetTime(float time)
    {
        seconds = time;
    }

    public void SetDrops(int dropsNumber)
    {
        // The drop animation restarts from its first frame only when the count goes up, so setting
        // a lower or equal number plays nothing.
        if (dropsNumber > drops)
        {
            dropText.GetComponent<Animator>().Play("Base Layer.DropSign", 0, 0.0f);
        }

        drops = dropsNumber;
    }

    public void SetLevelPercent(float levelPercent)
    {
        percent = levelPercent;
    }

	public void ShowDropScreen()
	{
		winSplash.gameObject.SetActive(true);
		backgroundSplash.gameObject.SetActive(true);
		winButton.gameObject.SetActive(true);
		// AddAnimation queues on track 0, so the looping idle starts after the one-shot appear.
		// WinSplashTapped clears the track so that the next splash starts fresh.
		winSplash.AnimationState.AddAnimation(0, "appear_tear",  false, 0);
		winSplash.AnimationState.AddAnimation(0, "idle_tear",  true, 0);

		gameplay.character.foxSounds.Success();
	}

	public void ShowClockScreen()
	{
		winSplash.gameObject.SetActive(true);
		backgroundSplash.gameObject.SetActive(true);
		winButton.gameObject.SetActive(true);
		winSplash.AnimationState.AddAnimation(0, "appear_time",  false, 0);
		winSplash.AnimationState.AddAnimation(0, "idle_time",  true, 0);

		gameplay.character.foxSounds.Success();
	}

	public void ShowHexagonScreen()
	{
		winSplash.gameObject.SetActive(true);
		backgroundSplash.gameObject.SetActive(true);
		winButton.gameObject.SetActive(true);
		winSplash.AnimationState.AddAnimation(0, "appear_planet",  false, 0);
		winSplash.AnimationState.AddAnimation(0, "idle_planet",  true, 0);

		gameplay.character.foxSounds.Success();
	}

	public void ShowFireScreen()
	{
		winSplash.gameObject.SetActive(true);
		backgroundSplash.gameObject.SetActive(true);
		winButton.gameObject.SetActive(true);
		winSplash.AnimationState.AddAnimation(0, "appear_fire",  false, 0);
		winSplash.AnimationState.AddAnimation(0, "idle_fire",  true, 0);

		gameplay.character.foxSounds.Success();
	}

	public void WinSplashTapped()
	{
		if (gameplay.levelID != 0)
		{
			winSplash.AnimationState.ClearTrack(0);
			winSplash.gameObject.SetActive(false);
			backgroundSplash.gameObject.SetActive(false);
			winButton.gameObject.SetActive(false);

			gameplay.ResumeAfterRewards();
		}
		else
		{
			LevelGameManager.GetInstance().LoadMainMenu();
		}
	}

	public void CheatCycleSpeed()
	{
	}

	public void Pause()
	{
		this.gameplay.Pause();
	}

	/// <summary>
	/// Read in every Update to show or hide the stop sign; it changes only through SetWrongWay.
	/// </summary>
	bool wrongWay = false;
	public void SetWrongWay(bool wrong)
	{
		wrongWay = wrong;
	}
}
