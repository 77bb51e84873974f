/*
 * Feeds mouse, touch, key, axis and tilt commands to the scene and checks what they drive: swipe
 * and keyboard events, cursor helpers, tilt filtering and the scroll list. Event handlers attach
 * to static events, so each is detached after its commands run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Swipe = SwipeDetect.SwipeDirection;

public class InputTests : SceneTest
{
	/// <summary>
	/// Runs one frame before the commands. It detaches in finally, so a failing command leaves no
	/// handler on the static event for later tests.
	/// </summary>
	private List<Swipe> swipes(params string[] commands)
	{
		List<Swipe> seen = new List<Swipe>();
		Action<Swipe> record = seen.Add;
		SwipeDetect.swipeEvent += record;
		try
		{
			Run("frames 1");
			Run(commands);
		}
		finally
		{
			SwipeDetect.swipeEvent -= record;
		}
		return seen;
	}

	[Fact]
	public void MouseAndTouchSwipesRaiseSwipeEvents()
	{
		Assert.Equal(new[] { Swipe.Up, Swipe.Right }, swipes(
			"move 300 300", "press", "move 300 400", "release",
			"touch Began 100 500", "touch Moved 200 500", "touch Ended 200 500"));
	}

	[Fact]
	public void SwipesKeepToTheComfortZoneAndTimeLimitAndComeOncePerPress()
	{
		// A diagonal drag of 120 by 200 px gives no swipe, and neither does a press held 30
		// frames; a drag that passes the threshold twice gives one.
		Assert.Empty(swipes("move 300 300", "press", "move 420 500", "release"));
		Assert.Empty(swipes("move 300 300", "press", "frames 30", "move 300 400", "release"));
		Assert.Equal(new[] { Swipe.Up }, swipes("move 300 300", "press", "move 300 400", "move 300 500", "release"));
		Assert.Equal(new[] { Swipe.Down }, swipes("move 300 300", "press", "move 300 200", "release"));
		// A 20 px vertical drift does not stop a leftward touch swipe.
		Assert.Equal(new[] { Swipe.Left }, swipes("touch Began 300 300", "touch Moved 200 280", "touch Ended 200 280"));
	}

	[Fact]
	public void KeysRaiseKeyboardEvents()
	{
		List<Swipe> seen = new List<Swipe>();
		Action<Swipe> record = seen.Add;
		KeyboardControl.keyboardEvent += record;
		// Five keys give four events, so one of these keys raises none.
		Run("key RightArrow", "key LeftArrow", "key Space", "key UpArrow", "key DownArrow");
		KeyboardControl.keyboardEvent -= record;
		Assert.Equal(new[] { Swipe.Right, Swipe.Left, Swipe.Up, Swipe.None }, seen);
	}

	[Fact]
	public void CursorGivesEdgesPerFrameDeltaRayAndWheel()
	{
		Camera hudCam = Utils.getCamera("HudCam");
		Run("frames 1", "move 100 100", "press");
		Assert.Equal(CursorUtils.HitState.Down, CursorUtils.hitState());
		Run("frames 1");
		Assert.Equal(CursorUtils.HitState.DownNoChange, CursorUtils.hitState());

		// The delta covers only the last move, 120 to 140, not the 40 px since the press.
		Run("move 100 120", "move 100 140");
		Near(new Vector3(0, 20, 0), CursorUtils.deltaPosition());
		Near(new Vector3(100, 140, 0), CursorUtils.cursorPositionPx());
		Near(hudCam.ScreenToWorldPoint(new Vector3(100, 140, 10)), CursorUtils.cursorPosition3D(10, hudCam));
		Vector3 onScreen = hudCam.WorldToScreenPoint(CursorUtils.ray(hudCam).origin);
		Near(new Vector3(100, 140, 0), new Vector3(onScreen.x, onScreen.y, 0));

		Run("release");
		Assert.Equal(CursorUtils.HitState.Up, CursorUtils.hitState());
		Run("frames 1");
		Assert.Equal(CursorUtils.HitState.UpNoChange, CursorUtils.hitState());
		// With nothing pressed, the ray has no direction.
		Assert.Equal(Vector3.zero, CursorUtils.ray(hudCam).direction);

		Run("touch Began 50 60");
		Assert.Equal(CursorUtils.HitState.Down, CursorUtils.hitState());
		Run("touch Ended 50 60");
		Assert.Equal(CursorUtils.HitState.Up, CursorUtils.hitState());

		// 0.1 of wheel comes out as −20 px of delta, a scale of −200.
		Run("axis wheel 0.1");
		Assert.Equal(-20f, CursorUtils.deltaPosition().y, 3);
	}

	[Fact]
	public void TiltReadsAxesInTheEditorAndFiltersTheAccelerometerOnADevice()
	{
		// In the editor the axes are read directly; (1, 1) is normalized unless false is passed.
		Run("editor on", "axis Horizontal 0.6", "axis Vertical 0.8");
		Near(new Vector3(0.6f, 0.8f, 0), TiltUtils.tiltDirection());
		Run("axis Horizontal 1", "axis Vertical 1");
		Near(new Vector3(1, 1, 0).normalized, TiltUtils.tiltDirection());
		Near(new Vector3(1, 1, 0), TiltUtils.tiltDirection(false));

		// On a device the filter moves 0.1 of the way to the reading each frame: 0 + 0.1 × 1 =
		// 0.1, then 0.1 + 0.1 × 0.9 = 0.19.
		Run("editor off", "tilt 1 1 0");
		Near(new Vector3(0.1f, 0.1f, 0), TiltUtils.tiltDirection());
		Run("frames 1");
		Near(new Vector3(0.19f, 0.19f, 0), TiltUtils.tiltDirection());
	}

	[Fact]
	public void ScrollerFollowsTheDragSlidesOnAndStaysOnScreen()
	{
		// A list placed at 2 settles at 0.5. An 80 px drag moves it 1.2, or 0.015 per pixel. After
		// release it slides on and stops at 8, and a long drag down brings it back to 0.5.
		Transform list = GameObject.Find("ScrollList").transform;
		list.position = new Vector3(0, 2, 0);
		Run("frames 2");
		Assert.Equal(0.5f, list.position.y, 3);

		Run("move 320 300", "press", "move 320 340", "move 320 380");
		Assert.Equal(1.7f, list.position.y, 3);
		Run("release", "frames 1");
		Assert.Equal(2.9f, list.position.y, 2);
		Run("frames 1");
		Assert.True(list.position.y > 2.9f);

		Run("frames 300");
		Assert.Equal(8f, list.position.y, 3);
		Run("move 320 380", "press", "move 320 100", "move 320 -200", "release", "frames 300");
		Assert.Equal(0.5f, list.position.y, 3);
	}
}
