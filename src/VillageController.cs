/*
 * Slows the CameraVillage animator to a tenth of its speed, and keeps CameraVillage2 aimed at the
 * Player-tagged object after each frame's movement.
 */
using UnityEngine;

public class VillageController : MonoBehaviour
{
	private GameObject player;
	private Transform trCamera;

    void Awake() {
		player = GameObject.FindGameObjectWithTag ("Player");
		trCamera = GameObject.Find ("CameraVillage2").transform;
    }


    void Start()
    {
		transform.Find ("CameraVillage").GetComponent<Animator> ().speed = 0.1f;
    }
     
    void Update()
    {
    }

	void LateUpdate() {
		trCamera.LookAt (player.transform);
    }


}
