using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DataTests : SceneTest
{
	[Fact]
	public void CurrentGoalsAreTheFirstThreeOpenOnes()
	{
		Run("pref passedGoal_goal2 1");
		GoalsData.setupCurrentGoals();
		// Only goal2 is passed, so the first three open goals are goal1, goal3 and goal4.
		Assert.Equal(new[] { "goal1", "goal3", "goal4" }, GoalsData.CURRENT_GOAL_IDS);
		Run("pref passedGoal_goal1 1", "pref passedGoal_goal3 1", "pref passedGoal_goal4 1", "pref passedGoal_goal5 1");
		GoalsData.setupCurrentGoals();
		// With goals 1 to 5 passed, only goal6 is still open, yet the array keeps three slots and
		// fills the rest with null.
		Assert.Equal(new[] { "goal6", null, null }, GoalsData.CURRENT_GOAL_IDS);
	}

	[Fact]
	public void ProductTablesLookUpStoreIdsListThemAndPriceEachProduct()
	{
		Assert.Equal("rws2_gifts_1", ProductIds.getStoreId("cherries1", ProductIds.IOS_IDS));
		Assert.Null(ProductIds.getStoreId("cherries9", ProductIds.GOOGLE_IDS));
		string[] ids = ProductIds.getIdsGoogle();
		Assert.Equal(13, ids.Length);
		// The Google list has 13 entries, and the last one is an empty id.
		Assert.Equal("", ids[12]);
		Assert.Contains("rws2gp_bundle_pro", ids);
		Assert.Contains("rws2_scratch_1", ProductIds.getIdsIOS());

		ProductIds.setPriceByID("rws2gp_stars_2", "$2.99");
		ProductIds.setPriceByID("rws2gp_bundle_pro", "$9.99");
		// A price set by store id lands under the game's product id, for example rws2gp_stars_2 →
		// melons2.
		Assert.Equal("$2.99", ProductIds.PRODUCTS_PRICE["melons2"]);
		Assert.Equal("$9.99", ProductIds.PRODUCTS_PRICE["pack3"]);
		// The empty id from the Google list never becomes a price key.
		Assert.False(ProductIds.PRODUCTS_PRICE.ContainsKey(""));
	}

	[Fact]
	public void FontsAndMaterialsFollowTheLanguage()
	{
		Run("lang Japanese");
		Assert.Equal("MING_LIU", FontLocalizer.getFont().name);
		Assert.Equal("MING_LIU_OUTLINE_WHITE", FontLocalizer.getOutline(FontOutlineColor.White).name);
		Assert.Equal("MING_LIU_SHADOW_BLACK", FontLocalizer.getShadow().name);
		Run("lang Catalan");
		Assert.Equal("DIMBO", FontLocalizer.getFont().name);
		Assert.Equal("DIMBO_OUTLINE_WHITE", FontLocalizer.getOutline(FontOutlineColor.White).name);
		Run("lang English");
		Assert.Equal("DIMBO_SMOOTH", FontLocalizer.getSmooth().name);
	}

	[Fact]
	public void SoundsPlayUnderTheirCeilingsAndBugsPickTheirClips()
	{
		AudioListener.volume = 0.8f;
		SoundManager.playJump();
		SoundManager.playcountDownSecond();
		SoundManager.playMelon();
		SoundManager.playShield();
		// The jump follows AudioListener.volume (0.8), while the countdown, melon and shield
		// sounds log the lower values asserted below. The shield plays magnetSound.
		Assert.Contains("PlayOneShot jumpSound 0.8", Log);
		Assert.Contains("PlayOneShot countDownSecondSound 0.3", Log);
		Assert.Contains("PlayOneShot melonSound 0.1", Log);
		Assert.Contains("PlayOneShot magnetSound 0.1", Log);

		SoundManager.playBugHit("bug4");
		SoundManager.playBugIdle("bug2");
		SoundManager.playBugHappy("bug3");
		// Bug ids map to clip sets by these asserts: bug4's hit uses BUG_1 clips, and bug3's happy
		// sound uses BUG_3 jump clips. Each pick is one of two clips.
		Assert.Matches("PlayOneShot BUG_1_HIT_SOUNDS_[01] 0.3", Log);
		Assert.Matches("PlayOneShot BUG_2_IDLE_SOUNDS_[01] 0.3", Log);
		Assert.Matches("PlayOneShot BUG_3_JUMP_SOUNDS_[01] 0.3", Log);
		for (int i = 0; i < 100; i++)
			SoundManager.playBugJump("bug2");
		// 100 jump calls must log between 5 and 40 jump clips, so a bug jump sounds only on some
		// calls. The wide range allows for the random picks.
		Assert.InRange(Regex.Matches(Log, "BUG_2_JUMP").Count, 5, 40);
		// A bug id outside the table throws instead of staying silent.
		Assert.Throws<IndexOutOfRangeException>(() => SoundManager.playBugHit("bug9"));
	}

	[Fact]
	public void ScenesAreNamedByType()
	{
		Assert.Equal("TheFirst", Scenes.getScene(ScenesList.THE_FIRST));
		Assert.Equal("GameScene", Scenes.getScene(ScenesList.GAME));
		Assert.Equal("ChooseHeroScene", Scenes.getScene(ScenesList.CHOOSE_HERO));
	}

	[Fact]
	public void MultiKeyDictionaryAddsOnReadButNotOnCheck()
	{
		MultiKeyDictionary<string, string, int> d = new MultiKeyDictionary<string, string, int>();
		d["a"]["b"] = 1;
		Assert.Equal(1, d["a"]["b"]);
		Assert.True(d.ContainsKey("a", "b"));
		Assert.False(d.ContainsKey("x", "b"));
		Assert.False(d.ContainsKey("x"));
		// Reading a missing first key creates an empty inner dictionary, so "y" exists afterwards.
		// ContainsKey on "x" added nothing.
		Assert.Empty(d["y"]);
		Assert.True(d.ContainsKey("y"));
	}
}
