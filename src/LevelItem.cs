/*
 * LoadLevel records this item as mapSceneController's current selection, then loads levelName
 * after a half-second wait.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour
{
	public int levelNumber;
	public bool isLevelPassed;
	public string levelName;

	public void SetThisNextLevel()
	{
		mapSceneController.currentSelectedLevel = this;
	}

	public void LoadLevel()
	{
		SetThisNextLevel();
		StartCoroutine(StaticParams.AutoFade(levelName, false));
	}
}
