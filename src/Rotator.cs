using UnityEngine;

public class Rotator : MonoBehaviour
{
    private float angleY;
    [SerializeField]
    private float speed = 1f;

    // Use this for initialization
    private void Start()
    {
        angleY = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        // speed is in degrees per second, and angleY grows without wrapping.
        angleY += Time.deltaTime * speed;
        transform.localRotation = Quaternion.Euler(0, angleY, 0);
    }
}
