/*
 * Yaws the object to face the main camera and hides its renderer while the object is behind the
 * camera.
 */
using UnityEngine;

public class BillboardLaub : MonoBehaviour {

	Transform mainCamTransform;
	Transform cachedTransform;

	void Start () {
		mainCamTransform = Camera.main.transform;
		cachedTransform = transform;
	}

	void Update () {

		Vector3 pos = mainCamTransform.InverseTransformPoint (cachedTransform.position);

		if (pos.z >= 0) {

			Vector3 pos_ = mainCamTransform.position - cachedTransform.position;
			pos_.x = pos_.z = 0.0f; //ONLY Y ORIENTATION
			// The target is the camera's x and z at the object's own height, so only the Y
			// rotation changes.
			cachedTransform.LookAt (mainCamTransform.position - pos_);

            GetComponent<Renderer>().enabled = true;

	

		} else {

			GetComponent<Renderer>().enabled = false;

		}
	}
}
