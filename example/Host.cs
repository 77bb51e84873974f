// The host: does Unity's part. It builds the game scene, then reads commands from standard input,
// one a line, and runs frames at a fixed step. README.md lists the commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Resets the engine and builds the scene, then hands each input line to Execute until input
	/// ends or the trimmed line is "quit". A failing command is logged and the loop goes on, so one
	/// bad line never ends the session.
	/// </summary>
	public static void Main()
	{
		Engine.Reset();
		SceneBuilder.Build(Scenes.GAME);
		// What the missing gameplay would listen to
		SwipeDetect.swipeEvent += swipe => Debug.Log("swipeEvent " + swipe);
		KeyboardControl.keyboardEvent += swipe => Debug.Log("keyboardEvent " + swipe);
		GPULoader.donePreloadingEvent += () => Debug.Log("donePreloadingEvent");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Execute(line);
			}
			catch (Exception e)
			{
				// GetBaseException unwraps the TargetInvocationException that MethodInfo.Invoke
				// adds in "call", so the logged message is the one the game code threw.
				Debug.Log("cannot run \"" + line + "\": " + e.GetBaseException().Message);
			}
		}
	}

	/// <summary>
	/// Runs one command. Each input command runs one frame, so its edges reach the scripts.
	/// </summary>
	public static void Execute(string line)
	{
		// Splitting drops empty entries, so "move  10   20" still gives three words; blank lines
		// and lines starting with "#" return before any frame runs.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		// Cases that break fall through to the single frame at the end; cases that return leave
		// time where it was.
		switch (w[0])
		{
			case "frames":
				// Runs exactly the count given and no extra frame, so "frames 0" runs none.
				frames(int.Parse(w[1]));
				return;
			case "key":
				// Enum.Parse is case-sensitive here, so the key must be written as the KeyCode
				// member is.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				break;
			case "move":
				Input.mousePosition = new Vector3(number(w[1]), number(w[2]), 0);
				break;
			case "press":
			case "release":
				// Only sets the button state; the frame after the switch is where scripts see the
				// press or release edge.
				Input.SetMouseButton(w[0] == "press");
				break;
			case "tap":
				// Projects the object's world position through HudCam to screen space and presses
				// there, runs one frame, releases, and the closing frame delivers the release, so
				// a tap costs two frames.
				Input.mousePosition = Utils.getCamera("HudCam").WorldToScreenPoint(find(w[1]).transform.position);
				Input.SetMouseButton(true);
				frames(1);
				Input.SetMouseButton(false);
				break;
			case "touch":
				// Installs one touch. A delta is set only when both of its numbers are given (six
				// words); "touch Moved 10 20 3" gets a zero delta.
				Input.touches = new[] { new Touch {
					phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[1]),
					position = new Vector2(number(w[2]), number(w[3])),
					deltaPosition = w.Length > 5 ? new Vector2(number(w[4]), number(w[5])) : Vector2.zero,
					deltaTime = Time.deltaTime } };
				break;
			case "tilt":
				Input.acceleration = new Vector3(number(w[1]), number(w[2]), number(w[3]));
				break;
			case "axis":
				// "wheel" is shorthand for the scroll axis; any other axis name passes through
				// unchanged.
				Input.SetAxis(w[1] == "wheel" ? "Mouse ScrollWheel" : w[1], number(w[2]));
				break;
			case "editor":
				// Any word other than "on" turns editor mode off.
				Application.isEditor = w[1] == "on";
				break;
			case "background":
			case "foreground":
				Engine.ApplicationPause(w[0] == "background");
				break;
			case "pref":
				// With only a key, prints it. Otherwise the first parse that succeeds picks the
				// type: "pref x 3" stores int 3, "pref x 3.5" float 3.5, "pref name Big Bug" the
				// string "Big Bug".
				if (w.Length == 2)
				{
					Debug.Log(w[1] + " = " + savedValue(w[1]));
					return;
				}
				int i;
				float f;
				if (int.TryParse(w[2], out i))
					PlayerPrefs.SetInt(w[1], i);
				else if (float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
					PlayerPrefs.SetFloat(w[1], f);
				else
					PlayerPrefs.SetString(w[1], string.Join(" ", w.Skip(2)));
				return;
			case "lang":
				Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), w[1]);
				return;
			case "spawn":
				// The prefab is looked up by its component type name. Each later word is
				// name=value, split at the first '='; a word without '=' makes Substring throw,
				// which Main logs.
				GameObject spawned = (GameObject)UnityEngine.Object.Instantiate(SceneBuilder.prefabs[w[1]]);
				foreach (string pair in w.Skip(2))
					setField(spawned, pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
				Debug.Log("spawned " + spawned.name);
				return;
			case "set":
				// The value is the rest of the line, so it may contain spaces.
				setField(find(w[1]), w[2], string.Join(" ", w.Skip(3)));
				return;
			case "send":
				// A fourth word is converted by value() before sending; any words after it are
				// ignored.
				if (w.Length > 3)
					find(w[1]).SendMessage(w[2], value(w[3]));
				else
					find(w[1]).SendMessage(w[2]);
				return;
			case "call":
				// Takes the first public static method of that name whose parameter count equals
				// the words left, so an overload with the same count is never reached; each word
				// is converted by argument().
				MethodInfo method = gameType(w[1]).GetMethods().First(m => m.Name == w[2] && m.IsStatic && m.GetParameters().Length == w.Length - 3);
				object[] args = method.GetParameters().Select((p, n) => argument(gameType(w[1]), p.ParameterType, w[n + 3])).ToArray();
				Debug.Log(w[1] + "." + w[2] + " = " + format(method.Invoke(null, args)));
				return;
			case "gizmos":
				foreach (var gizmo in Gizmos.lines)
					Debug.Log("line " + gizmo.Key + " from " + gizmo.Value[0] + " to " + gizmo.Value[1]);
				return;
			case "show":
				// With a field name, a name that matches no active object is read as a type and
				// its static field is shown; otherwise the field comes from the first component on
				// that object declaring it. With no field name, the object's subtree is dumped.
				if (w.Length > 2 && GameObject.Find(w[1]) == null)
					Debug.Log(w[1] + "." + w[2] + " = " + format(gameType(w[1]).GetField(w[2]).GetValue(null)));
				else if (w.Length > 2)
				{
					Component owner = ownerOf(find(w[1]), w[2]);
					Debug.Log(w[1] + "." + w[2] + " = " + format(owner.GetType().GetField(w[2]).GetValue(owner)));
				}
				else
					show(find(w[1]), "");
				return;
			default:
				Debug.Log("unknown command: " + w[0]);
				return;
		}
		// The one frame every breaking command costs.
		frames(1);
	}

	private static void frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	private static float number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Tries int, then invariant float, then bool, and otherwise keeps the text: "3" gives int 3,
	/// "3.0" float 3, "true" bool, "yes" the string.
	/// </summary>
	private static object value(string s)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(s, out i))
			return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		if (bool.TryParse(s, out b))
			return b;
		return s;
	}

	/// <summary>
	/// Answers "not set" for an absent key; otherwise a float read that is not NaN wins, then the
	/// string, and the int when the string comes back null.
	/// </summary>
	private static string savedValue(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return "not set";
		float f = PlayerPrefs.GetFloat(key, float.NaN);
		if (!float.IsNaN(f))
			return f.ToString(CultureInfo.InvariantCulture);
		return PlayerPrefs.GetString(key, null) ?? PlayerPrefs.GetInt(key).ToString();
	}

	private static Type gameType(string name)
	{
		// The name must be the full type name in the assembly that holds GameHud; throwOnError
		// makes an unknown name throw.
		return typeof(GameHud).Assembly.GetType(name, true);
	}

	/// <summary>
	/// An argument of a type that text does not give is the static field of that name on the type.
	/// </summary>
	private static object argument(Type owner, Type type, string text)
	{
		// For a float parameter, "2" becomes int 2 in value() and then 2f through ChangeType; a
		// non-primitive parameter such as the type itself takes e.g. "instance" as a static field
		// name.
		if (type.IsEnum)
			return Enum.Parse(type, text);
		if (type == typeof(string))
			return text;
		if (type.IsPrimitive)
			return Convert.ChangeType(value(text), type, CultureInfo.InvariantCulture);
		return owner.GetField(text).GetValue(null);
	}

	/// <summary>
	/// Strings print whole even though they are enumerable; DictionaryEntry items from a Hashtable
	/// print as key=value; other sequences recurse inside brackets, so a string[] of "a" and "b"
	/// prints "[a, b]".
	/// </summary>
	private static string format(object v)
	{
		if (v == null)
			return "null";
		if (v is DictionaryEntry)
			return ((DictionaryEntry)v).Key + "=" + format(((DictionaryEntry)v).Value);
		if (v is string || !(v is IEnumerable))
			return v.ToString();
		return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(format)) + "]";
	}

	private static GameObject find(string path)
	{
		// GameObject.Find sees only active objects and accepts "Parent/Child" paths, so nothing
		// under the inactive Prefabs root can be named here.
		GameObject go = GameObject.Find(path);
		if (go == null)
			throw new ArgumentException("no active object " + path);
		return go;
	}

	/// <summary>
	/// The first component of go that has the public field.
	/// </summary>
	private static Component ownerOf(GameObject go, string field)
	{
		// The children search is filtered back to go's own components, so a child's field never
		// matches.
		Component owner = go.GetComponentsInChildren<Component>().FirstOrDefault(c => c.gameObject == go && c.GetType().GetField(field) != null);
		if (owner == null)
			throw new ArgumentException("no field " + field + " on " + go.name);
		return owner;
	}

	/// <summary>
	/// An object field takes the path of an active object.
	/// </summary>
	private static void setField(GameObject go, string field, string text)
	{
		Component owner = ownerOf(go, field);
		FieldInfo f = owner.GetType().GetField(field);
		object v;
		// A GameObject field takes an active object by path, a Component field the first matching
		// component on that object or below, a string field the raw text, and any other field
		// value() then ChangeType: "7" into a float field gives 7f.
		if (f.FieldType == typeof(GameObject))
			v = find(text);
		else if (typeof(Component).IsAssignableFrom(f.FieldType))
			v = find(text).GetComponentsInChildren<Component>().First(f.FieldType.IsInstanceOfType);
		else if (f.FieldType == typeof(string))
			v = text;
		else
			v = Convert.ChangeType(value(text), f.FieldType, CultureInfo.InvariantCulture);
		f.SetValue(owner, v);
	}

	private static void show(GameObject go, string indent)
	{
		// Prints name, an inactive flag and world position, then any text and materials; _Cutoff
		// shows with two decimals only when nonzero, and children follow indented two more spaces.
		string line = indent + go.name + (go.activeSelf ? "" : " (inactive)") + " at " + go.transform.position;
		CCText ccText = go.GetComponent<CCText>();
		if (ccText != null)
			line += " text=\"" + ccText.Text + "\" font=" + ccText.Font;
		if (go.GetComponent<TextMesh>() != null)
			line += " text=\"" + go.GetComponent<TextMesh>().text + "\"";
		if (go.GetComponent<GUIText>() != null)
			line += " text=\"" + go.GetComponent<GUIText>().text + "\"";
		if (go.renderer != null)
			line += " materials=" + string.Join(",", go.renderer.materials.Select(m => m == null ? "none" : m.name + (m.GetFloat("_Cutoff") != 0 ? "(_Cutoff " + m.GetFloat("_Cutoff").ToString("F2", CultureInfo.InvariantCulture) + ")" : "")));
		Debug.Log(line);
		foreach (Transform child in go.transform)
			show(child.gameObject, indent + "  ");
	}
}
