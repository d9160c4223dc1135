/*
 * Shows the hard-mode toggle as locked, on or off, based on the saved game, and flips hard mode on
 * click. Hard mode is unlocked once level index 5 has a passed value of 100. Each click writes the
 * new flag back through LevelGameManager, then plays a localized message matching the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSwitcher : MonoBehaviour {

    [SerializeField]
    private GameObject hardOn;
    [SerializeField]
    private GameObject hardOff;
    [SerializeField]
    private GameObject locked;

    [SerializeField]
    private Animator message;

    void Start () {
        UpdateSign();
    }
	
	private void UpdateSign () {
        GameSave save = LevelGameManager.GetInstance().GetSave();

        // Any passed value below 100 shows only the lock sign.
        if(save.levelsData[5].passed < 100)
        {
            locked.SetActive(true);
            hardOff.SetActive(false);
            hardOn.SetActive(false);
        }
        else if (save.isHardMode)
        {
            locked.SetActive(false);
            hardOff.SetActive(false);
            hardOn.SetActive(true);
        }
        else
        {
            locked.SetActive(false);
            hardOff.SetActive(true);
            hardOn.SetActive(false);
        }
    }

    public void ModeClicked()
    {
        GameSave save = LevelGameManager.GetInstance().GetSave();

        // Toggling requires passed to equal exactly 100. The sign is refreshed right after saving
        // so it matches the new flag.
        if (save.levelsData[5].passed == 100)
        {
            save.isHardMode = !save.isHardMode;
            LevelGameManager.GetInstance().SetSave(save, false);
            UpdateSign();
        }

        // This reads the same save object after the toggle, so the message reports the new mode.
        if (save.levelsData[5].passed < 100)
        {
            message.GetComponent<Text>().text = LevelGameManager.GetInstance().GetString("UNLOCKED_LEVEL_6");
            // Plays from normalized time 0 so repeated clicks restart the animation.
            message.Play("ShowMessage", 0, 0f);
        }
        else
        {
            if (save.isHardMode)
            {
                message.GetComponent<Text>().text = LevelGameManager.GetInstance().GetString("HARD_ON");
                message.Play("ShowMessage", 0, 0f);
            }
            else
            {
                message.GetComponent<Text>().text = LevelGameManager.GetInstance().GetString("HARD_OFF");
                message.Play("ShowMessage", 0, 0f);
            }
        }
    }
}
