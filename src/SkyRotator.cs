using UnityEngine;

public class SkyRotator : MonoBehaviour
{
    private float angleY;
    private Quaternion startRotation;
    [SerializeField]
    private float speed = 1f;

    private void Start()
    {
        angleY = 0;
        startRotation = transform.localRotation;
    }

    private void Update()
    {
        // speed is in degrees per second around the sky's own Y axis.
        angleY += Time.deltaTime * speed;
        transform.localRotation = startRotation * Quaternion.Euler(0, angleY, 0);
    }

    public void Restart()
    {
        angleY = 0;
        transform.localRotation = startRotation;
    }
}
