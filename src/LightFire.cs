/*
 * Each time the component is enabled, every child Light fades in with a sine ease from zero up to
 * the intensity it had at Awake, over `period` seconds. Awake records those target intensities.
 * OnEnable restarts the fade coroutine. Update acts only after the coroutine sets isFiredUp, and
 * then jitters each light by up to ±2% of its target every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightFire : MonoBehaviour {
    /// <summary>
    /// Target intensity per light, captured once in Awake; both the fade and the steady-state
    /// jitter read it.
    /// </summary>
    Dictionary<Light, float> maxIntensity = null;
    Coroutine updateCoroutine = null;
    List<Light> pointLight = null;
    bool isFiredUp = false;
    [SerializeField]
    bool flicker = false;
    [SerializeField]
    float period = 1.0f;
    void Awake ()
    {
        pointLight = new List<Light>(GetComponentsInChildren<Light>());
        maxIntensity = new Dictionary<Light, float> ();

        foreach (Light light in pointLight)
        {
            if (light != null)
            {
                maxIntensity.Add(light, light.intensity);
                isFiredUp = false;
            }
        }
    }
    void OnEnable ()
    {
        if (updateCoroutine == null)
        {
            updateCoroutine = StartCoroutine (UpdateLightIntesity ());
        }
        else
        {
            StopCoroutine (updateCoroutine);
            updateCoroutine = StartCoroutine (UpdateLightIntesity ());
        }

        isFiredUp = false;
    }

    /// <summary>
    /// OnEnable clears isFiredUp, so Update leaves the lights alone until this loop has run at
    /// least `period` seconds.
    /// </summary>
    IEnumerator UpdateLightIntesity ()
    {
        float time = 0.0f;

        while (time < period)
        {
            time += Time.deltaTime;

            foreach (Light light in pointLight)
            {
                // For example, time 0 gives (sin(-π/2)+1)/2 = 0, half the period gives 0.5, and
                // the full period gives 1.
                float sinFactor = (Mathf.Sin (time / period * Mathf.PI - Mathf.PI / 2.0f) + 1.0f) * 0.5f; //[0.0; 1.0]

                // During the fade the noise is ±8% of the light's current intensity, so it grows
                // as the light brightens.
                light.intensity = (sinFactor) * maxIntensity [light] + Random.Range (-1.0f, 1.0f) * 0.08f * light.intensity;
            }

            yield return 0; //next frame
        }

        isFiredUp = true;
    }

    void Update ()
    {
        if (isFiredUp)
        {
            foreach (Light light in pointLight)
            {
                light.intensity = maxIntensity [light] + Random.Range (-1.0f, 1.0f) * 0.02f * maxIntensity [light];
            }
        }
    }
}
