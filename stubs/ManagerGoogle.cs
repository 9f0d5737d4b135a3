// Stand-in for the Google analytics service: it only prints the event name.
using UnityEngine;

public class ManagerGoogle : MonoBehaviour
{
	// The service's manager lives as long as the app, across scene loads.
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public static void LogAnalytics(string eventName)
	{
		Debug.Log("Analytics: " + eventName);
	}
}
