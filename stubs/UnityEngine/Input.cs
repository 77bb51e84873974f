// Stand-in for the Unity engine (not Unity's code): input, time, screen, application, logging and
// saved values. The host sets the input; a key or button edge holds for one frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum SystemLanguage { Bulgarian, Catalan, Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Turkish, Unknown }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static bool button;
		private static bool buttonDown;
		private static bool buttonUp;
		private static Touch[] currentTouches;

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		/// <summary>
		/// As on a phone, the first touch is also the mouse: it moves the pointer, Began presses
		/// button 0, Moved and Stationary hold it, Ended and Canceled release it.
		/// </summary>
		public static Touch[] touches
		{
			get { return currentTouches; }
			set
			{
				currentTouches = value;
				if (value.Length == 0)
					return;
				mousePosition = new Vector3(value[0].position.x, value[0].position.y, 0);
				SetMouseButton(value[0].phase != TouchPhase.Ended && value[0].phase != TouchPhase.Canceled);
			}
		}
		public static int touchCount { get { return touches.Length; } }

		internal static void reset()
		{
			keysDown.Clear();
			axes.Clear();
			button = buttonDown = buttonUp = false;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			currentTouches = new Touch[0];
		}

		/// <summary>
		/// Clears the one-frame edges, the touches and the wheel after a frame.
		/// </summary>
		internal static void endFrame()
		{
			keysDown.Clear();
			buttonDown = buttonUp = false;
			currentTouches = new Touch[0];
			axes.Remove("Mouse ScrollWheel");
		}

		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		public static void SetMouseButton(bool down)
		{
			buttonDown = down && !button;
			buttonUp = !down && button;
			button = down;
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && buttonUp; }
		public static bool GetButtonDown(string name) { return name == "Fire1" && buttonDown; }
		public static bool GetButtonUp(string name) { return name == "Fire1" && buttonUp; }

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }

		/// <summary>
		/// The host's fixed step.
		/// </summary>
		public static float deltaTime { get; set; } = 0.02f;
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
	}

	public static class Application
	{
		public static bool isEditor { get; set; }
		public static bool isWebPlayer { get; set; }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data-" + Environment.ProcessId);

		/// <summary>
		/// The scene's objects are destroyed at the end of the frame and the host builds the level.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			Engine.levelToLoad = name;
		}

		/// <summary>
		/// Nothing is rendered, so the screenshot is a blank PNG of the screen's size.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Png.blank(Screen.width, Screen.height));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR " + message);
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void DeleteAll() { values.Clear(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }

		private static T get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
	}
}
