/*
 * Play_ByType goes through the instance that Awake stored and plays clips[(int)type] on the
 * AudioSource cached beside it; for example, AuType.slide plays clips[2].
 */
using UnityEngine;

public enum AuType { shield, getitem, slide, hit }

public class SoundEffectsController : MonoBehaviour
{
	public static SoundEffectsController instance;
	public AudioClip[] clips;    // one per AuType, in its order
	AudioSource audioSource;

	void Awake()
	{
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public static void Play_ByType(AuType type)
	{
		instance.audioSource.PlayOneShot(instance.clips[(int)type]);
	}
}
