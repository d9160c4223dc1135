/*
 * Flies the meteor object in a straight line to the target cell over FlightTime seconds, then
 * plays the particle system for EmissionTime seconds, then grows the crater's depth over
 * ActionTime seconds. All phases are driven by one elapsed-time counter, which Restart rewinds
 * along with the meteor position and crater scale.
 */
using UnityEngine;

public class Meterorit : MonoBehaviour {

    [SerializeField]
    protected float FlightTime = 1, ActionTime = 1, EmissionTime = 1;
    [SerializeField]
    protected HexCell targetCell;
    [SerializeField]
    protected GameObject meteor;
    [SerializeField]
    protected GameObject crater;
    [SerializeField]
    protected ParticleSystem Ps;

    Vector3 meteorLocalRotation, meteorStartPosition, craterLocalScale;
    float time;

    Vector3 meteorMovementVector;

    // Use this for initialization
    void Start () {
        meteorStartPosition = meteor.transform.position;
        craterLocalScale = crater.transform.localScale;
        // The z scale of 100 is kept as the full crater depth; each phase rebuilds the crater
        // scale from this stored value.
        craterLocalScale.z = 100;

        time = 0;

        meteorMovementVector = targetCell.transform.position - meteor.transform.position ;
        meteorMovementVector.Normalize();
        // The speed is distance divided by FlightTime, so the meteor covers the whole gap during
        // the flight phase, e.g. 10 units with FlightTime 2 gives 5 units per second.
        meteorMovementVector *= (targetCell.transform.position - meteor.transform.position).magnitude / FlightTime;
    }

    public void Restart()
    {
        meteor.transform.position = meteorStartPosition;

        // Flattens the crater immediately, then restores the stored depth so later growth still
        // scales from the full value.
        craterLocalScale.z = 0;
        crater.transform.localScale = craterLocalScale;
        craterLocalScale.z = 100;

        time = 0;
    }

    // Update is called once per frame
    void Update () {
        time += Time.deltaTime;

        if (time < FlightTime)
        {
            meteor.transform.position += meteorMovementVector*Time.deltaTime;
            crater.transform.localScale = new Vector3( craterLocalScale.x, craterLocalScale.y, 0);
        }
        else if(time < FlightTime + EmissionTime)
        {
            Ps.Play();

        } else if(time > FlightTime + EmissionTime && time<FlightTime + ActionTime+ EmissionTime)
        {
            // Depth grows linearly from 20% to 100% of the stored z, e.g. halfway through
            // ActionTime gives 0.2+0.8*0.5 = 0.6, so z = 60.
            crater.transform.localScale = new Vector3(craterLocalScale.x, craterLocalScale.y, craterLocalScale.z*(0.2f+0.8f*(time - FlightTime - EmissionTime)/ActionTime));
        }
    }
}
