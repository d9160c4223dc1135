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

	public void Next()
	{
		LevelGameManager.GetInstance().LoadLevel(gameplay.levelID + 1);
	}

	public void GoToMainMenu()
	{
		LevelGameManager.GetInstance().LoadMainMenu();
	}
}
