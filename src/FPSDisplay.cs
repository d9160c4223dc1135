using UnityEngine;
using UnityEngine.UI;


public class FPSDisplay : MonoBehaviour {
	float deltaTime = 0.0f;
	[SerializeField]
	private bool isEnabled = false;

	void Update() {
		// Moving average: each frame moves the estimate 10% toward Time.deltaTime.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI() {
	}
}
