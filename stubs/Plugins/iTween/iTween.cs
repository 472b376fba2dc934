// Stand-in for the iTween tweening plug-in: each tween is an iTween component on the tweened object that
// runs over game time, linearly (ease types are accepted and ignored), applies the end value and sends
// onstart / onupdate / oncomplete by name to their *target object (default: the tweened object).
// A looping tween never completes; a disabled or destroyed iTween component stops.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeOutCubic, easeInQuint, easeInBack, easeOutBack, easeOutElastic }

	public enum LoopType { pingPong }

	enum Kind { Move, Scale, Value }

	Hashtable args;
	Kind kind;
	bool isLocal, looping, started, fromGiven;
	float delay, time, elapsed;
	Vector3 start, end;
	float startValue, endValue;

	/// <summary>Pairs of key and value; keys are kept in lower case ("easeType" and "easetype" are one key).</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (var i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }

	/// <summary>Jumps to the given values at once and tweens back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }

	/// <summary>Tweens a number from "from" to "to", sending it with onupdate each frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.kind = kind;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.isLocal = args["islocal"] is bool local && local;
		tween.looping = args.ContainsKey("looptype");
		if (from)
		{
			tween.fromGiven = true;
			tween.end = tween.Current();
			tween.start = tween.Target(tween.end);
			tween.Apply(tween.start);
		}
	}

	static float Number(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	void Update()
	{
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			if (delay > 0f) return;
		}
		if (!started) Begin();
		elapsed += Time.deltaTime;
		var t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		if (kind == Kind.Value)
			Send("onupdate", Mathf.Lerp(startValue, endValue, t));
		else
		{
			Apply(Vector3.Lerp(start, end, t));
			Send("onupdate", null);
		}
		if (t < 1f) return;
		if (looping)
		{
			// ping-pong: the next leg runs back from the end to the start
			var value = startValue;
			startValue = endValue;
			endValue = value;
			var position = start;
			start = end;
			end = position;
			elapsed = 0f;
			return;
		}
		Send("oncomplete", null);
		Destroy(this);
	}

	/// <summary>Sends onstart, then takes the values to tween between (onstart may move the object first).</summary>
	void Begin()
	{
		started = true;
		Send("onstart", null);
		if (kind == Kind.Value)
		{
			startValue = Number(args, "from", 0f);
			endValue = Number(args, "to", 0f);
		}
		else if (!fromGiven)
		{
			start = Current();
			end = Target(start);
		}
	}

	Vector3 Current()
	{
		if (kind == Kind.Scale) return transform.localScale;
		return isLocal ? transform.localPosition : transform.position;
	}

	void Apply(Vector3 value)
	{
		if (kind == Kind.Scale) transform.localScale = value;
		else if (isLocal) transform.localPosition = value;
		else transform.position = value;
	}

	/// <summary>The "scale" or "position" vector if given, else the current one, with "x", "y", "z" put in.</summary>
	Vector3 Target(Vector3 current)
	{
		var key = kind == Kind.Scale ? "scale" : "position";
		var value = args.ContainsKey(key) ? (Vector3)args[key] : current;
		value.x = Number(args, "x", value.x);
		value.y = Number(args, "y", value.y);
		value.z = Number(args, "z", value.z);
		return value;
	}

	void Send(string key, object value)
	{
		var method = args[key] as string;
		if (method == null) return;
		var target = args[key + "target"] as GameObject ?? gameObject;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
