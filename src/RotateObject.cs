using UnityEngine;

public class RotateObject : MonoBehaviour
{

    public Vector3 axisSpeed;
	
    // Update is called once per frame
    void Update()
    {
        // axisSpeed is in degrees per second. For example, (0, 90, 0) gives a quarter turn each
        // second at any frame rate.
        transform.Rotate(axisSpeed * Time.deltaTime);
    }
}
