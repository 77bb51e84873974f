/*
 * Checks scene objects driven mostly by frames: a spinning ring, GPULoader preloading, gizmo
 * vectors and the OpenUDIDDemo. GPULoader reports through a static event. preloadsDone counts that
 * event over the given commands and then detaches.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneObjectTests : SceneTest
{
	/// <summary>
	/// Gives the angle of the local x–z position in degrees, moved into 0 to 360. For example, an
	/// atan2 of −90° gives (−90 + 360) % 360 = 270.
	/// </summary>
	private static float angle(Transform t)
	{
		return (float)(Math.Atan2(t.localPosition.z, t.localPosition.x) * 180 / Math.PI + 360) % 360;
	}

	[Fact]
	public void SpinningObjectsStandEvenlyOnTheRingAndTurn()
	{
		// Seven items sit at radius 2, spaced 360/7 apart from 2°. Reaching 2° after one frame and
		// 22° after eleven fits a turn of 2° a frame.
		Run("frames 1");
		Transform[] items = GameObject.Find("SpinningRing").transform.Cast<Transform>().ToArray();
		Assert.Equal(7, items.Length);
		for (int i = 0; i < 7; i++)
		{
			Assert.Equal(2f, new Vector3(items[i].localPosition.x, 0, items[i].localPosition.z).magnitude, 3);
			Assert.Equal((2 + i * 360f / 7) % 360, angle(items[i]), 2);
		}
		Run("frames 10");
		Assert.Equal(22f, angle(items[0]), 2);
	}

	private static int preloadsDone(params string[] commands)
	{
		int done = 0;
		Action count = () => done++;
		GPULoader.donePreloadingEvent += count;
		try
		{
			Run(commands);
		}
		finally
		{
			GPULoader.donePreloadingEvent -= count;
		}
		return done;
	}

	[Fact]
	public void GpuLoaderPreloadsEachObjectOnceThenReportsAndGoes()
	{
		Camera gpuCam = Utils.getCamera("GpuCam");
		// Nothing is reported two frames after preloadGPU; it reports once three frames later,
		// after three renders, with the camera target cleared.
		Assert.Equal(0, preloadsDone("frames 1", "send GPULoader preloadGPU", "frames 2"));
		Assert.Equal(1, preloadsDone("frames 3"));
		Assert.Equal(3, gpuCam.renderCount);
		Assert.Null(gpuCam.targetTexture);
		Assert.False(Shown("Preload1"));
		Assert.True(Shown("Preload2"));
		Assert.False(Shown("GPULoader"));
	}

	[Fact]
	public void ASecondGpuLoaderPreloadsWithItsOwnTarget()
	{
		// A second loader with its own array reports once and leaves the scene's GPULoader in
		// place.
		GPULoader second = new GameObject("SecondLoader").AddComponent<GPULoader>();
		second.gpuCam = Utils.getCamera("GpuCam");
		second.preloadArray = new[] { GameObject.Find("Preload0") };
		Assert.Equal(1, preloadsDone("frames 1", "send SecondLoader preloadGPU", "frames 2"));
		Assert.True(Shown("GPULoader"));
	}

	[Fact]
	public void GpuLoaderLightweightReportsAtOnce()
	{
		// The lightweight path reports within the same command and renders nothing.
		GameObject.Find("Preload0/Mesh").renderer.material.mainTexture = null;
		Assert.Equal(1, preloadsDone("frames 1", "send GPULoader preloadGPULightweight"));
		Assert.Equal(0, Utils.getCamera("GpuCam").renderCount);
		Assert.False(Shown("Preload1"));
		Run("frames 1");
		Assert.False(Shown("GPULoader"));
	}

	[Fact]
	public void SampleVectorsDrawLocalAxesLongAndWorldAxesShortAndDarker()
	{
		// Each entry pairs a colour with a line. The world axes are half length and 0.5 darker.
		Run("frames 1");
		Assert.Equal(6, Gizmos.lines.Count);
		Near(new Vector3(0, 2, 0), Gizmos.lines[0].Value[1]);
		Near(new Vector3(0, 1, 0), Gizmos.lines[1].Value[1]);
		Assert.Equal(0.5f, Gizmos.lines[1].Key.g, 3);
		Near(new Vector3(2, 0, 0), Gizmos.lines[2].Value[1]);
		Near(new Vector3(0, 0, 1), Gizmos.lines[3].Value[1]);
		Near(new Vector3(0, 0, -2), Gizmos.lines[4].Value[1]);
		Assert.Equal(Color.red.r - 0.5f, Gizmos.lines[5].Key.r, 3);
	}

	[Fact]
	public void OpenUdidDemoShowsTheIdAndOptsOutAndIn()
	{
		Run("frames 1");
		string shown = Get<GUIText>("OpenUDIDDemo").text;
		string id = shown.Substring(shown.Length - 40);
		Assert.Matches("^My iOS Device's Open UDID: +[0-9a-f]{40}$", shown);

		// Opting out shows 40 zeros; opting back in restores the id read before.
		Run("move 20 918", "press", "release");
		Assert.Equal("My iOS Device's Open UDID after opting out:   " + new string('0', 40), Get<GUIText>("OpenUDIDDemo").text);
		Run("move 20 894", "press", "release");
		Assert.Equal("My iOS Device's Open UDID after opting in:   " + id, Get<GUIText>("OpenUDIDDemo").text);
	}
}
