/*
 * Central UI hub for tasks. Awake wires the task-list and confirm buttons and raises static events
 * that the task classes subscribe to. Tasks add completion pop-ups to a queue, and after a game
 * over this class shows them one at a time. panelCompletedShowingRightNow links each shown pop-up
 * to its confirm button, and a coroutine polls that flag to pace the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TaskController : MonoBehaviour
{
	public List<TaskPanelParams> list_actualTasks = new List<TaskPanelParams>(); 
	/// <summary>
	/// First-in, first-out list of pop-ups waiting to be shown; AddQueueCompletedParams fills it
	/// and OnGameoverCheckCompletedTasks drains it from index 0.
	/// </summary>
	private List<TaskCompletedParams> list_queueCompletedParams = new List<TaskCompletedParams>();

	/// <summary>
	/// Assigned in Awake; task classes reach the queue through it.
	/// </summary>
	public static TaskController instance;

	public delegate void DelShowPanel();
	public static event DelShowPanel OnButtonShowPanelPressed;
	public static event DelShowPanel OnButtonTaskCompletedPanelPressed;

	private GameObject goTaskCompletedPanel;
	private GameObject goPanelTasks;
	private Text TextHeader;

	private Text textTaskCompletedPanel;
	private Image imageTaskCompleted;
	private bool panelCompletedShowingRightNow;

	void Awake()
	{
		instance = this;

		goTaskCompletedPanel = (GameObject)Helpers.Find ("PanelTaskCompleted", typeof(GameObject));
		goPanelTasks = (GameObject)Helpers.Find ("PanelTasks", typeof(GameObject));
		TextHeader = (Text)Helpers.Find ("TextHeader", typeof(Text));

		Button buttonTaskCompletedPanel = (Button)Helpers.Find ("ButtonPanelTaskConfirm", typeof(Button));
		// Hides the completion panel, then notifies subscribers such as Task_CountPlay, which pays
		// its reward in that handler.
		buttonTaskCompletedPanel.GetComponent<Button> ().onClick.AddListener(() =>
		{
			goTaskCompletedPanel.SetActive (false);
			OnButtonTaskCompletedPanelPressed ();
		});

		Button buttonShowTasks = (Button)Helpers.Find ("ButtonShowTasks", typeof(Button));
		buttonShowTasks.GetComponent<Button> ().onClick.AddListener(() =>
		{
			// Subscribers rebuild their own task rows before the panel is activated and its header
			// refreshed.
			OnButtonShowPanelPressed();
			goPanelTasks.SetActive(true);
			RebuildPanel();
		});

		Button buttonShowTask_inGame = (Button)Helpers.Find ("ButtonShowTasks_InGame", typeof(Button));
		buttonShowTask_inGame.GetComponent<Button> ().onClick.AddListener(() =>
		{
			OnButtonShowPanelPressed();
			goPanelTasks.SetActive(true);
			RebuildPanel();
		});

		Button buttonBackFromTasks = (Button)Helpers.Find ("PanelTasksBack", typeof(Button));
		buttonBackFromTasks.GetComponent<Button> ().onClick.AddListener(() =>
		{
			goPanelTasks.SetActive (false);
		});

		InitTaskCompletedPanel ();

	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void RebuildPanel()
	{
		// Shows the current EZ_Time date in the long date format of the current culture.
		TextHeader.text = EZ_Time.myDateTime.Date.ToLongDateString();
	}

	void InitTaskCompletedPanel()
	{
		GameObject goTaskCompletedPanel =(GameObject) Helpers.Find ("PanelTaskCompleted", typeof(GameObject));

		foreach (Transform child in goTaskCompletedPanel.transform) {
			if (child.name.Contains ("TextTaskCompleted")) {
				textTaskCompletedPanel = child.GetComponent<Text> ();
			} else if (child.name.Contains ("ButtonConfirm")) {
				child.GetComponent<Button> ().onClick.AddListener(() =>
				{
					goTaskCompletedPanel.SetActive (false);
					// Clearing the flag here is what lets WaitForCallBack move on to the next
					// queued pop-up.
					panelCompletedShowingRightNow = false;
				});
			}else if (child.name.Contains ("ImageTaskCompleted"))
            {
				imageTaskCompleted = child.GetComponent<Image>();
            }
		}
	}

	public void ShowTaskCompletedPanel(TaskCompletedParams _tcp)
	{
		panelCompletedShowingRightNow = true;
		// The image is set and activated only when a sprite is given; otherwise it keeps whatever
		// state it already had.
		if (_tcp.spriteCompletedTask) {
			imageTaskCompleted.overrideSprite = _tcp.spriteCompletedTask;
			imageTaskCompleted.gameObject.SetActive (true);
		}
		textTaskCompletedPanel.text = _tcp.textTask;

		goTaskCompletedPanel.SetActive (true);
	}

	public void AddActualTask(TaskPanelParams _task)
	{
		list_actualTasks.Add (_task);
	}

	public void AddQueueCompletedParams(TaskCompletedParams _tcp)
	{
		list_queueCompletedParams.Add (_tcp);
	}

	public void OnGameoverCheckCompletedTasks()
	{
		// Shows and removes the head of the queue. If more remain, a coroutine waits for this one
		// to be confirmed and then calls back here, so three queued items appear one after
		// another, each after the previous confirm.
		if (list_queueCompletedParams.Count > 0) {
			ShowTaskCompletedPanel (list_queueCompletedParams [0]);
			list_queueCompletedParams.RemoveAt (0);

			if (list_queueCompletedParams.Count > 0)
				StartCoroutine (WaitForCallBack ());
		}

	}

	IEnumerator WaitForCallBack()
	{
		// Polls once per frame until the confirm listener clears the flag.
		while (panelCompletedShowingRightNow) {
			yield return new WaitForEndOfFrame ();
		}

		OnGameoverCheckCompletedTasks ();
	}
}

public class TaskCompletedParams
{
	public bool isAlreadyShown;
	public string completedTaskName;
	public string textTask;
	public Sprite spriteCompletedTask;
}
