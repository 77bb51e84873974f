// Stand-in for the iTween plug-in (own code, written from its callers in src/): each tween is a
// component on the tweened object that advances with Time.deltaTime through its ease, lands on its
// end value, removes itself and sends oncomplete.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private enum Kind { Scale, Move, Value }

	private Kind kind;
	private Hashtable args;
	private Vector3 from;
	private Vector3 to;
	private float duration;
	private float delay;
	private float elapsed;
	private bool finished;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Sets the given scale at once and tweens back to the object's own.
	/// </summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Hashtable a = lowerKeys(args);
		Vector3 own = target.transform.localScale;
		Vector3 start = components(a, own);
		target.transform.localScale = start;
		launch(target, Kind.Scale, a, start, own);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Hashtable a = lowerKeys(args);
		Vector3 own = target.transform.localScale;
		launch(target, Kind.Scale, a, own, components(a, own));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Hashtable a = lowerKeys(args);
		Vector3 own = isLocal(a) ? target.transform.localPosition : target.transform.position;
		launch(target, Kind.Move, a, own, components(a, own));
	}

	/// <summary>
	/// Tweens a float from "from" to "to" and sends it to onupdate each frame.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Hashtable a = lowerKeys(args);
		launch(target, Kind.Value, a, new Vector3(number(a["from"]), 0, 0), new Vector3(number(a["to"]), 0, 0));
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponentsInChildren<iTween>().Where(t => t.gameObject == target))
		{
			tween.finished = true;
			Destroy(tween);
		}
	}

	public static int Count(GameObject target)
	{
		return target.GetComponentsInChildren<iTween>().Count(t => t.gameObject == target && !t.finished);
	}

	/// <summary>
	/// args has its keys lowered already.
	/// </summary>
	private static void launch(GameObject target, Kind kind, Hashtable args, Vector3 from, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = from;
		tween.to = to;
		tween.duration = tween.args.ContainsKey("time") ? number(tween.args["time"]) : 1f;
		tween.delay = tween.args.ContainsKey("delay") ? number(tween.args["delay"]) : 0f;
	}

	private static Hashtable lowerKeys(Hashtable args)
	{
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args)
			lower[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return lower;
	}

	private static float number(object value)
	{
		return Convert.ToSingle(value);
	}

	private static bool isLocal(Hashtable a)
	{
		return a.ContainsKey("islocal") && (bool)a["islocal"];
	}

	private static Vector3 components(Hashtable a, Vector3 own)
	{
		return new Vector3(
			a.ContainsKey("x") ? number(a["x"]) : own.x,
			a.ContainsKey("y") ? number(a["y"]) : own.y,
			a.ContainsKey("z") ? number(a["z"]) : own.z);
	}

	private static float ease(string type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case "easeInBack":
				return t * t * ((s + 1) * t - s);
			case "easeOutBack":
				t -= 1;
				return t * t * ((s + 1) * t + s) + 1;
			case "easeOutElastic":
				if (t <= 0 || t >= 1)
					return t <= 0 ? 0 : 1;
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075f) * 2 * Math.PI / 0.3f) + 1);
			// Unknown and missing ease types move linearly here, while iTween itself defaults to
			// easeOutExpo and offers many more curves.
			default:
				return t;
		}
	}

	private void Update()
	{
		if (finished)
			return;
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		float k = t >= 1 ? 1 : ease((string)args["easetype"], t);
		Vector3 v = from + (to - from) * k;
		if (kind == Kind.Scale)
			transform.localScale = v;
		else if (kind == Kind.Move && isLocal(args))
			transform.localPosition = v;
		else if (kind == Kind.Move)
			transform.position = v;
		else
			send("onupdate", v.x);
		if (t >= 1)
		{
			finished = true;
			Destroy(this);
			send("oncomplete", null);
		}
	}

	private void send(string callback, object value)
	{
		if (!args.ContainsKey(callback))
			return;
		GameObject target = (GameObject)args[callback + "target"] ?? gameObject;
		if (value == null)
			target.SendMessage((string)args[callback]);
		else
			target.SendMessage((string)args[callback], value);
	}
}
