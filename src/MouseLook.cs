using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	public MouseLook.RotationAxes axes = MouseLook.RotationAxes.MouseXAndY;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	private float rotationY;

	private void Update()
	{
		if (this.axes == RotationAxes.MouseXAndY)
		{
			// Yaw is read back from the transform, but pitch is kept in rotationY. Reading the
			// euler pitch back would wrap to 0–360 and break the clamp.
			float yAxis = base.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * this.sensitivityX;
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			// Pitch is negated because a positive X euler angle tilts the view down, while moving
			// the mouse up should look up.
			base.transform.localEulerAngles = new Vector3(-this.rotationY, yAxis, 0f);
		}
		else if (this.axes == RotationAxes.MouseX)
		{
			base.transform.Rotate(0f, Input.GetAxis("Mouse X") * this.sensitivityX, 0f);
		}
		else
		{
			this.rotationY += Input.GetAxis("Mouse Y") * this.sensitivityY;
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			base.transform.localEulerAngles = new Vector3(-this.rotationY, base.transform.localEulerAngles.y, 0f);
		}
	}

	private void Start()
	{
		// Freezing rotation stops physics from turning the body against the mouse.
		if (base.GetComponent<Rigidbody>())
		{
			base.GetComponent<Rigidbody>().freezeRotation = true;
		}
	}

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
}
