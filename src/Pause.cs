/*
 * Pause panel with its text fields and a way back to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
	public Text		percentText;
	public Text		record;
	public Text		attempt;

	public void GoToMainMenu()
	{
		LevelGameManager.GetInstance().LoadMainMenu();
	}
}
