using UnityEngine;

public class OnBonusCoin : MonoBehaviour
{
	public Vector3 defaultPosition;

	// Start, not Awake: Track parents the candy under its spot only after Instantiate returns.
	void Start()
	{
		defaultPosition = transform.localPosition;
	}
}
