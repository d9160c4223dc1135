/*
 * Reports level start, death and completion to the analytics service as an event name with the
 * level number.
 */
using Services;

public static class GameAnalytics
{
	public static void LevelStarted(int level)
	{
		AnalyticsService.Send("level_started", level);
	}

	public static void PlayerDied(int level)
	{
		AnalyticsService.Send("player_died", level);
	}

	public static void LevelCompleted(int level)
	{
		AnalyticsService.Send("level_completed", level);
	}
}
