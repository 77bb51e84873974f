/*
 * Spawns popup prefabs, with fields set from the spawn command, and checks their text, close paths
 * and callbacks. The Receiver made on a test's first spawn collects the callback names in call
 * order. Later spawns in the same test reuse it, so asserting its list checks every close in that
 * test together.
 */
using UnityEngine;
using Xunit;

public class PopupTests : SceneTest
{
	private Receiver receiver;

	private void spawn(string prefab, string fields)
	{
		// receiver is null only on a test's first spawn, since xUnit builds a new instance for
		// each test.
		if (receiver == null)
		{
			HideHud();
			receiver = NewReceiver();
		}
		Run("frames 1", "spawn " + prefab + " " + fields, "frames 1");
	}

	[Fact]
	public void UpgradesPopupClosesByButtonAndEscapeWithItsCallback()
	{
		spawn("UpgradesPopup", "closedCallback=onClosed closeCallbackTarget=Receiver");
		Assert.Equal("Upgrades", Text("UpgradesPopup(Clone)/upgradesText"));
		Run("tap UpgradesPopup(Clone)/closeButton", "frames 1");
		Assert.False(Shown("UpgradesPopup(Clone)"));

		spawn("UpgradesPopup", "closedCallback=onClosed closeCallbackTarget=Receiver");
		Run("key Escape", "frames 1");
		Assert.Equal(new[] { "onClosed", "onClosed" }, receiver.calls);
		Assert.False(Shown("UpgradesPopup(Clone)"));
	}

	[Fact]
	public void UpgradesEscapeNeedsItsScreenOnTopAndGoesHomeFromTheSummary()
	{
		spawn("UpgradesPopup", "closedCallback=onClosed closeCallbackTarget=Receiver");
		// With another screen recorded as last, Escape is ignored and no callback fires. A popup
		// opened from the summary loads the game scene on Escape.
		Configuration.lastScreen(FlurryEvents.SCREEN_STORE);
		Run("key Escape", "frames 1");
		Assert.Empty(receiver.calls);
		Assert.True(Shown("UpgradesPopup(Clone)"));

		spawn("UpgradesPopup", "fromSummary=true levelController=LevelController");
		Run("key Escape", "frames 1");
		Assert.Contains("LoadLevel GameScene", Log);
	}

	[Fact]
	public void YesNoPopupAnswersYesNoAndEscapeAsNo()
	{
		spawn("YesNoPopup", "message=Sure? yesCallback=onYes noCallback=onNo callbackTarget=Receiver");
		Assert.Equal("Sure?", Text("YesNoPopup(Clone)/textField"));
		Assert.Equal("Yes", Text("YesNoPopup(Clone)/yesText"));
		Run("tap YesNoPopup(Clone)/yesButton", "frames 1");
		Assert.False(Shown("YesNoPopup(Clone)"));

		// The no button and Escape both answer no, so the calls read yes, no, no.
		spawn("YesNoPopup", "yesCallback=onYes noCallback=onNo callbackTarget=Receiver");
		Run("tap YesNoPopup(Clone)/noButton", "frames 1");
		spawn("YesNoPopup", "yesCallback=onYes noCallback=onNo callbackTarget=Receiver");
		Run("key Escape", "frames 1");
		Assert.Equal(new[] { "onYes", "onNo", "onNo" }, receiver.calls);

		// Without a callback target, Escape still closes the popup.
		spawn("YesNoPopup", "noCallback=onNo");
		Run("key Escape", "frames 1");
		Assert.False(Shown("YesNoPopup(Clone)"));
	}

	[Fact]
	public void FreePopupShowsOfferwallOrRateModeAndClosesWithItsCallback()
	{
		// Closing in offerwall mode leaves SCREEN_FREE as last screen; rate mode leaves
		// SCREEN_SCRATCH_CARD.
		spawn("FreePopup", "closedCallback=onClosed callbackTarget=Receiver");
		Assert.True(Shown("FreePopup(Clone)/offerwalls"));
		Assert.False(Shown("FreePopup(Clone)/rateOptions"));
		Assert.Equal("Free cherries", Text("FreePopup(Clone)/titleText"));
		Run("tap FreePopup(Clone)/closeButton", "frames 1");
		Assert.Equal(FlurryEvents.SCREEN_FREE, Configuration.lastScreen());

		spawn("FreePopup", "isForRate=true closedCallback=onClosed callbackTarget=Receiver");
		Assert.Equal("Social", Text("FreePopup(Clone)/titleText"));
		Assert.False(Shown("FreePopup(Clone)/offerwalls"));
		Run("key Escape", "frames 1");
		Assert.Equal(new[] { "onClosed", "onClosed" }, receiver.calls);
		Assert.Equal(FlurryEvents.SCREEN_SCRATCH_CARD, Configuration.lastScreen());
		Assert.False(Shown("FreePopup(Clone)"));
	}

	[Fact]
	public void StoreItemsLabelTheirQuantityAndShowABonusOnlyAboveZero()
	{
		// cherries1 has no bonus, so its description is hidden; pack1 keeps its description shown
		// but empty.
		spawn("StorePopup", "closedCallback=onClosed callbackTarget=Receiver");
		const string STORE = "StorePopup(Clone)/";
		Assert.Equal("2000 cherries", Text(STORE + "cherries1/fruitsQuantityText"));
		Assert.False(Shown(STORE + "cherries1/description"));
		Assert.Equal("+5000 bonus", Text(STORE + "cherries2/description"));
		Assert.Equal("300 melons", Text(STORE + "melons2/fruitsQuantityText"));
		Assert.Equal("7000 cherries, 40 melons, 10 turbos", Text(STORE + "pack1/fruitsQuantityText"));
		Assert.True(Shown(STORE + "pack1/description"));
		Assert.Equal("", Text(STORE + "pack1/description"));
	}
}
