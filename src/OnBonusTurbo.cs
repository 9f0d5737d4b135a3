/*
 * Turbo pickup: when the player touches it, plays a sound, gives the player a turbo or extends the
 * current one, then removes itself.
 */
using UnityEngine;

public class OnBonusTurbo: MonoBehaviour {
	public GameObject goSourceEffectTurboFront;
	void OnTriggerEnter(Collider coll){
		
		if(coll.tag=="Player"){
			SoundEffectsController.Play_ByType(AuType.getitem);
			if(!StaticParams.player.GetComponent<OnPlayerTurbo>()){
				StaticParams.player.AddComponent<OnPlayerTurbo>();
				StaticParams.player.GetComponent<OnPlayerTurbo>().goSourceEffectTurboFront=goSourceEffectTurboFront;
			}else{
				// A second pickup adds the saved "turbo" value to the time left; GetInt returns 0
				// if that key is unset.
				StaticParams.player.GetComponent<OnPlayerTurbo>().time+=PlayerPrefs.GetInt("turbo");
			}
			Destroy(gameObject);
		}
	}
}
