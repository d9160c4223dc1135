/*
 * Sinks a platform after a delay. Restart puts it back at its Start placement, and Revive returns
 * it to the last Snapshot; before any Snapshot that is the origin with time zero.
 */
using UnityEngine;

/// <summary>
/// A platform that sinks once delay seconds of unpaused time have passed.
/// </summary>
public class DropDown : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private float delay;
    [SerializeField]
    private Gameplay gameplay;

    private float time;
    private Vector3 startPosition;
    private Vector3 snapshotPosition;
    private float snapshotTime;

    void Start()
    {
        // Captured once at Start, so Restart still finds the scene placement after the platform
        // has sunk.
        startPosition = transform.position;
    }

    public void Restart()
    {
        transform.position = startPosition;
        time = 0;
    }

    public void Revive()
    {
        transform.position = snapshotPosition;
        time = snapshotTime;
    }

    public void Snapshot()
    {
        snapshotPosition = transform.position;
        snapshotTime = time;
    }

    void Update()
    {
        if (!gameplay.IsGamePaused())
        {
            time += Time.deltaTime;
            // Sinks with the speed scaling of MoveForward.
            if (time > delay)
            {
                // With speed 2, topMovingSpeed 7 and a 0.02 second frame, the platform drops
                // 0.02*2*7/7 = 0.04 units.
                transform.position += new Vector3(0, -Time.deltaTime * speed*gameplay.character.topMovingSpeed/7, 0);
            }
        }
    }
}
