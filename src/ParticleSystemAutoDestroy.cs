/*
 * Plays the assigned particle system on enable and hands this object to PoolManager once it has
 * finished.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem ps;
    public void OnEnable()
    {
        ps.Play();
    }

    public void Update()
    {
        if (ps && !ps.IsAlive())
        {
            PoolManager.ReleaseObject(gameObject);
        }
    }
}
