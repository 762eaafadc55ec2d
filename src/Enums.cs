/*
 * Declares the game-wide enumerations for language, platform, purchases, analytics, achievements,
 * progress, tutorial steps, room and space states, and difficulty. Several end in a MAX member
 * whose integer value equals the count of real entries, so it can size arrays or bound loops.
 * Unless a value is set, members take implicit values from zero in declared order. Inserting or
 * reordering a member therefore shifts every later value for anything that stores or casts them as
 * integers.
 */
using System;
using UnityEngine;

/// <summary>
/// With eight languages, MAX equals 8. A new language belongs before MAX so that MAX stays the
/// count.
/// </summary>
public enum EnumLanguage{
	CHT,
	EN,
	CHS,
	JP,
	FR,
	BR,
	ES,
	PT,
	MAX
};
public enum EnumPlatform{
	MOBILE,
	PC,
	LIBIO,
	WEB
};
public enum EnumPlatformControl{
	MOUSE_KEYBOARD,
	JOYSTICK
};
public enum GameGroup{
	Mobile,
	PC,
	China,
};
public enum EnumIAPCategory{
	Unlock,
	Fashion,
	Store,
	Social
};
public enum EnumIAPVersion{
	General,
	WelsaNo,
};
public enum EnumAvatarAnchor{
	HEAD,
	BODY,
	HAND_FRONT,
	HAND_BACK,
	SPECIAL,
};
public enum EnumAvatarSkin{
	SKIN_1P,
	SKIN_2P,
	SKIN_3P
};
public enum EnumAboutUs{
	HyperSquare,
	Earthworm,
	CastleRider,
	Facebook,
	Twitter,
	Website,
	Weibo
};
public enum EnumAnalytic{
	Game,
	SpaceEvents,
	SpaceButton,
	MenuButton,
	RoomButton,
	IAP,
	Scan,
	Database,
	AboutUs,
	SubMission,
	Talk,
	Option
};
public enum EnumAudioSnapShot{
	Room,
	Space,
	Slide,
	Silent,
	MAX
};
public enum EnumDialogTransferIcon{
	disable,
	main,
	sub,
	iap
};
/// <summary>
/// Star_Scan5 sits at 30, after Star_Lonely, not beside Star_Scan1 to Star_Scan4 at 0 to 3. A loop
/// over scan achievements by value range misses it. MAX is 31.
/// </summary>
public enum EnumGameCenterAchievemnetId
{	
	Achievement_Star_Scan1,
	Achievement_Star_Scan2,
	Achievement_Star_Scan3,
	Achievement_Star_Scan4,
	
	Achievement_Complete_Zone1,
	Achievement_Complete_Zone2,
	Achievement_Complete_Zone3,
	Achievement_Complete_Zone4,
	Achievement_Complete_Zone5,
	
	Achievement_Prop_Inspect1,
	Achievement_Prop_Inspect2,
	Achievement_Prop_Inspect3,
	Achievement_Prop_Inspect4,
	
	Achievement_Sub_Mission1,
	Achievement_Sub_Mission2,
	Achievement_Sub_Mission3,
	Achievement_Sub_Mission4,
	
	Achievement_Star_Bad1,
	Achievement_Star_Bad2,
	
	Achievement_Star_Normal1,
	Achievement_Star_Normal2,
	
	Achievement_Star_Name1,
	Achievement_Star_Name2,
	
	Achievement_Star_Lisa1,
	Achievement_Star_Lisa2,
	Achievement_Star_Lisa3,
	
	Achievement_Star_Solar1,
	Achievement_Star_Solar2,
	Achievement_Star_Solar3,
	
	Achievement_Star_Lonely,
	
	Achievement_Star_Scan5,
	
	MAX
};
public enum EnumGameCenterLeaderBoardId
{	
	Leaderboard_Collection,
	Leaderboard_TotalScan,
	MAX
};
/// <summary>
/// Steps run from 0 to 23 and MAX is 24, so a per-step array needs 24 slots.
/// </summary>
public enum EnumGameProgress{
	TUTORIAL_TITLE,
	INTRO_CUTSCENE,
	HEROINE_SHOW,
	TUTORIAL_ROOMHUD,
	TUTORIAL_MISSION,
	TUTORIAL_DETECTOR,
	ENABLE_DETECTOR,
	TUTORIAL_FILTER,
	ENABLE_FILTER,
	ENABLE_BLACKOUT,
	HINT_MISSION,
	HINT_SECTION,
	HINT_NAI_DIAL,
	PAYWALL,
	FINAL_MISSION,
	TUTORIAL_SCAN_AGAIN,
	HINT_FIRSTSTAR,
	UI_TARGET_SECTION,
	UI_TARGET_ZONE,
	HINT_TARGET_SECTION,
	TUTORIAL_ROOMMOVE_KEYBOARD,
	FREE_MODE,
	TUTORIAL_ROOMPROP,
	TUTORIAL_SPACEMOVE,
	MAX
};
public enum EnumHUDDetector{
	NOTHING,
	IDLE,
	NORMAL,
	CLOSE,
	TUTORIALENTRY
};
public enum VoltageState{
	WEAK,
    STABLE,
    UNSTABLE,
    BLACKOUT,
    ALERT,
	MEMORY
}
public enum EnumRoomCutscene{
	InGame_Skip, 
	InGame_Dead, 
	InGame_Shake,
	InGame_Wake,
	InGame_LisaShowup,
	InGame_LisaDead,
	InGame_DreamIn,
	InGame_DreamOut,
	InGame_LisaShowupNoCamera,
};
/// <summary>
/// MAX is 16. Adding a product just before MAX keeps every existing product's value unchanged.
/// </summary>
public enum EnumProduct{
	FULL_GAME,
	HAT_EMETH,
	HAT_LISA,
	DOG,
	CAT,
	FB_GIFT,
	TWITTER_GIFT,
	WEIBO_GIFT,
	INSTAGRAM_GIFT,
	
