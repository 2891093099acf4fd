/*
 * Builds achievement display text from the DicAchievement table and AchievementManager progress:
 * icon names, localized titles, progress as current/goal, and rewards as x-prefixed counts.
 */
namespace Ixvedex {
public class IxvedexAchievement
{
	public static string GetIconName(int _id)
	{
		return DicAchievement.dicData[_id].iconName;
	}

	public static string GetTitle(int _id)
	{
		// The title field holds a numeric message id stored as text, and int.Parse throws if that
		// text is not numeric.
		return DicMsg.ToMsg(int.Parse(DicAchievement.dicData[_id].title));
	}

	public static string GetCompleteTitle(int _id)
	{
		return string.Format(DicMsg.ToMsg(20268), GetTitle(_id));
	}

	public static string GetProcessText(int _id)
	{
		var item = AchievementManager.ins.GetItem(_id);
		return string.Format("{0}/{1}", item.currentValue, item.mCurrentGoal);
	}

	public static string GetRewardValueText(int _id)
	{
		var item = AchievementManager.ins.GetItem(_id);
		return string.Format("x{0}", item.CalRewardValue());
	}
}
}
