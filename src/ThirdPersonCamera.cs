/*
 * Moves the camera smoothly toward a point above and behind follow, or in front of it when
 * lookInFace is set. The camera itself is not rotated.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour
{
    public float distanceAway;
    public float distanceUp;
    public float smooth;
    public bool lookInFace;
    private GameObject hovercraft;
    private Vector3 targetPosition;
    private Vector3 velocityCameraFollow;
   
    public Transform follow;

    void Start ()
    {
    }

    /// <summary>
    /// Runs in LateUpdate so the target has already moved this frame.
    /// </summary>
    void LateUpdate ()
    {
        // Early out if we don't have a target
        if (!follow)
            return;

        if (lookInFace) {
            targetPosition = follow.position + Vector3.up * distanceUp + follow.forward * distanceAway;
        } else {
            targetPosition = follow.position + Vector3.up * distanceUp - follow.forward * distanceAway;
        }

        // velocityCameraFollow must persist between frames for SmoothDamp. smooth is the time
        // taken to reach the point.
        transform.position = Vector3.SmoothDamp (transform.position, targetPosition, ref velocityCameraFollow, smooth);
    }
}
