/*
 * Emits trail-renderer ribbons from the parent's position, moves each along a widening spiral
 * until its lifetime ends, then removes it. Start creates particlesList, finds the Character and
 * launches the Emit coroutine, which adds RibbonParticle objects. Update scales the emission rate
 * by distance to the character, advances every particle, positions live ones through UpdatPosition
 * and destroys those 1.5 s past their lifetime. Restart and OnDestroy stop the coroutine and
 * destroy every particle. Start must run before Update, because Update reads both the list and the
 * character.
 */
using UnityEngine;
using MonsterLove.Collections;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ParticleTrailEmitter : MonoBehaviour
{
    [SerializeField]
    public TrailRenderer trailPrefab;

    private List<RibbonParticle> particlesList;

    private Coroutine emitCoroutine;

    [SerializeField]
    public float rate = 1;

    [SerializeField]
    public float lifetime = 1;

    [SerializeField]
    private float angularVelocity = 40;

    [SerializeField]
    private float normalVelocity = 0.5f;

    [SerializeField]
    private float fluctuationXYPeriod = 1;

    [SerializeField]
    private float fluctuationXYAmplitunde = 0.1f;

    [SerializeField]
    private float fluctuationZ = 0.1f;

    [SerializeField]
    private float velocityZ = 1;

    [SerializeField]
    private float radius = 0.5f;

    private Character character;

    private bool isCharacterMode;

    /// <summary>
    /// Distance-scaled copy of rate, recomputed every frame in Update; Emit compares the timer
    /// against its reciprocal.
    /// </summary>
    private float internalRate;
    private float internalTimer;

    public bool isActive = true;

    /// <summary>
    /// The flag is always stored, but the tighter preset (rate 20, radius 0.2, lifetime 0.5)
    /// applies only after Start has launched the coroutine.
    /// </summary>
    public bool CharacterMode { set { 
            isCharacterMode = value; 
            if(emitCoroutine != null)
            {
                internalTimer = 0;
                rate = 20;
                radius = .2f;
                lifetime = .5f;
                angularVelocity = 20f;
            }
        } }

    // Use this for initialization
    private void Start()
    {
        internalRate = rate;
        isActive = true;
        particlesList = new List<RibbonParticle>();
        emitCoroutine = StartCoroutine(Emit());
        isCharacterMode = false;
        character = FindObjectOfType<Character>();
        internalTimer = 0;
    }

    public void Restart()
    {
        StopCoroutine(emitCoroutine);
        foreach (var particle in particlesList)
            particle.Destroy();
        particlesList.Clear();
        isCharacterMode = false;
        // Re-running Start builds a new list, finds the Character again and launches a fresh Emit
        // coroutine.
        Start();
    }

    public void OnDestroy()
    {
        if (emitCoroutine != null)
            StopCoroutine(emitCoroutine);
        if (particlesList != null)
        {
            for (int p = particlesList.Count() - 1; p >= 0; --p)
            {
                particlesList[p].Destroy();
            }
            particlesList.Clear();
        }
    }

    private IEnumerator Emit()
    {
        while (isActive)
        {
            internalTimer += Time.deltaTime;
            // At internalRate 4, a ribbon spawns once more than 0.25 s has built up; at 0, 1/0 is
            // infinity and none spawn.
            if (internalTimer > (1/internalRate) && transform != null && transform.parent != null)
            {
                RibbonParticle temp = new RibbonParticle(lifetime, transform.parent != null ? transform.parent.position : transform.position, trailPrefab, transform.parent != null ? transform.parent.rotation : transform.rotation);
                particlesList.Add(temp);
                internalTimer = 0;
            }
            yield return 0;
        }
    }


    public void UpdatPosition(RibbonParticle particle)
    {
        var localTimer = particle.internalTimer;

        // The radius grows with the ribbon's age: with the defaults, age 1 gives 0.5 + 0.5 * 1 =
        // 1.
        var radiusT = radius + normalVelocity * localTimer;

        var zCoord = localTimer * velocityZ + Random.Range(-1f, 1f) * fluctuationZ;

        // The spiral turns angularVelocity radians per second of age, plus a sine wobble scaled by
        // height zCoord, so the wobble widens as the ribbon rises.
        var xCoord = radiusT * Mathf.Sin(-localTimer * angularVelocity) + Mathf.Sin((localTimer + Time.realtimeSinceStartup) * fluctuationXYPeriod) * fluctuationXYAmplitunde * zCoord;
        var yCoord = radiusT * Mathf.Cos(-localTimer * angularVelocity) + Mathf.Cos((localTimer + Time.realtimeSinceStartup) * fluctuationXYPeriod) * fluctuationXYAmplitunde * zCoord;

        // Alpha falls from 1 at birth to 0 at ribbonLifeTime; halfway through it is 0.5.
        particle.trail.material.color = new Color(255, 255, 255, 1 - localTimer / particle.ribbonLifeTime);

        Vector3 newPosition = new Vector3(xCoord, zCoord, yCoord) + (isCharacterMode?0:1) *new Vector3(0, 0.3f, 0);
        // In character mode the offset is rotated by the spawn rotation with its x angle forced to
        // 90 degrees, then lifted 0.3 upward.
        if (isCharacterMode) {
            var rot = particle.rotation;
            var euler = rot.eulerAngles;
            euler.x = 90;
            rot.eulerAngles = euler;
            newPosition = rot * new Vector3(xCoord, zCoord, yCoord);
            newPosition += new Vector3(0, 0.3f, 0);
        }


        particle.trail.transform.position = particle.pivot + newPosition ;
    }
    // Update is called once per frame
    private void Update()
    {
        //Multiplying the rate by around (0-1) (disntace-based) to make it non-linear     
        internalRate = rate * Mathf.Clamp((1.0f - (transform.position - character.gameObject.transform.position).sqrMagnitude / 700), 0.0f, 1.0f);

        if (particlesList != null)
        {
            
            // Every particle advances its timer, but only those still within their lifetime are
            // moved.
            for (int p = 0; p < particlesList.Count(); ++p)
            {
                particlesList[p].Update();
                if (particlesList[p].internalTimer < particlesList[p].ribbonLifeTime)
                    UpdatPosition(particlesList[p]);
                
            }
            // Going backwards keeps indices valid while RemoveAt shifts later items.
            for (int p = particlesList.Count() - 1; p >= 0 ; --p)
            {
                if(particlesList[p].internalTimer > particlesList[p].ribbonLifeTime + 1.5f)
                {
                    particlesList[p].Destroy();
                    particlesList.RemoveAt(p);
                }
            }
        }
    }
}
