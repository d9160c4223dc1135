/*
 * Moves an object along a fixed vector while unpaused. Restart returns it to its Start position,
 * and Snapshot and Revive save and restore a position.
 */
using UnityEngine;

public class MoveForwardVec : MonoBehaviour
{
    [SerializeField]
    private Vector3 direction;
    [SerializeField]
    private float speed;
    [SerializeField]
    private Gameplay gameplay;

    private Vector3 startPosition;
    private Vector3 snapshotPosition;

    void Start()
    {
        startPosition = transform.position;
    }

    public void Restart()
    {
        transform.position = startPosition;
    }

    public void Revive()
    {
        transform.position = snapshotPosition;
    }

    public void Snapshot()
    {
        snapshotPosition = transform.position;
    }

    void Update()
    {
        // Same speed scaling as MoveForward, along direction instead of transform.forward.
        if (!gameplay.IsGamePaused())
        {
            // direction is not normalized, so its length scales the speed: (0,0,2) with speed 1
            // and topMovingSpeed 7 moves 2 units a second.
            transform.position += direction * Time.deltaTime * speed*gameplay.character.topMovingSpeed/7;
        }
    }
}
