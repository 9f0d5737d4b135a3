/*
 * Loads a shared pickup effect once and tells each obstacle the player touches to hide itself.
 */
using UnityEngine;

public class OnPlayerAlive : MonoBehaviour {
	public static GameObject effect;
	void Start () {
		if(!effect){
			effect=Resources.Load("RoadElements/3D_PickItem") as GameObject;
		}
	}
	void OnTriggerEnter(Collider coll){
		if(coll.tag=="Obstacle"){
			coll.GetComponent<OnBonusGlobal>().AddToHidden();
		}
	}
}
