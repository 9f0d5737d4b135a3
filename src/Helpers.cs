using UnityEngine;

public static class Helpers
{
	// Unlike GameObject.Find, this also finds inactive objects (panels are looked up while hidden).
	public static GameObject Find(string name)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>(true)) {
			if (go.name == name)
				return go;
		}
		return null;
	}

	public static Object Find(string name, System.Type type)
	{
		GameObject go = Find(name);
		if (go == null)
			return null;
		if (type == typeof(GameObject))
			return go;
		return go.GetComponent(type);
	}
}
