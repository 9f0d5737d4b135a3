/*
 * Drives the level map. On Start it sorts the scene's LevelItems by levelNumber, centres the
 * camera on the first unpassed one and shows the key count out of 100. A press plays the MapPoint
 * animation on level points under the pointer. A release close to the press point loads the level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class mapSceneController : MonoBehaviour
{
	public static GameObject sectionStartLuna;
	public static LevelItem currentSelectedLevel;
	Camera cam;
	Text TextKeys;
	Vector3 clickPosition;
	List<LevelItem> list_LevelItem = new List<LevelItem> ();

	void Awake ()
	{
		cam = GetComponent<Camera> ();
		// sectionStartLuna is static, so an object set in an earlier scene is hidden when this
		// scene starts.
		if (sectionStartLuna) {
			sectionStartLuna.SetActive (false);
		}
	}

	void Start ()
	{
		LevelItem[] levelItemArray = FindObjectsOfType<LevelItem> ();
		foreach (LevelItem levelItem in levelItemArray) {
			list_LevelItem.Add (levelItem);
		}

		list_LevelItem.Sort (delegate(LevelItem a, LevelItem b) {
			return a.levelNumber.CompareTo (b.levelNumber);
		});

		foreach (LevelItem levelItem in list_LevelItem) {
			if (!levelItem.isLevelPassed) {
				// The camera is placed at z -10, in front of the 2D map. If every level is passed,
				// the camera stays where it was.
				transform.position = new Vector3 (levelItem.transform.position.x, levelItem.transform.position.y, -10);
				levelItem.SetThisNextLevel ();
				break;
			}
		}



		TextKeys = GameObject.Find ("TextKeys").GetComponent<Text> ();
		TextKeys.text =Language.Translate(TextMessage.keysHave)+ " " + PlayerPrefs.GetInt ("keys").ToString () + " "+Language.Translate(TextMessage.of)+" 100";

		GameObject.Find ("ButtonGoToMainMenu").GetComponent<Button> ().onClick.AddListener (delegate {
			StartCoroutine(StaticParams.AutoFade("mainmenu",false));
		});

		ManagerGoogle.LogAnalytics ("Map");


	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {

			clickPosition = cam.ScreenToWorldPoint (Input.mousePosition);
			// A zero direction turns the ray into a point test that returns every 2D collider
			// under the click.
			RaycastHit2D[] hits = Physics2D.RaycastAll (clickPosition, Vector2.zero);

			if (hits != null) {
				foreach (RaycastHit2D hit in hits) {
					if (hit.collider.GetComponent<LevelItem> () && hit.collider.GetComponent<Animator> ()) {
						hit.collider.GetComponent<Animator> ().Play ("MapPoint");
					}
				}
			}
		}

		if (Input.GetMouseButtonUp (0)) {

			Vector3 clickPositionEnd = cam.ScreenToWorldPoint (Input.mousePosition);
			// A release within 0.5 world units of the press counts as a tap, so drags load
			// nothing.
			if (Vector2.Distance (clickPosition, clickPositionEnd) < 0.5f) {
				RaycastHit2D[] hits = Physics2D.RaycastAll (clickPositionEnd, Vector2.zero);
				if (hits != null) {

					foreach (RaycastHit2D hit in hits) {
						if (hit.collider.GetComponent<LevelItem> ()) {
							if (hit.collider.GetComponent<Animator> ())
								hit.collider.GetComponent<Animator> ().Play ("MapPoint");
							hit.collider.GetComponent<LevelItem> ().LoadLevel ();
						}
					}
				}
			}
		}
	}
}
