/*
 * Holds string constants only, with no methods or state; each name is a prefix (achievement_,
 * leaderboard_ or event_) followed by a snake_case label.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

/// <summary>
/// Every member is const, so its value is copied into each call site at compile time, and a changed
/// value takes effect only in code recompiled against it.
/// </summary>
public static class GPGSIds
{
	public const string achievement_lieutenant = "YOUR_ACHIEVEMENT_LIEUTENANT_ID";
	/// <summary>
	/// The only constant with the leaderboard_ prefix; apart from the two event_ entries, all
	/// others carry the achievement_ prefix.
	/// </summary>
	public const string leaderboard_global_score_board = "YOUR_LEADERBOARD_GLOBAL_SCORE_BOARD_ID";
	public const string achievement_captain = "YOUR_ACHIEVEMENT_CAPTAIN_ID";
	public const string achievement_colonel = "YOUR_ACHIEVEMENT_COLONEL_ID";
	public const string achievement_sergeant = "YOUR_ACHIEVEMENT_SERGEANT_ID";
	public const string achievement_make_peace_not_war = "YOUR_ACHIEVEMENT_MAKE_PEACE_NOT_WAR_ID";
	/// <summary>
	/// Paired with event_coins_earned further down; both event_ values follow the same uppercase,
	/// _ID-suffixed pattern as the rest.
	/// </summary>
	public const string event_coins_spent = "YOUR_EVENT_COINS_SPENT_ID";
	public const string achievement_i_got_99_problems_but_coins_aint_one = "YOUR_ACHIEVEMENT_I_GOT_99_PROBLEMS_BUT_COINS_AINT_ONE_ID";
	public const string achievement_i_shouldnt_have_done_that = "YOUR_ACHIEVEMENT_I_SHOULDNT_HAVE_DONE_THAT_ID";
	public const string achievement_youre_one_of_the_big_ones_now = "YOUR_ACHIEVEMENT_YOURE_ONE_OF_THE_BIG_ONES_NOW_ID";
	public const string achievement_general = "YOUR_ACHIEVEMENT_GENERAL_ID";
	public const string achievement_war_war_never_changes = "YOUR_ACHIEVEMENT_WAR_WAR_NEVER_CHANGES_ID";
	public const string achievement_bullseye = "YOUR_ACHIEVEMENT_BULLSEYE_ID";
	public const string achievement_shopping_time = "YOUR_ACHIEVEMENT_SHOPPING_TIME_ID";
	public const string achievement_major = "YOUR_ACHIEVEMENT_MAJOR_ID";
	public const string achievement_shooting_star = "YOUR_ACHIEVEMENT_SHOOTING_STAR_ID";
	public const string event_coins_earned = "YOUR_EVENT_COINS_EARNED_ID";
	public const string achievement_small_but_oh_my = "YOUR_ACHIEVEMENT_SMALL_BUT_OH_MY_ID";
}
