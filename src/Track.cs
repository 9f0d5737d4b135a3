/*
 * Sets up one track section from its tagged children. A Terrain child gives the section's
 * half-depth, and each Coin point gets a random candy. Bonus, Coin and Obstacle objects get an
 * OnBonusGlobal that points back to this track. Bonus and Coin objects also become drop slots for
 * DropBonus, which hides the slot it uses. ShowHiddenAgain restores hidden objects, and the
 * rotate-animation pair switches the slots' animators.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Track : MonoBehaviour
{
    [HideInInspector]
    public Transform currentTerrain;
    public float terrainSizeZ;
    StaticParams staticParams;
    public List<GameObject> list_hiddenElements = new List<GameObject> ();
    List<GameObject> list_goBonusesOnTerrain=new List<GameObject> ();
    bool animationState = false;

    void Awake ()
    {
        staticParams = FindObjectOfType<StaticParams> ();

        Transform[] childTransforms = GetComponentsInChildren<Transform> ();
        foreach (Transform _child in childTransforms) {
            if (_child.tag == "Terrain") {
                currentTerrain = _child;
                // extents is half the collider size, so terrainSizeZ is half the section's depth.
                // If there are several Terrain children, the last one wins.
                terrainSizeZ = currentTerrain.GetComponent <BoxCollider> ().bounds.extents.z;
            } else if (_child.tag == "Coin") {
                GameObject go_ = (GameObject)Instantiate (staticParams.list_Candies [Random.Range (0, staticParams.list_Candies.Count)], _child.transform.position, Quaternion.identity);
                // The candy is parented under the coin point, which is why the children are
                // fetched again below.
                go_.transform.parent = _child.transform;
            }
        }

        Transform[] childTransforms_ = GetComponentsInChildren<Transform> ();
        foreach (Transform _child in childTransforms_) {
            if (_child.tag == "Bonus" || _child.tag == "Coin") {
                list_goBonusesOnTerrain.Add (_child.gameObject);
                // Animators stay enabled only on the object named sectionStart(Clone), a clone of
                // a sectionStart prefab.
                if (_child.GetComponent<Animator> () && gameObject.name!="sectionStart(Clone)") {
                    _child.GetComponent<Animator> ().enabled = false;
                }

                _child.gameObject.AddComponent<OnBonusGlobal> ();
                _child.gameObject.GetComponent<OnBonusGlobal> ().parentTrack = this;
            } else if(_child.tag=="Obstacle")
            {
                _child.gameObject.AddComponent<OnBonusGlobal> ();
                _child.gameObject.GetComponent<OnBonusGlobal> ().parentTrack = this;
            }
        }
    }

    public void ShowHiddenAgain ()
    {
        foreach (GameObject go_ in list_hiddenElements) {
            go_.SetActive (true);
            if (go_.GetComponent<OnBonusCoin> ()) {
                // Coins also return to their stored defaultPosition when shown again.
                go_.transform.localPosition = go_.GetComponent<OnBonusCoin> ().defaultPosition;
            }
        }
        // Clearing the list lets later hides start a fresh one.
        list_hiddenElements.Clear ();
    }

    public void DropBonus ()
    {
        // Random.Range with ints excludes the upper bound, so any slot can be picked. An empty
        // slot list makes the lookup below throw.
        int _index = Random.Range (0, list_goBonusesOnTerrain.Count);
        if (Task_Crystals.instance.IsNeedDropCrystalRightNow ()) {
            Task_Crystals.instance.goCrystalOnScene = (GameObject)Instantiate (Task_Crystals.instance.sourceCrystal, list_goBonusesOnTerrain [_index].transform.position, Quaternion.identity);
        } else {
            GameObject go_ = (GameObject)Instantiate (staticParams.list_Bonuses [Random.Range (0, staticParams.list_Bonuses.Count)], list_goBonusesOnTerrain [_index].transform.position, Quaternion.identity);
            // Regular bonuses are registered with Controller, while the crystal is held by
            // Task_Crystals instead.
            Controller.instance.list_BonusesOnScene.Add (go_);
        }
        list_goBonusesOnTerrain [_index].GetComponent<OnBonusGlobal> ().AddToHidden();
    }

    public void AddToHidden (GameObject _go)
    {
        list_hiddenElements.Add (_go);
        _go.SetActive (false);
    }

    public void StartRoteteAnimations() {
		if (!animationState) {
			foreach (GameObject go_ in list_goBonusesOnTerrain) {
				if (go_.GetComponent<Animator> ()) {
					go_.GetComponent<Animator> ().enabled = true;
				}
			}
		}
		// The flag flips on every call, even when nothing is enabled, so it stays correct only
		// when the two methods are called in turns.
		animationState = !animationState;
	}

	public void StopRotateAnimations() {
		if (animationState) {
			foreach (GameObject go_ in list_goBonusesOnTerrain) {
				if (go_.GetComponent<Animator> ()) {
					go_.GetComponent<Animator> ().enabled = false;
				}
			}
		}
		animationState = !animationState;
	}

}
