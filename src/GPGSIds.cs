/// <summary>
/// Achievement and leaderboard ids; each must match an id registered with the games service.
/// </summary>
public static class GPGSIds 
{

	public const string achievement_titanium_medal = "ACHIEVEMENT_TITANIUM_MEDAL_ID"; // <- Place your Achievement Id Here 

	public const string leaderboard_champion = "LEADERBOARD_CHAMPION_ID"; // <- Place your Leaderboard Id Here 

	public const string achievement_honor_medal = "ACHIEVEMENT_HONOR_MEDAL_ID"; // <- Place your Achievement Id Here 

	public const string achievement_silver_medal = "ACHIEVEMENT_SILVER_MEDAL_ID"; // <- Place your Achievement Id Here 

	public const string achievement_bronze_medal = "ACHIEVEMENT_BRONZE_MEDAL_ID"; // <- Place your Achievement Id Here 

	public const string achievement_gold_medal = "ACHIEVEMENT_GOLD_MEDAL_ID"; // <- Place your Achievement Id Here 
}
