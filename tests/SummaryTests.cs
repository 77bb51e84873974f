/*
 * Opens the end-of-run summary over a prepared run and checks its figures, score reports, goals
 * and cave popup. It also checks sharing, home, statistics, store and the next path to a new try.
 * Popups stacked over the summary hold its goal texts, coin spin and Escape until they close.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SummaryTests : SceneTest
{
	private const string SUMMARY = "EndGamePopup(Clone)";

	/// <summary>
	/// Saves goal and cave prefs before the first frame and sets the run fields after it, so they
	/// are in place before the popup is spawned.
	/// </summary>
	private static void openSummary(int passedGoals, bool caveUnlocked, float distance, int cherries)
	{
		for (int i = 1; i <= passedGoals; i++)
			Run("pref passedGoal_goal" + i + " 1");
		Run("pref zoneUnlocked_CAVE " + (caveUnlocked ? 1 : 0), "frames 1",
			"set LevelController distancePassed " + distance, "set LevelController cherries " + cherries);
		HideHud();
		NewReceiver();
		Run("spawn EndGamePopup levelController=LevelController tryAgainCallback=onTryAgain tryAgainCallbackTarget=Receiver", "frames 1");
	}

	[Fact]
	public void SummaryShowsTheRunReportsScoresAndGoesHomeOnEscape()
	{
		// Score 360 = (150 + 30) × 2, with x2 from three passed goals; the same figures reach the
		// score boards.
		openSummary(3, true, 150, 30);
		Assert.Equal("Score", Text(SUMMARY + "/scoreLabel"));
		Assert.Equal("360", Text(SUMMARY + "/scoreText"));
		Assert.Equal("150 m", Text(SUMMARY + "/distanceText"));
		Assert.Equal("30", Text(SUMMARY + "/cherriesText"));
		Assert.Equal("x2", Text(SUMMARY + "/multiplierText"));
		Assert.Equal(360, Social.boards["score"]);
		Assert.Equal(150, Social.boards["metersOneRun"]);
		Assert.Equal(30, Social.boards["cherriesOneRun"]);
		Assert.True(Configuration.actionCompleted(Actions.DISTANCE_100M));
		Assert.Equal(GoalsData.GOALS_DATA[GoalsData.CURRENT_GOAL_IDS[0]], Text(SUMMARY + "/summaryGoals/goalTexts0"));
		Assert.False(Shown("EndGameLoginPopup(Clone)"));
		Assert.True(Shown(SUMMARY + "/shareButton/androidIcon"));
		Assert.False(Shown(SUMMARY + "/shareButton/iosIcon"));

		// Within 60 frames the level-up plays and playerLevel becomes 1.
		Run("frames 60");
		Assert.True(Shown(SUMMARY + "/lvlUpAnimation"));
		Assert.Equal(1, Configuration.playerLevel());

		Run("key Escape", "frames 1");
		Assert.Contains("LoadLevel GameScene", Log);
		Assert.False(Shown(SUMMARY));
	}

	[Fact]
	public void LockedCaveHoldsTheGoalsBackAndShortRunsMissTheHundredMetres()
	{
		// A locked cave puts the login popup over the summary, so goal texts stay blank, the coin
		// holds still and Escape does not go home. 99.9 m falls short of the 100 m action.
		openSummary(0, false, 99.9f, 0);
		Assert.True(Shown("EndGameLoginPopup(Clone)"));
		Assert.False(Configuration.actionCompleted(Actions.DISTANCE_100M));
		Assert.Equal("", Text(SUMMARY + "/summaryGoals/goalTexts0"));
		Transform coin = GameObject.Find(SUMMARY + "/coinButton/coin").transform;
		Quaternion before = coin.rotation;
		Run("key Escape", "frames 5");
		Assert.Equal(before.y, coin.rotation.y);
		Assert.DoesNotContain("LoadLevel", Log);
	}

	[Fact]
	public void SummaryGoalsLeaveEmptySlotsBlank()
	{
		// Null goal ids leave their slots blank.
		GoalsData.CURRENT_GOAL_IDS = new string[] { "goal6", null, null };
		openSummary(0, true, 10, 0);
		Assert.Equal("Pick up 2 magnets", Text(SUMMARY + "/summaryGoals/goalTexts0"));
		Assert.Equal("", Text(SUMMARY + "/summaryGoals/goalTexts1"));
	}

	[Fact]
	public void CavePopupBelowLevelOneClosesWithItsTweenThenTheSummaryGoesOn()
	{
		// Closing the cave popup runs a tween lasting between 10 and 30 frames. Only after it do
		// the goals show, the summary becomes the last screen and the coin spins.
		openSummary(0, false, 10, 0);
		Run("frames 1");
		const string LOGIN = "EndGameLoginPopup(Clone)";
		Assert.Equal("Play to reach level 1", Text(LOGIN + "/titleText"));
		Assert.Equal("", Text(LOGIN + "/description"));
		Assert.False(ZoneController.instance.isZoneUnlocked(ZONE_TYPE.CAVE));

		Run("tap " + LOGIN + "/closeButton", "frames 10");
		Assert.True(Shown(LOGIN));
		Assert.Equal("", Text(SUMMARY + "/summaryGoals/goalTexts0"));
		Run("frames 20");
		Assert.False(Shown(LOGIN));
		Assert.Equal("Run 500 m", Text(SUMMARY + "/summaryGoals/goalTexts0"));
		Assert.Equal(FlurryEvents.SCREEN_SUMMARY, Configuration.lastScreen());
		Quaternion before = GameObject.Find(SUMMARY + "/coinButton/coin").transform.rotation;
		Run("frames 5");
		Assert.NotEqual(before.y, GameObject.Find(SUMMARY + "/coinButton/coin").transform.rotation.y);
	}

	[Fact]
	public void CavePopupAtLevelOneUnlocksTheCaveAndEscapeClosesItOnlyOnTop()
	{
		// Three passed goals unlock the cave. Escape is ignored with SCREEN_STORE as last screen
		// and closes the popup with SCREEN_SUMMARY_LOGIN.
		Run("pref passedGoal_goal1 1", "pref passedGoal_goal2 1", "pref passedGoal_goal3 1", "frames 1");
		Receiver receiver = NewReceiver();
		Run("spawn EndGameLoginPopup closedCallback=onClosed callbackTarget=Receiver", "frames 1");
		Assert.Equal("Cave unlocked!", Text("EndGameLoginPopup(Clone)/titleText"));
		Assert.True(ZoneController.instance.isZoneUnlocked(ZONE_TYPE.CAVE));

		Configuration.lastScreen(FlurryEvents.SCREEN_STORE);
		Run("key Escape", "frames 30");
		Assert.Empty(receiver.calls);
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY_LOGIN);
		Run("key Escape", "frames 30");
		Assert.Equal(new[] { "onClosed" }, receiver.calls);
		Assert.False(Shown("EndGameLoginPopup(Clone)"));
	}

	[Fact]
	public void SummaryHomeLoadsOnceAndShareWritesThenRemovesTheScreenshot()
	{
		openSummary(0, true, 10, 0);
		// The share screenshot is gone again within 60 frames.
		string shot = Path.Combine(Application.persistentDataPath, "endgameshareshot.png");
		Run("tap " + SUMMARY + "/shareButton");
		Assert.True(File.Exists(shot));
		Run("frames 60");
		Assert.False(File.Exists(shot));

		// A second home press loads nothing more: the log holds one load, and the HUD hidden by
		// openSummary is found again afterwards.
		Run("send " + SUMMARY + " onHomePressed", "send " + SUMMARY + " onHomePressed");
		Assert.True(GameObject.Find("LoadingScreen") != null);
		Run("frames 1");
		Assert.Single(Regex.Matches(Log, "LoadLevel GameScene"));
		Assert.True(Shown("GameHud"));
	}

	[Fact]
	public void SummaryOpensStatisticsAndStoreAndComesBack()
	{
		Run("pref highestScore 4242", "pref playerLevel 2");
		openSummary(0, true, 10, 0);
		Transform coin = GameObject.Find(SUMMARY + "/coinButton/coin").transform;
		// The statistics popup stops the coin; Escape closes it and the coin spins again.
		Run("tap " + SUMMARY + "/statisticsButton", "frames 1");
		Assert.Equal("Best score: 4242\nLevel: 2", Text("StatisticsPopup(Clone)/statisticsText"));
		Quaternion before = coin.rotation;
		Run("frames 5");
		Assert.Equal(before.y, coin.rotation.y);

		Run("key Escape", "frames 5");
		Assert.False(Shown("StatisticsPopup(Clone)"));
		Assert.True(Shown(SUMMARY));
		Assert.NotEqual(before.y, coin.rotation.y);

		// The store records itself as last screen and hands back to the summary on close.
		Run("tap " + SUMMARY + "/cherriesButton", "frames 1");
		Assert.Equal(FlurryEvents.SCREEN_STORE, Configuration.lastScreen());
		Run("tap StorePopup(Clone)/closeButton", "frames 1");
		Assert.False(Shown("StorePopup(Clone)"));
		Assert.Equal(FlurryEvents.SCREEN_SUMMARY, Configuration.lastScreen());
	}

	[Fact]
	public void SummaryNextLeadsThroughUpgradesAndChooseBugToTryAgain()
	{
		// Next replaces the summary with upgrades, which shows a home button instead of close, and
		// then ChooseBug, whose play button calls onTryAgain once.
		openSummary(0, true, 10, 0);
		Receiver receiver = GameObject.Find("Receiver").GetComponent<Receiver>();
		Run("tap " + SUMMARY + "/nextButton", "frames 1");
		Assert.False(Shown(SUMMARY));
		Assert.False(Shown("UpgradesPopup(Clone)/closeButton"));
		Assert.True(Shown("UpgradesPopup(Clone)/homeButton"));

		Run("tap UpgradesPopup(Clone)/nextButton", "frames 1");
		Assert.False(Shown("UpgradesPopup(Clone)"));
		Assert.Equal("Play", Text("ChooseBugPopup(Clone)/playText"));

		Run("tap ChooseBugPopup(Clone)/playButton", "frames 1");
		Assert.Equal(new[] { "onTryAgain" }, receiver.calls);
		Assert.False(Shown("ChooseBugPopup(Clone)"));
	}
}
