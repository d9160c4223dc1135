/*
 * Tilts a light about its X axis and raises its shadow strength in proportion to how far the
 * character has moved. Both reach full effect after lerpTime units of travel. Start and Restart
 * capture the baseline, and OnDestroy puts it back.
 */
using UnityEngine;

public class LightTweaker : MonoBehaviour {
    [SerializeField]
    Light light;
    [SerializeField]
    Character character;	
	// multiplies angle and shadowPow while character drives on
	[SerializeField]
    float lerpTime = 10f;
	// angle of light to floor when 100% lerped in degrees
	[SerializeField]
    float angleDiff = -30f;
    [SerializeField]
    float shadowIntensity = 0.7f;
    /// <summary>
    /// Accumulated distance the character has moved, not seconds.
    /// </summary>
    float time;
	Quaternion initialRot;
	float initialShadowIntensity;
	Vector3 prevPos;

    void Start() {
        time = 0;
        initialRot = light.transform.rotation;
		initialShadowIntensity = light.shadowStrength;
		prevPos = character.transform.position;
    }
    public void Restart() {
		time = 0;
		light.transform.rotation = initialRot;
		light.shadowStrength = initialShadowIntensity;
		prevPos = character.transform.position;
    }
    void Update() {
		Vector3 diff = character.transform.position - prevPos;
		prevPos = character.transform.position;
        // Adds the distance moved this frame, so a character standing still leaves the lerp
        // unchanged.
        time += diff.magnitude;
		float lerpPoint = Mathf.Clamp01(time / lerpTime);
		// With lerpTime 10, after 5 units of travel lerpPoint is 0.5. The X angle then shifts by
		// -15° and shadowStrength by +0.35 with the defaults, and both stop growing once lerpPoint
		// is clamped at 1.
		light.transform.rotation = Quaternion.Euler(initialRot.eulerAngles + new Vector3(angleDiff * lerpPoint, 0, 0));
		light.shadowStrength = initialShadowIntensity + shadowIntensity * lerpPoint;
    }
	void OnDestroy() {
		light.transform.rotation = initialRot;
		light.shadowStrength = initialShadowIntensity;
	}
}
