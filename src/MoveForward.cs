/*
 * Moves the object along its forward axis while the game is unpaused. Restart returns it to its
 * Start position, and Revive returns it to the last Snapshot position.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
{

    [SerializeField]
    protected float speed;
    [SerializeField]
    private Gameplay gameplay;

    protected Vector3 startPosition;
    protected Vector3 snapshotPosition;
     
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

    // Update is called once per frame
    void Update()
    {
        if (!gameplay.IsGamePaused())
        {
            // Speed scales with the character's topMovingSpeed, so a topMovingSpeed of 7 moves at
            // exactly speed units per second.
            transform.position += transform.forward * Time.deltaTime * speed*gameplay.character.topMovingSpeed/7;
        }
    }
}
