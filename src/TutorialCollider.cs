using UnityEngine;

/// <summary>
/// Shows the next tutorial overlay once a run and holds the fox until Gameplay.TutrialContinue.
/// </summary>
public class TutorialCollider : MonoBehaviour
{
	[SerializeField]
	private Gameplay	gameplay;

	// The fox's speed multiplier while the overlay is shown.
	[SerializeField]
	private float		slowSpeed = 0f;

	private bool		fired;

	void OnTriggerEnter(Collider other)
	{
		Character character = other.GetComponentInParent<Character>();
		if (character == null || fired)
			return;

		fired = true;
		gameplay.ShowTutorialScreen();
		character.isInputEnabled = false;
		character.isTutorialSlowActive = true;
		character.tutorialSpeedMP = slowSpeed;
		gameplay.SetGamePaused(true);
	}

	public void Restart()
	{
		fired = false;
	}
}