	HAT_ROCKET_EMETH,
	HAT_STARS_LISA,
	SKIN_DARK_EMETH,
	SKIN_PROJECTION_EMETH,
	BODY_ARMOR_EMETH,
	HEAD_ARMOR_EMETH,
	YOUTUBE_GIFT,
	MAX,
};
/// <summary>
/// Holds the same state names as VoltageState plus FIRSTLAUNCH, but in another order, so values do
/// not convert by cast. For example, VoltageState.STABLE is 1 while EnumRoomAni value 1 is WEAK, so
/// convert by name instead.
/// </summary>
public enum EnumRoomAni{
	FIRSTLAUNCH,
	WEAK, 
	ALERT, 
	UNSTABLE, 
	STABLE,
	BLACKOUT, 
	MEMORY
};
public enum EnumRoomAvatar{
	HERO, 
	HEROINE
};
/// <summary>
/// Each value is a distinct bit, so states combine with bitwise OR and are tested with AND. For
/// example, MissionStart | TalkEnd gives 0x0009.
/// </summary>
public enum MissionStatus{
	None				  			= 0x0000,
	MissionStart        			= 0x0001,
	MissionEnd          			= 0x0002,
	TalkStart           			= 0x0004,
	TalkEnd             			= 0x0008,
};

/// <summary>
/// NONE is pinned to 0, the default of an unset field, so BAD through SOLAR_PLANET take 1 to 5.
/// </summary>
public enum SubStarType
{ 
	NONE = 0,
	BAD,
	NORMAL,
	GOOD,
	LISA_STAR,
	SOLAR_PLANET
};
public enum EnumShopPackage
{
	FULLGAME,		
	FULLGMAE_PET,	
	FULLGAME_EVERYTHING,
};
public enum EnumShopTab
{
	Game,	
	Fashion,		
	Misc,
	MAX,
};
public enum EnumSlideName
{
	Slide_History,
	Slide_Intro,
	Slide_Ending,
	Slide_Credit,
	Slide_Location,
	Slide_Demo,
};
public enum EnumSpaceLayerFilter
{
	ALWAYS,
	FILTER_ON,
	FILTER_OFF,
};
public enum EnumSpaceLayerMissionState
{
	ALWAYS,
	FINAL_ON,
	FINAL_OFF,
	TUTORIAL,
	FIRST_STAR_TUTORIAL,
};
public enum EnumSpaceLayerStarsType
{
	OTHER,
	STARS,
};
public enum EnumTargetDashboard{
	Coordinates,
	Section,
	Zone,
	Filter
}
public enum EnumStoryReportType
{
	DIALOGUE,
	ITEM,
	NOTE,
	SPACEDIALOG,
	SKIP
};
public enum EnumTutorialLv{
	MOVE,				// 	畫面操控
	REPOSITION,			//	鏡頭旋轉調整
	SCAN,				//	第一次掃描
	SCAN_AGAIN,			//	教導重新掃描
	SCAN_SUCCESS, 		// 	教導成功掃描
	MISSION, 			//  任務教學
	MISSION_1, 			// 	任務教學(是/否問到一半會到這)
	DETECTOR, 			//  偵測器
	FILTER, 			// 	變焦教學
	MAX
};
public enum EnumHintV2State{
	STATE_1,
	STATE_2,
	STATE_3,
	STATE_FOR_LAUNCH
};
public enum EnumStarGroup{
	Main,
	Sub,
	Iap,
	Memory,
	MAX,
};
public enum EnumStarType
{
	Dead,
	DeadWithPlanet,
	Exoplanet,
	Unknown,
	FoundSolar,
	FoundLisa,
	Background
};
public enum EnumPaywallSelect{
	Purchase,
	EnterShop
};
public enum EnumCoordinateType{
	SECTION,
	LOST,
	LANDMARK
};
public enum EnumMissionLevel{
	M1,
	M2,
	M3,
	M4,
	M5,
	MAX,
};
public enum EnumPostMode{
	NORMAL,
	FREE
};
public enum EnumAsk{
	NoAsk,
	Yes,
	No
};
public enum EnumUISelect{
	Free,
	Unlock
};
internal enum EnumCheckDisForShowDirect
{
	STATE_2_SHOW,		//從2過渡到1,讓3的UI出現
	STATE_2_HIDE,		//從2過渡到1,讓3的UI消失
	STATE_3_SHOW,		//從3過渡到2,讓1的UI出現
	STATE_3_HIDE,		//從3過渡到2,讓1的UI消失
	ERROR
}
internal enum EnumCheckDistanceBySection
{
	SECTION_FAR,		//State 2 -> State 1
	SECTION_CLOSE,		//State 1 -> State 2
	NOSECTION_FAR,		//State 2 -> State 3
	NOSECTION_CLOSE,	//State 3 -> State 2
	ERROR
}
public enum EnumGameObjectFindType
{
	NAME,
	TAG
}
/// <summary>
/// Values are not ordered by difficulty (NONE 0, EASY 1, HARD 2, VERY_EASY 3), so comparing them
/// with &lt; or &gt; does not rank difficulty.
/// </summary>
public enum EnumDifficultyMode{
	NONE,
	EASY,
	HARD,
	VERY_EASY,
	PC_2,
	PC_3
};
