/*
 * Moves the object along a circle of the given radius on the XZ plane. It turns its yaw by the
 * same angle each frame, so it faces along the path.
 */
using UnityEngine;

public class MoveAround : MonoBehaviour
{
    [SerializeField]
    protected float speed, radius;
    [SerializeField]
    protected float rotationAngle;

    float angle;
    
    // Use this for initialization
    void Start () {
        angle = rotationAngle;
    }
	
	// Update is called once per frame
	void Update () {
        // Degrees per frame: ((speed*deltaTime)/2)*PI*radius.
        float angleStep = speed * Time.deltaTime/2.0f * Mathf.PI * radius;
        transform.Rotate(0, angleStep, 0);

        // Moves by the difference between two points on the circle, so the path stays on the
        // circle from wherever the object started.
        Vector3 deltaPos = new Vector3(radius * (Mathf.Sin(Mathf.Deg2Rad * (angle + angleStep)) - Mathf.Sin(Mathf.Deg2Rad * angle)),0,radius*(Mathf.Cos(Mathf.Deg2Rad * (angle + angleStep)) - Mathf.Cos(Mathf.Deg2Rad * angle)));
        angle += angleStep;

        transform.position += deltaPos;
    }
}
