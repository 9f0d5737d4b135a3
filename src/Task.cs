using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


[System.Serializable]
public class Task : MonoBehaviour
{
	/// <summary>
	/// Name of the scene object that holds this task's panel row.
	/// </summary>
	public string taskName;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}

[System.Serializable]
public class TaskPanelParams
{
	/// <summary>
	/// Root object of the task row, found by the task name; the fields below come from its
	/// children, matched by name.
	/// </summary>
	public GameObject elementInPanel;
	public string taskName;
	/// <summary>
	/// Holds the children whose names contain "Level_", in transform order; the crystal panel
	/// indexes the first five.
	/// </summary>
	public List<GameObject> list_levels;
	public Text textTaskDescription;
	public Text textTextComment;
    public GameObject goImageTaskCompleted;
}
