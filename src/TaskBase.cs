/*
 * Shared base for daily tasks. It stamps the day a task was last touched in PlayerPrefs and
 * compares that stamp with the current EZ_Time date to classify the day. It also builds a
 * TaskPanelParams by scanning the children of a panel element found by the task's name. Subclasses
 * override its virtual hooks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public abstract class TaskBase : MonoBehaviour
{
	protected TaskBase ()
	{
	}


	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}


	public virtual void Met()
	{
		Debug.Log ("BASE");	
	}

	public virtual DayChangeType WhatIsTheDay(string _TaskName)
	{
		// A missing key reads as 0, and DayOfYear runs from 1 to 366, so a task never saved yields
		// nextDay. Only the day of the year is compared, so the same date a year later counts as
		// sameDay.
		int _savedDay = PlayerPrefs.GetInt( _TaskName + "_day");

		if (EZ_Time.myDateTime.Year == 1) {
			Debug.Log("No Internet");
			return DayChangeType.noInternet;
		}

		if (_savedDay == EZ_Time.myDateTime.DayOfYear) {
			return DayChangeType.sameDay;
		} else {
			return DayChangeType.nextDay;
		}
	}

	public virtual void SaveDay(string _TaskName)
	{
		PlayerPrefs.SetInt( _TaskName + "_day", EZ_Time.myDateTime.DayOfYear);
	}

	public virtual void RebuildTodayTask()
	{
	}

	public virtual TaskPanelParams InitializeElementPanelParams(string _taskName)
	{
		TaskPanelParams _tpp = new TaskPanelParams ();

		GameObject _goElementInPanel = (GameObject)Helpers.Find (_taskName, typeof(GameObject));

		_tpp.elementInPanel = _goElementInPanel;

		_tpp.list_levels = new List<GameObject> ();

		// Only direct children are scanned. Names are matched by substring in this order, Level_
		// children keep their hierarchy order, and children matching no name are ignored.
		foreach (Transform child in _goElementInPanel.transform) {
			if (child.name.Contains ("Level_")) {
				_tpp.list_levels.Add (child.gameObject);
			} else if (child.name.Contains ("TextTask")) {
				_tpp.textTaskDescription = child.GetComponent<Text> ();
			} else if (child.name.Contains ("TextComment")) {
				_tpp.textTextComment = child.GetComponent<Text> ();
            } else if (child.name.Contains("ImageTaskCompleted"))
            {
                _tpp.goImageTaskCompleted = child.gameObject;
            }
		}

		return _tpp;
	}

    #region TASK CONDITIONS

    public virtual bool CheckIsTaskActual()
    {
        return true;
    }

	public virtual void HeaderText()
	{
	}
    #endregion
}
