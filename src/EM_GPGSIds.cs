/*
 * Gathers the string identifiers for achievements and leaderboards into one static class of
 * constants, so each value is written in one place; nothing here is computed or changed at run
 * time.
 */
using UnityEngine;

/// <summary>
/// Being static, the class cannot be instantiated. C# inlines const strings into any code that
/// references them, so a changed value reaches that code only when it is recompiled.
/// </summary>
public static class EM_GPGSIds
{
	public const string achievement_animals = "YOUR_ACHIEVEMENT_ANIMALS_ID";
	public const string achievement_gamer = "YOUR_ACHIEVEMENT_GAMER_ID";
	/// <summary>
	/// Constants whose names start with leaderboard_ are mixed in among the achievement_ ones, so
	/// the prefix, not the position, tells the two kinds apart.
	/// </summary>
	public const string leaderboard_inu_ninja = "YOUR_LEADERBOARD_NINJA_ID";
	public const string achievement_feeder = "YOUR_ACHIEVEMENT_FEEDER_ID";
	public const string achievement_teeth = "YOUR_ACHIEVEMENT_TEETH_ID";
	public const string leaderboard_inu_sky = "YOUR_LEADERBOARD_SKY_ID";
	public const string achievement_shower = "YOUR_ACHIEVEMENT_SHOWER_ID";
	public const string achievement_home_designer = "YOUR_ACHIEVEMENT_HOME_DESIGNER_ID";
	public const string achievement_wheel_of_fortune = "YOUR_ACHIEVEMENT_WHEEL_OF_FORTUNE_ID";
	public const string achievement_plants = "YOUR_ACHIEVEMENT_PLANTS_ID";
	public const string achievement_sleeper = "YOUR_ACHIEVEMENT_SLEEPER_ID";
	public const string achievement_fashion = "YOUR_ACHIEVEMENT_FASHION_ID";
	public const string achievement_buyer = "YOUR_ACHIEVEMENT_BUYER_ID";
	public const string leaderboard_inu_likes = "YOUR_LEADERBOARD_LIKES_ID";
	public const string achievement_diamonds_collector = "YOUR_ACHIEVEMENT_DIAMONDS_COLLECTOR_ID";
	public const string achievement_liker = "YOUR_ACHIEVEMENT_LIKER_ID";
	public const string achievement_challenger = "YOUR_ACHIEVEMENT_CHALLENGER_ID";
	public const string achievement_traveler = "YOUR_ACHIEVEMENT_TRAVELER_ID";
	public const string achievement_islands = "YOUR_ACHIEVEMENT_ISLANDS_ID";
	public const string achievement_coins_collector = "YOUR_ACHIEVEMENT_COINS_COLLECTOR_ID";
	public const string leaderboard_inu_school = "YOUR_LEADERBOARD_SCHOOL_ID";
	public const string leaderboard_inu_frog = "YOUR_LEADERBOARD_FROG_ID";

}
