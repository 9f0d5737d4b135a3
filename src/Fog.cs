/*
 * Copies the inspector fogColor into the scene's render settings once, at Start.
 */
using UnityEngine;

public class Fog : MonoBehaviour {

    public Color fogColor;

	void Start () {

        RenderSettings.fogColor = fogColor;
	
	}
	
}
