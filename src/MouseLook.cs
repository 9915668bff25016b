/*
 * Turns mouse movement into camera pitch and character yaw while not paused and not in gyro mode.
 * In two-axis mode the vertical angle is accumulated, clamped and applied to this transform, and
 * the horizontal angle to the object named Character. pauseActive is a static flag that other code
 * can set, reset to false at Start.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{	

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	private float rotationX = 0F;
	private float rotationY = 0F;

	public static bool pauseActive;
	private GameObject target;

	void Awake ()
	{
		target = GameObject.Find ("Character");
	}

	void Start()
	{
		if (rigidbody)
			rigidbody.freezeRotation = true;
		pauseActive = false;
	}
	
	void Update()
	{ 
		// In gyro mode OscReceiver sets the rotation, so mouse look does nothing.
		if (OscReceiver.usingGyro)
		{
			return;
		}
		if (!pauseActive) //if the game is not paused and we are using a mouse
		{
			Screen.lockCursor = true;
			if (axes == RotationAxes.MouseXAndY)
			{				
				// rotationX is accumulated without a clamp, unlike rotationY.
				rotationX += Input.GetAxis("Mouse X") * sensitivityX;
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				// tilt the camera up and down
				transform.localEulerAngles = new Vector3(-rotationY, 0, 0);
				// turn the char around, so the camera turns with it
				target.transform.localEulerAngles = new Vector3(0,rotationX, 0);
			}
			else if (axes == RotationAxes.MouseX)
			{
	
				// This mode rotates by each frame's delta instead of setting an accumulated angle.
				transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
			}
			else
			{
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				
				transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
			}
		}
	}
}
