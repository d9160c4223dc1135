using UnityEngine;
using UnityEngine.UI;

public class FinishScreen : MonoBehaviour
{
	public int		dropsCount;
	public int		dropsCountMax;

	public Text		dropsGot;
	public Text		dropsNeeded;
	public Text		dropsBest;

	public Text		clockGot;
	public Text		clockNeeded;
	public Text		clockBest;

	public Button	next;

	public Image	dropsEnabled;
	public Image	dropsDisabled;
	public Image	clockEnabled;
	public Image	clockDisabled;

	[SerializeField]
	private Gameplay	gameplay;

	// Starts the next level as the menu pays for it: premium skips the cost, else without a try left
	// the player goes to the main menu.
	public void Next()
	{
		LevelGameManager manager = LevelGameManager.GetInstance();
		if (manager.GetSave().premium || manager.UpdateEnergy(-1f) != -1)
			manager.LoadLevel(gameplay.levelID + 1);
		else
			manager.LoadMainMenu();
	}

	public void GoToMainMenu()
	{
		LevelGameManager.GetInstance().LoadMainMenu();
	}
}
