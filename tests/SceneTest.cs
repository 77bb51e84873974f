using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the host's game scene, with nothing saved, and drives it with the host's
/// commands; the log is what the scene printed.
/// </summary>
public abstract class SceneTest : IDisposable
{
	private readonly StringWriter log = new StringWriter();
	private readonly TextWriter console = Console.Out;

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:1");
		Console.SetOut(log);
		Engine.Reset();
		Configuration.lastScreen(string.Empty);
		AudioListener.volume = 1;
		Application.isEditor = false;
		Application.systemLanguage = SystemLanguage.English;
		SceneBuilder.Build(Scenes.GAME);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Log { get { return log.ToString(); } }

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Execute(line);
	}

	protected static T Get<T>(string path) where T : class
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	protected static string Text(string path)
	{
		return Get<CCText>(path).Text;
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " expected, got " + actual);
	}

	protected static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	/// <summary>
	/// Outside a run the HUD is hidden, so that its Escape does not pause.
	/// </summary>
	protected static void HideHud()
	{
		GameObject.Find("GameHud").SetActive(false);
	}

	protected static Receiver NewReceiver()
	{
		return new GameObject("Receiver").AddComponent<Receiver>();
	}
}

/// <summary>
/// A callback target that records the messages it gets.
/// </summary>
public class Receiver : MonoBehaviour
{
	public readonly List<string> calls = new List<string>();

	void onClosed() { calls.Add("onClosed"); }
	void onYes() { calls.Add("onYes"); }
	void onNo() { calls.Add("onNo"); }
	void onTryAgain() { calls.Add("onTryAgain"); }
}
