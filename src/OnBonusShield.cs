/*
 * Shield pickup: when the player touches it, plays a sound, gives the player a shield or extends
 * the current one, then destroys itself.
 */
using UnityEngine;

public class OnBonusShield: MonoBehaviour {
	public GameObject	goEffectSource; 
	void OnTriggerEnter(Collider coll){
		if(coll.tag=="Player"){
			SoundEffectsController.Play_ByType(AuType.shield);
			if(!StaticParams.player.GetComponent<OnPlayerShield>()){
				StaticParams.player.AddComponent<OnPlayerShield>();
				StaticParams.player.GetComponent<OnPlayerShield>().goEffectSource=goEffectSource;
			}else{
				// Stacking adds the saved "shield" value to the time left; GetInt returns 0 if
				// that key is unset.
				StaticParams.player.GetComponent<OnPlayerShield>().time+=PlayerPrefs.GetInt("shield");
			}
			Destroy(gameObject);
		}
	}
}
