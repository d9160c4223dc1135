/*
 * Game over panel. OnEnable shows or hides the rewind and main menu buttons from the flags. Rewind
 * marks the character's revive as used and then has Gameplay revive.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
	public bool		rewindEnabled;
	public bool		hideMainMenu;

	public Text		percentText;
	public Text		record;
	public Text		attempt;

	[SerializeField]
	private Gameplay	gameplay;

	[SerializeField]
	private GameObject	rewindButton;

	[SerializeField]
	private GameObject	mainMenuButton;

	// Gameplay.Die sets the flags before it activates the screen.
	void OnEnable()
	{
		rewindButton.SetActive(rewindEnabled);
		mainMenuButton.SetActive(!hideMainMenu);
	}

	public void Rewind()
	{
		gameplay.character.reviveCount = ReviveState.ReviveUsed;
		gameplay.Revive();
	}

	public void GoToMainMenu()
	{
		LevelGameManager.GetInstance().LoadMainMenu();
	}
}
