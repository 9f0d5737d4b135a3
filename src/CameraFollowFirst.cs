using UnityEngine;

public class CameraFollowFirst : MonoBehaviour
{
    public GameObject target;
    public float targetUP;
    public float targetDistance;

    void Start ()
    {
    }
    void Update ()
    {

        Vector3 _from = Vector3.zero;
        Vector3 _to = target.transform.forward * 5;

        // Sits 5 units behind the target's facing, then y and z are scaled as world coordinates,
        // not offsets.
        Vector3 _targetPos = (target.transform.position - _to);
        Vector3 _target = new Vector3(_targetPos.x, _targetPos.y * targetUP, _targetPos.z * targetDistance);

        transform.position = Vector3.SmoothDamp(transform.position, _target, ref _from, .05f);
        transform.rotation = target.transform.rotation;
    }
}
