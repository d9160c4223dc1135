using UnityEngine;

/// <summary>
/// Moves the material's colour from startColor to endColor over switchTime seconds of unpaused time.
/// </summary>
public class MaterialColorSwitcher : MonoBehaviour
{
    [SerializeField]
    private Material material;
    [SerializeField]
    private Color startColor;
    [SerializeField]
    private Color endColor;
    [SerializeField]
    private float switchTime = 1f;
    [SerializeField]
    private Gameplay gameplay;

    private float time;

    void Start()
    {
        material.color = startColor;
    }

    public void Restart()
    {
        time = 0;
        material.color = startColor;
    }

    void Update()
    {
        if (!gameplay.IsGamePaused())
        {
            time += Time.deltaTime;
            material.color = Color.Lerp(startColor, endColor, time / switchTime);
        }
    }
}
