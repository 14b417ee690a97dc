/*
 * Enumerates named application states, grouped by block comments into startup, offline, online and
 * in-game ranges.
 */
namespace StateManagement
{
	public enum State
	{
		/// <summary>
		/// Zero is the value that any unassigned field or default(State) takes, so it marks a state
		/// that has not been set.
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// Later members take implicit consecutive values starting at 1, so inserting or reordering
		/// a member changes the numeric value of every member after it.
		/// </summary>
		ApplicationLoading,

		ConnectingToServer,

		LoginPage,

		CannotConnect,

		/* Offline */
		OfflineMainPage,
		OfflinePractice,
		OfflineOptionsPage,
		ShootingRaceTutorial,

		/* Online */
		MainPage,
		TiersPage_ShootingRace,
		TiersPage_FreeKicks,
		MatchMakingPage,
		RewardPage,
		UserProfilePanel,
		Shop,
		Customize_Hub,
		Customize_Skills,
		Customize_Balls,
		Customize_Equipments,
		OpenBagPage,
		PomPickerPage,
		FreeCoins,
		Options,
		SpinAndWin,

		Leaderboard,
		LeaderboardInfoLeague,

		Social_Friends,
		Social_Gift,
		Social_Inbox,
		ChallengeTiersPage,

		SpecialEventComingSoonPopup,
		SpecialEventEnterPopup,
		SpecialEventEnterPage,
		SpecialEventProgressPage,
		SpecialEventProgressPage_WithLeaderboard,
		SpecialEventCupRewardPage,
		SpecialEventEndPage,
		SpecialEventEndBufferPage,
		SpecialEventChampionshipInfoPopup,

		/* Ingame */
		Ingame_ShootingRace,
		Ingame_FreeKicks_Striker,
		Ingame_FreeKicks_Goalkeeper,
		Ingame_Minigame_Striker,
		Ingame_Minigame_Crossbar,
		Ingame_Minigame_BoxTakedown,
		Ingame_Minigame_Goalkeeper,
		Ingame_RewardAnimation,
		Ingame_Pause,
		Ingame_LuckyShot
	}
}
