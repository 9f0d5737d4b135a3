/*
 * AddToHidden passes its own object to parentTrack, which must be set first.
 */
using UnityEngine;

public class OnBonusGlobal : MonoBehaviour
{
	public Track parentTrack;

	public void AddToHidden()
	{
		parentTrack.AddToHidden(gameObject);
	}
}
