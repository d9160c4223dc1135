using UnityEngine;
using UnityEngine.UI;
public class PlayerCamera : MonoBehaviour
{
    [SerializeField]
    private Gameplay gameplay;
    
    
	private float armYaw;
	private float armYawSpeed;


    [SerializeField]
    private float FOVLandscape = 60f;
    [SerializeField]
    private float FOVPortrait = 75f;

    // Start is called before the first frame update
    void Start()
    {
        // Any display wider or taller than 1920 is switched to 1920x1080 fullscreen at 60 Hz.
        if (Screen.currentResolution.width > 1920 || Screen.currentResolution.height > 1920)
		{
			Screen.SetResolution (1920, 1080, true, 60);
		}
    }

    [SerializeField]
	public float armLength = 7.5f;

	[SerializeField]
	private float armPitch = 40.0f;
    [SerializeField]
    private float cameraPitch = 40.0f;

	// Controls how much the camera is delayed from the player.
	// 1 = no delay
	// many > 1 something like 15 will work. 50 will look very stiff.
	[SerializeField]
	private float armElasticity = 15.0f;

	// Limits how fast the camera can move.
	[SerializeField]
	private float armYawMaxSpeed = 90.0f;

	[SerializeField]
	private float movementViscocity = 10.0f;

    private float nonLinearFactor = 1.0f;

	// Update is called once per frame
	void Update ()
	{
        var cam = gameObject.GetComponent<Camera>();        
		Character thePlayer = gameplay.character;

        // The orientation comes from the nearest spline; the third spline wins only when it is
        // nearer than both others.
        var rotation = gameplay.pathSpline.GetOrientationOnSpline(gameplay.closestPointOnSplinePath);

        if (gameplay.secondSpline && (gameplay.distanceToSecondarySpline < gameplay.distanceToPathSpline))
            rotation = gameplay.secondSpline.GetOrientationOnSpline(gameplay.closestPointOnSecondarySpline);

        if (gameplay.thirdSpline && (gameplay.distanceToThirdSpline < gameplay.distanceToPathSpline) && (gameplay.distanceToThirdSpline <  gameplay.distanceToSecondarySpline))
            rotation = gameplay.thirdSpline.GetOrientationOnSpline(gameplay.closestPointOnThirdSpline);
       
        float angleYTargetSpline = 180.0f + rotation.eulerAngles.y;
        // The 180 offset matches the arm's yaw convention.
        float charDirectionTargetSpline = 180.0f + Mathf.Rad2Deg * Mathf.Atan2(thePlayer.movingDirectionVector.x, thePlayer.movingDirectionVector.z);
        float angleYTarget = angleYTargetSpline;



        // New direction is the delta bewteen current angle and momentum angle
        float delta = DegreeMinus(charDirectionTargetSpline, armYaw);

        // (delta/60)^2 clamped to 1..8: a delta of 120 degrees gives 4, and anything under 60
        // gives 1. The arm therefore pulls harder the further the heading strays.
        nonLinearFactor = Mathf.Clamp(Mathf.Abs(Mathf.Pow(delta / 60.0f, 2)), 1.0f, 8.0f);


        // The spring is damped first and then pulled toward the spline yaw, both scaled by frame
        // time.
        armYawSpeed -= armYawSpeed * movementViscocity * Time.deltaTime;
        armYawSpeed += DegreeMinus(angleYTarget, armYaw) * armElasticity * Time.deltaTime * nonLinearFactor;

        // Clamp max speed of arm yaw
        if (Mathf.Abs(armYawSpeed) > armYawMaxSpeed)
            armYawSpeed = armYawMaxSpeed * Mathf.Sign(armYawSpeed);
        
        
        armYaw += armYawSpeed * Time.deltaTime;

        // Format the arm yaw from 0 to 360
        armYaw = FormatDegree(armYaw);

		Vector3 newCamPos = thePlayer.transform.position;
		// Spherical offset from pitch and yaw: with length 7.5 and pitch 40, the camera sits about
		// 4.8 above the player and 5.7 out horizontally.
		newCamPos.x += armLength * Mathf.Cos(Mathf.Deg2Rad * armPitch) * Mathf.Sin(Mathf.Deg2Rad * armYaw);
		newCamPos.y += armLength * Mathf.Sin(Mathf.Deg2Rad * armPitch); 
		newCamPos.z += armLength * Mathf.Cos(Mathf.Deg2Rad * armPitch) * Mathf.Cos(Mathf.Deg2Rad * armYaw);

        // Camera yaw to look at our character
        // Not subject to spring physics - ok for the camera to jump
        // back to face the character while flying upwards for example.
        if (!gameplay.IsGamePaused())
        {
            transform.position = newCamPos;
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(cameraPitch, 180.0f + armYaw, 0));            
             cam.fieldOfView = Screen.orientation == ScreenOrientation.Portrait ? FOVPortrait : FOVLandscape;
        }
    }

    public void SetGrainActive(bool isActive)
    {
        var grain = GetComponent<UnityStandardAssets.ImageEffects.NoiseAndScratches>();
        if(grain)
        {
            grain.enabled = isActive;
        }
    }

    /// <summary>
    /// Speed is also zeroed so the spring does not carry old momentum past the new yaw.
    /// </summary>
    public void ResetArmYaw(float yaw)
    {
        armYaw = yaw;
        armYawSpeed = 0.0f;

    }

    public void StopCamRotation()
    {
        armYawSpeed = 0.0f;

    }

	private float DegreeMinus(float a, float b)
	{
		// Returns a - b wrapped into -180..180; for example, 350 minus 10 gives -20.
		if (a - b > 180)
			return a - b - 360;
		else if (b - a > 180)
			return 360 + a - b;

        return a - b;
    }

    private float FormatDegree(float a)
    {
        // Wraps into 0..360 inclusive, so 360 itself is left unchanged.
        if (a < 0)
        {
            a += 360;
            return FormatDegree(a);
        }
        else if (a > 360)
        {
            a -= 360;
            return FormatDegree(a);
        }
        else
            return a;
    }
}
