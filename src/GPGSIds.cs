/*
 * Holds the string ids that achievement and leaderboard calls use, one constant per achievement
 * plus one leaderboard.
 */
using UnityEngine;

/// <summary>
/// These are const strings, so callers compile the values in rather than reading them at run time.
/// </summary>
public static class GPGSIds {

	public const string achievement_reach_5_surfs = "ACHIEVEMENT_ID_REACH_5_SURFS";
	public const string achievement_buy_100_diamonds = "ACHIEVEMENT_ID_BUY_100_DIAMONDS";
	public const string achievement_complete_50_games = "ACHIEVEMENT_ID_COMPLETE_50_GAMES";
	/// <summary>
	/// This is the only leaderboard id; every other entry names an achievement.
	/// </summary>
	public const string leaderboard_ranking = "LEADERBOARD_ID_RANKING";
	public const string achievement_reach_2_surfs = "ACHIEVEMENT_ID_REACH_2_SURFS";
	public const string achievement_complete_10_games = "ACHIEVEMENT_ID_COMPLETE_10_GAMES";
	public const string achievement_complete_3_games = "ACHIEVEMENT_ID_COMPLETE_3_GAMES";
	public const string achievement_reach_500_points = "ACHIEVEMENT_ID_REACH_500_POINTS";
	public const string achievement_reach_1000_points = "ACHIEVEMENT_ID_REACH_1000_POINTS";
}
