using CloudOnce;
using CloudOnce.Internal;

/// <summary>
/// Unlocks the CloudOnce achievement with the given ID (one of CloudIDs.AchievementIDs).
/// </summary>
public static class AchievementModel
{
	public static void UnlockAchievement(string id)
	{
		foreach (UnifiedAchievement achievement in Achievements.All)
		{
			if (achievement.ID == id)
			{
				achievement.Unlock();
				return;
			}
		}
	}
}
