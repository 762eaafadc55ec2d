/// <summary>
/// Holds the string keys the game passes to the platform games service for events, achievements and
/// leaderboards, plus one package name, all as public constants in no set order. Because they are
/// const, each caller gets the value copied in when it compiles, so changing one means rebuilding
/// every assembly that uses it. The class only supplies values and calls nothing. Nothing in it
/// maps these keys to the game's own achievement or leaderboard enums.
/// </summary>
public static class AndroidGameCenter
{
	/// <summary>
	/// Event keys cover the ending screens, intro and zone completion, and difficulty modes. Mode
	/// events exist only for hard, easy and very easy, so the NONE, PC_2 and PC_3 values of
	/// EnumDifficultyMode have no event key.
	/// </summary>
	public const string event_end_menu_continue = "EVENT_END_MENU_CONTINUE_ID";
	public const string achievement_read_a_sentence = "ACHIEVEMENT_READ_A_SENTENCE_ID";
	/// <summary>
	/// Only two leaderboard keys exist. They match the two non-MAX members of
	/// EnumGameCenterLeaderBoardId in count but not in name.
	/// </summary>
	public const string leaderboard_star_scanner = "LEADERBOARD_STAR_SCANNER_ID";
	public const string achievement_world_of_opus = "ACHIEVEMENT_WORLD_OF_OPUS_ID";
	public const string achievement_read_a_book = "ACHIEVEMENT_READ_A_BOOK_ID";
	public const string event_end_result_screen = "EVENT_END_RESULT_SCREEN_ID";
	public const string event_mode_hard = "EVENT_MODE_HARD_ID";
	public const string event_complete_zone_1 = "EVENT_COMPLETE_ZONE_1_ID";
	public const string achievement_intermediate_explorer = "ACHIEVEMENT_INTERMEDIATE_EXPLORER_ID";
	public const string event_complete_zone_5 = "EVENT_COMPLETE_ZONE_5_ID";
	public const string achievement_founder_of_earth = "ACHIEVEMENT_FOUNDER_OF_EARTH_ID";
	public const string achievement_sun_explorer = "ACHIEVEMENT_SUN_EXPLORER_ID";
	public const string event_complete_intro = "EVENT_COMPLETE_INTRO_ID";
	public const string achievement_pro_scanner = "ACHIEVEMENT_PRO_SCANNER_ID";
	public const string achievement_galaxy_explorer = "ACHIEVEMENT_GALAXY_EXPLORER_ID";
	public const string package_name = "com.example.opus01";
	public const string achievement_intermediate_scanner = "ACHIEVEMENT_INTERMEDIATE_SCANNER_ID";
	public const string achievement_blackhole_explorer = "ACHIEVEMENT_BLACKHOLE_EXPLORER_ID";
	public const string achievement_read_a_page = "ACHIEVEMENT_READ_A_PAGE_ID";
	public const string leaderboard_exoplanet_collector = "LEADERBOARD_EXOPLANET_COLLECTOR_ID";
	public const string event_mode_veryeasy = "EVENT_MODE_VERYEASY_ID";
	public const string achievement_nebula_explorer = "ACHIEVEMENT_NEBULA_EXPLORER_ID";
	public const string event_mode_easy = "EVENT_MODE_EASY_ID";
	public const string achievement_explorer = "ACHIEVEMENT_EXPLORER_ID";
	public const string event_end_bonus = "EVENT_END_BONUS_ID";
	public const string achievement_super_star_scanner = "ACHIEVEMENT_SUPER_STAR_SCANNER_ID";
	public const string achievement_completionist = "ACHIEVEMENT_COMPLETIONIST_ID";
	public const string event_complete_zone_2 = "EVENT_COMPLETE_ZONE_2_ID";
	public const string event_complete_zone_3 = "EVENT_COMPLETE_ZONE_3_ID";
	public const string event_complete_zone_4 = "EVENT_COMPLETE_ZONE_4_ID";
	public const string achievement_novice_scanner = "ACHIEVEMENT_NOVICE_SCANNER_ID";
	public const string achievement_pro_explorer = "ACHIEVEMENT_PRO_EXPLORER_ID";
	/// <summary>
	/// From here down, the keys follow EnumGameCenterAchievemnetId's Star_Bad1 through Star_Scan5
	/// members in the same order, so a lookup by name between the two is possible. That enum's
	/// scan, zone, prop and sub-mission members have no key of matching name.
	/// </summary>
	public const string achievement_star_bad1 = "ACHIEVEMENT_STAR_BAD1_ID";
	public const string achievement_star_bad2 = "ACHIEVEMENT_STAR_BAD2_ID";
	public const string achievement_star_normal1 = "ACHIEVEMENT_STAR_NORMAL1_ID";
	public const string achievement_star_normal2 = "ACHIEVEMENT_STAR_NORMAL2_ID";
	public const string achievement_star_name1 = "ACHIEVEMENT_STAR_NAME1_ID";
	public const string achievement_star_name2 = "ACHIEVEMENT_STAR_NAME2_ID";
	public const string achievement_star_lisa1 = "ACHIEVEMENT_STAR_LISA1_ID";
	public const string achievement_star_lisa2 = "ACHIEVEMENT_STAR_LISA2_ID";
	public const string achievement_star_lisa3 = "ACHIEVEMENT_STAR_LISA3_ID";
	public const string achievement_star_solar1 = "ACHIEVEMENT_STAR_SOLAR1_ID";
	public const string achievement_star_solar2 = "ACHIEVEMENT_STAR_SOLAR2_ID";
	public const string achievement_star_solar3 = "ACHIEVEMENT_STAR_SOLAR3_ID";
	public const string achievement_star_lonely = "ACHIEVEMENT_STAR_LONELY_ID";
	public const string achievement_star_scan5 = "ACHIEVEMENT_STAR_SCAN5_ID";
}
