/*
 * Fades a set of hex cells and mirage objects out over time by writing one shared "_Transparency"
 * value into their materials every frame. It also asks every MirageDissolve under the mirage
 * objects to start breaking up its mesh. Restart sets everything back to fully opaque and rewinds
 * the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mirage : MonoBehaviour {

    [SerializeField]
    protected float FadeTime = 1, FadeTimeOffset = 0.5f;
    [SerializeField]
    protected List<HexCell> targetCells;
    [SerializeField]
    protected List<GameObject> mirageObjects;
    [SerializeField]
    protected ParticleSystem miragePS;

    float time;

    // Use this for initialization
    void Start () {
        time = 0;
    }

    public void Restart()
    {
        time = 0;

        // A value of 1 is fully opaque, the same value Update clamps to at the start of the fade.
        float transparency = 1;

        foreach (HexCell cell in targetCells)
        {
            // Only the first material of each cell is reset here, while Update writes to every
            // material of the cell.
            cell.GetComponent<Renderer>().material.SetFloat("_Transparency", transparency);
        }
        foreach (GameObject obj in mirageObjects)
        {
            Renderer[] allChildren = obj.GetComponentsInChildren<Renderer>();
            foreach (var child in allChildren)
            {
                foreach (Material m in child.materials)
                {
                    m.SetFloat("_Transparency", transparency);
                }
            }
        }
    }

    // Update is called once per frame
    void Update () {

        time += Time.deltaTime;

        // Stays opaque for FadeTimeOffset seconds, then falls linearly to 0 over FadeTime, with up
        // to 0.01 of random flicker. With FadeTime 1 and offset 0.5: time 0 gives 1.5, clamped to
        // 1; time 1 gives 0.5; time 1.5 gives 0.
        float transparency = Mathf.Clamp((FadeTime - time + FadeTimeOffset) / FadeTime + Random.Range(-1f, 1f)*0.01f, 0, 1);

        foreach (HexCell cell in targetCells)
        {
            foreach (Material m in cell.GetComponent<Renderer>().materials)
            {
                m.SetFloat("_Transparency", transparency);
            }
        }

        if (mirageObjects != null)
        {
            foreach (GameObject obj in mirageObjects)
            {
                Renderer[] allChildren = obj.GetComponentsInChildren<Renderer>();
                foreach (var child in allChildren)
                {
                    foreach (Material m in child.materials)
                    {
                        m.SetFloat("_Transparency", transparency);
                    }
                }

                MirageDissolve[] mirageDissolves = obj.GetComponentsInChildren<MirageDissolve>();
                // This runs every frame, but StartDissolve only starts a coroutine when its
                // dissolved flag is false, so each dissolve starts only once until Restart.
                foreach (MirageDissolve m in mirageDissolves)
                {
                    m.StartDissolve();
                }
            }
        }
    }
}
