using UnityEngine;

/// <summary>
/// One ribbon of a ParticleTrailEmitter: a pooled trail and its age.
/// </summary>
public class RibbonParticle
{
    public float internalTimer;
    public float ribbonLifeTime;
    public TrailRenderer trail;
    public Vector3 pivot;
    public Quaternion rotation;

    public RibbonParticle(float lifetime, Vector3 pivot, TrailRenderer trailPrefab, Quaternion rotation)
    {
        ribbonLifeTime = lifetime;
        this.pivot = pivot;
        this.rotation = rotation;
        trail = PoolManager.SpawnObject(trailPrefab.gameObject, pivot, rotation).GetComponent<TrailRenderer>();
    }

    public void Update()
    {
        internalTimer += Time.deltaTime;
    }

    public void Destroy()
    {
        // The trail is gone already when the pool went with the scene before the emitter.
        if (trail)
        {
            trail.Clear();
            PoolManager.ReleaseObject(trail.gameObject);
        }
    }
}
