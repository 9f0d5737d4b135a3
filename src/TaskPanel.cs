/*
 * Looks up the header text and a task's panel element by the task's name. It collects that
 * element's Level_ children and TextTask text into a new TaskPanelParams, the same scan TaskBase
 * performs but without the comment and completed-image fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TaskPanel : MonoBehaviour
{
	private GameObject goTaskPanelUI;
	private Text textHeader;

	public TaskPanel ()
	{
	}

	void InitializeElementInPanel(Task _task)
	{
		// The lookups run only while goTaskPanelUI is unset.
		if (!goTaskPanelUI) {
			textHeader = (Text)Helpers.Find("TextHeader", typeof(Text));

			TaskPanelParams _tpp = new TaskPanelParams ();

			GameObject _goElementInPanel = (GameObject)Helpers.Find(_task.taskName, typeof(GameObject));

			_tpp.elementInPanel = _goElementInPanel;

			_tpp.list_levels = new List<GameObject>();

			foreach (Transform child in _goElementInPanel.transform) 
			{
				if (child.name.Contains("Level_"))
				{
					_tpp.list_levels.Add(child.gameObject);
				}else if (child.name.Contains("TextTask"))
				{
					_tpp.textTaskDescription = child.GetComponent<Text>();
				}
			}
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

}
