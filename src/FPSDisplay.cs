/*
 * Keeps a smoothed frame time and, when enabled in the inspector, draws it as milliseconds and
 * frames per second in the top-left corner.
 */
using UnityEngine;
using UnityEngine.UI;


public class FPSDisplay : MonoBehaviour {
	float deltaTime = 0.0f;
	[SerializeField]
	private bool isEnabled = false;

	void Update() {
		// Moves the average 10% toward this frame's time, e.g. 0.020 with a 0.030 frame gives
		// 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI() {
		if (isEnabled) {
			GUI.Label(new Rect(10, 10, 200, 20), string.Format("{0:0.0} ms ({1:0.} fps)", deltaTime * 1000.0f, 1.0f / deltaTime));
		}
	}
}
