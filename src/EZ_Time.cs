using UnityEngine;

public class EZ_Time : MonoBehaviour
{
	// Stays at year 1 until set, which the tasks read as no connection.
	public static System.DateTime myDateTime;

	void Awake()
	{
		myDateTime = System.DateTime.Now;
	}
}
