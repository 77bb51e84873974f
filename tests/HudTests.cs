/*
 * Drives the game HUD through Run commands and checks its labels, highscore banner, power-up icon
 * tweens, pause flow, turbo button and bonus animation. Passed goals are saved as prefs before the
 * first frame. LevelController fields are set before the matching GameHud update message, because
 * the labels follow those fields. The pause and turbo checks count frames, so the frame totals
 * between commands carry the timing under test.
 */
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
	/// <summary>
	/// Saves goal1 up to goalN as passed; a count of 0 or less saves nothing.
	/// </summary>
	private static void passGoals(int count)
	{
		for (int i = 1; i <= count; i++)
			Run("pref passedGoal_goal" + i + " 1");
	}

	[Fact]
	public void HudShowsTheRunWithTheMultiplierAndBlinksItsIcons()
	{
		// The expected score fits (distance + cherries) × 2 with three goals passed: (600 + 10) ×
		// 2 = 1220, which is under the saved best of 1500, so there is no banner yet.
		passGoals(3);
		Run("pref highestScore 1500", "frames 1",
			"set LevelController distancePassed 600", "set LevelController cherries 10", "send GameHud updateDistance 600",
			"send GameHud updateCherries 10");
		Assert.Equal("1220", Text("GameHud/scoreLabel"));
		Assert.Equal("600m", Text("GameHud/metersLabel"));
		Assert.Equal("10", Text("GameHud/cherriesLabel"));
		Assert.False(Shown("GameHud/newHighscoreScript"));

		// (800 + 10) × 2 = 1620 beats 1500, so the banner appears.
		Run("set LevelController distancePassed 800", "send GameHud updateDistance 800");
		Assert.Equal("NEW HIGHSCORE", Text("GameHud/newHighscoreScript/highscoreText"));

		// Eight frames into the blink the icon is below unit scale. Disabling it must hide it,
		// restore scale one and drop its tween.
		Run("send GameHud enableMagnet true", "send GameHud magnetStartBlink", "frames 8");
		Transform magnet = GameObject.Find("GameHud/magnetIcon").transform;
		Assert.True(magnet.localScale.x < 1);
		Run("frames 15");
		Assert.Equal(1, iTween.Count(magnet.gameObject));
		Run("send GameHud enableMagnet false");
		Assert.False(Shown("GameHud/magnetIcon"));
		Assert.Equal(Vector3.one, magnet.localScale);
		Assert.Equal(0, iTween.Count(magnet.gameObject));

		Run("send GameHud enableLightning true", "send GameHud lightningStartBlink", "frames 25");
		GameObject bolt = GameObject.Find("GameHud/boltIcon");
		Assert.Equal(1, iTween.Count(bolt));
		Run("send GameHud enableLightning false");
		Assert.Equal(0, iTween.Count(bolt));

		Run("send GameHud resetHud");
		Assert.Equal("0", Text("GameHud/scoreLabel"));
		Assert.Equal("0", Text("GameHud/metersLabel"));
	}

	[Fact]
	public void NewHighscoreIsCheckedOnceARunAndAnimatedOnlyOverASavedThousand()
	{
		// A saved best under 1000 keeps the banner hidden even when the run passes it.
		Run("pref highestScore 900", "frames 1", "set LevelController distancePassed 950", "send GameHud updateDistance 950");
		Assert.False(Shown("GameHud/newHighscoreScript"));

		// The check is made once a run, so a later best of 1200 shows nothing until resetHud
		// starts a new run.
		Run("pref highestScore 1200", "set LevelController distancePassed 1300", "send GameHud updateDistance 1300");
		Assert.False(Shown("GameHud/newHighscoreScript"));

		Run("send GameHud resetHud", "send GameHud updateDistance 1300");
		Assert.True(Shown("GameHud/newHighscoreScript"));
	}

	[Fact]
	public void PauseShowsTheRunFiguresAndResumesAfterTheCountdown()
	{
		// 321.7 is expected as 321, so the distance is truncated, not rounded.
		Run("frames 1", "set LevelController distancePassed 321.7", "set LevelController magnets 4", "tap GameHud/pauseButton", "frames 1");
		Assert.True(Get<LevelController>("LevelController").paused);
		Assert.StartsWith("Distance: 321 m", Text("PausePopup(Clone)/figuresText"));
		Assert.Contains("Magnets: 4", Text("PausePopup(Clone)/figuresText"));

		Run("tap PausePopup(Clone)/resumeButton", "frames 1");
		Assert.False(Shown("PausePopup(Clone)"));
		Assert.Equal("3", Text("GameHud/countDownScr/countText"));
		// The countdown keeps the game paused 150 frames after resume and has ended by 210.
		Run("frames 150");
		Assert.True(Get<LevelController>("LevelController").paused);
		Run("frames 60");
		Assert.False(Get<LevelController>("LevelController").paused);
		Assert.Matches("(?s)Play music.*Pause music.*Play music", Log);
		Assert.Contains("PlayOneShot countDownGoSound 0.3", Log);
	}

	[Fact]
	public void PauseComesFromEscapeAndBackgroundButNotDuringTheCountdown()
	{
		// Backgrounding opens the pause popup and Escape resumes. During the countdown neither one
		// opens it; after the countdown Escape pauses again.
		Run("frames 1", "background", "frames 1");
		Assert.True(Shown("PausePopup(Clone)"));
		Run("key Escape", "frames 1");
		Assert.False(Shown("PausePopup(Clone)"));

		Run("frames 10", "key Escape", "background", "frames 1");
		Assert.False(Shown("PausePopup(Clone)"));

		Run("frames 200", "key Escape", "frames 1");
		Assert.True(Shown("PausePopup(Clone)"));
	}

	[Fact]
	public void TurboEmptiesTheBoltAndIsAllowedAgainAfterTheRecharge()
	{
		// A tap spends a turbo, counts it in usedFlashes, empties the bolt overlay to cutoff 0.01
		// and starts the effect.
		Run("pref tutorialPassed 1", "pref lightnings 2", "frames 1", "tap GameHud/lightningButton");
		Material bolt = GameObject.Find("GameHud/boltOverlay").renderer.material;
		Assert.Equal(1, Configuration.lightnings());
		Assert.Equal(1, Get<LevelController>("LevelController").usedFlashes);
		Assert.Equal(0.01f, bolt.GetFloat("_Cutoff"));
		Assert.True(Get<ParticleEmitter>("GameHud/boldEffect").emit);

		// Taps during the recharge are refused. At 250 frames the overlay is about half full; by
		// 510 it is full, the effect stops and a tap works again.
		Run("tap GameHud/lightningButton", "frames 250");
		Assert.Equal(1, Configuration.lightnings());
		Assert.InRange(bolt.GetFloat("_Cutoff"), 0.45f, 0.55f);

		Run("frames 260");
		Assert.Equal(1f, bolt.GetFloat("_Cutoff"));
		Assert.False(Get<ParticleEmitter>("GameHud/boldEffect").emit);
		Run("tap GameHud/lightningButton");
		Assert.Equal(0, Configuration.lightnings());
	}

	[Fact]
	public void TurboNeedsTutorialNoPowerUpAndStockAndTheUpgradeShortensTheRecharge()
	{
		// Without tutorialPassed the tap is ignored. With it, an active magnet or lightning still
		// blocks the turbo.
		Run("pref lightnings 1", "frames 1", "tap GameHud/lightningButton");
		Assert.Equal(1, Configuration.lightnings());

		Run("pref tutorialPassed 1", "set MagnetContoller hasMagnet true", "tap GameHud/lightningButton");
		Assert.Equal(1, Configuration.lightnings());
		Run("set MagnetContoller hasMagnet false", "set LightningController hasLightning true", "tap GameHud/lightningButton");
		Assert.Equal(1, Configuration.lightnings());
		Run("set LightningController hasLightning false", "pref lightnings 0", "tap GameHud/lightningButton");
		Assert.Equal(0, Get<LevelController>("LevelController").usedFlashes);

		// Upgrade level 5 ends the recharge within 251 frames, so the second tap spends the last
		// turbo.
		Run("pref lightnings 2", "pref upgrade_turboRechargeDecrease 5", "tap GameHud/lightningButton", "frames 251", "tap GameHud/lightningButton");
		Assert.Equal(0, Configuration.lightnings());
	}

	[Fact]
	public void ResetHudStopsTheRechargeSoThatItCannotEndEarly()
	{
		// A recharge is full by 510 frames. One left running from 55 frames before the second tap
		// would therefore end inside the 460-frame wait. The refused third tap, leaving 1 of 3,
		// shows that resetHud stopped it.
		Run("pref tutorialPassed 1", "pref lightnings 3", "frames 1", "tap GameHud/lightningButton", "frames 50", "send GameHud resetHud", "frames 5");
		Assert.Equal(1f, GameObject.Find("GameHud/boltOverlay").renderer.material.GetFloat("_Cutoff"));

		Run("tap GameHud/lightningButton", "frames 460", "tap GameHud/lightningButton");
		Assert.Equal(1, Configuration.lightnings());
	}

	[Fact]
	public void DailyChallengeBonusShowsTheAmountWithATween()
	{
		// The bonus scale tweens from 0 to (1.6, 0.8, 1) within 30 frames.
		Run("frames 1", "send GameHud startDailyChallengeCompletedBonusAnim 100");
		Assert.Equal("+100", Text("GameHud/dailyChallengeCompletedBonus/amountText"));
		Transform bonus = GameObject.Find("GameHud/dailyChallengeCompletedBonus").transform;
		Assert.Equal(0f, bonus.localScale.x);
		Run("frames 30");
		Assert.Equal(new Vector3(1.6f, 0.8f, 1), bonus.localScale);
	}
}
