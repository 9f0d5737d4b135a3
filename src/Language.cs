/// <summary>
/// Maps each message key to fixed English text through a switch, and every declared key has a case.
/// Some texts hold task targets as written numbers, so changing a task's target leaves its text
/// unchanged.
/// </summary>
public enum TextMessage { play20Games, TaskCompleted, gamesToPlayLeft, noInternet, taskCompletedCountPlay, crystalCommentLeft, crystallWaits, crystalTask, taskCrystalFound, taskDayPlay_play5daysAndGetBonus, taskDayPlay_DaysLeft, taskDayPlay_TaskCompleted, Play10min, left, min, taskTimePlayCompletedText, keysHave, of }

public static class Language
{
	public static string Translate(TextMessage message)
	{
		switch (message) {
		case TextMessage.play20Games: return "Play 20 games";
		case TextMessage.TaskCompleted: return "Task completed!";
		case TextMessage.gamesToPlayLeft: return "Games left";
		case TextMessage.noInternet: return "No internet connection";
		case TextMessage.taskCompletedCountPlay: return "Task completed: 20 games played!";
		case TextMessage.crystalCommentLeft: return "Crystal found today, next one tomorrow";
		case TextMessage.crystallWaits: return "A crystal waits on the track";
		case TextMessage.crystalTask: return "Collect 5 crystals";
		case TextMessage.taskCrystalFound: return "You found a crystal!";
		case TextMessage.taskDayPlay_play5daysAndGetBonus: return "Play 5 days in a row and get a bonus";
		case TextMessage.taskDayPlay_DaysLeft: return "Days left:";
		case TextMessage.taskDayPlay_TaskCompleted: return "Task completed: 5 days in a row!";
		case TextMessage.Play10min: return "Play 10 minutes";
		case TextMessage.left: return "Left";
		case TextMessage.min: return "min";
		case TextMessage.taskTimePlayCompletedText: return "Task completed: 10 minutes played!";
		case TextMessage.keysHave: return "Keys:";
		case TextMessage.of: return "of";
		// Reached only by undefined values: (TextMessage)99 gives "99", since an undefined enum
		// value prints as its number.
		default: return message.ToString();
		}
	}
}
