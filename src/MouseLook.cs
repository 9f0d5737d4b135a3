/*
 * Rotates the object from mouse input, chosen by axes: yaw from Mouse X, pitch from Mouse Y
 * clamped between minimumY and maximumY, or both.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	private float rotationY;

	private void Update()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			float yAxis = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			// Pitch is accumulated in rotationY instead of being read back, because
			// localEulerAngles returns 0 to 360 and that range would break the clamp.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			// The pitch is negated so a positive Mouse Y tilts the view up.
			transform.localEulerAngles = new Vector3(-rotationY, yAxis, 0f);
		}
		else if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0f, Input.GetAxis("Mouse X") * sensitivityX, 0f);
		}
		else
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0f);
		}
	}

	private void Start()
	{
		// Freezing Rigidbody rotation keeps physics from also turning the object.
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
}
