/*
 * Restart replays the serialized particle system ps, which must be assigned.
 */
using UnityEngine;

public class StartPS : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem ps;

    public void Restart()
    {
        ps.Play();
    }
}
