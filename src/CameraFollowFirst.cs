/*
 * Each frame, eases this object toward a point behind and above the target using SmoothDamp with a
 * 0.05 second smoothing time, and copies the target's rotation exactly.
 */
using UnityEngine;

public class CameraFollowFirst : MonoBehaviour
{
    public GameObject target;
    public float targetUP;
    public float targetDistance;
    /// <summary>
    /// Carried between frames: SmoothDamp reads and updates it on every call.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    void Start ()
    {
    }
    void Update ()
    {

        Vector3 _to = target.transform.forward * 5;

        // Sits 5 units behind the target's facing, then targetUP higher and targetDistance further back.
        Vector3 _targetPos = (target.transform.position - _to);
        Vector3 _target = _targetPos + Vector3.up * targetUP - target.transform.forward * targetDistance;

        transform.position = Vector3.SmoothDamp(transform.position, _target, ref velocity, .05f);
        transform.rotation = target.transform.rotation;
    }
}
