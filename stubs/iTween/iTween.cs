// Stand-in for the iTween plug-in: ValueTo, MoveTo, MoveAdd, MoveFrom and Stop with the hashtable
// keys the scripts pass. The tween lives as a component on its target, moves its value each frame
// and sends onupdate/oncomplete by name, as the plug-in does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeInOutExpo }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Value, Move }

	Kind kind;
	Hashtable args;
	GameObject target;
	float duration, delay, elapsed;
	bool forward = true, local;
	object from, to;
	Vector3 start, end;
	LoopType loop;
	EaseType ease;

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value).SetValues(args["from"], args["to"]);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Move);
		t.start = t.Position;
		t.end = Axes(args, t.start, false);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Move);
		t.start = t.Position;
		t.end = Axes(args, t.start, true);
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Move);
		t.end = t.Position;
		t.start = Axes(args, t.end, false);
		t.Position = t.start;
	}

	/// <summary>Ends every tween on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.target = target;
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		// Real iTween defaults to easeOutExpo when no easetype is given, while this stub uses
		// easeInOutExpo.
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeInOutExpo;
		return t;
	}

	void SetValues(object f, object t) { from = f; to = t; }

	static Vector3 Axes(Hashtable args, Vector3 basis, bool add)
	{
		Vector3 v = basis;
		if (args.ContainsKey("x")) v.x = (add ? basis.x : 0) + Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = (add ? basis.y : 0) + Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = (add ? basis.z : 0) + Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Position
	{
		get { return local ? target.transform.localPosition : target.transform.position; }
		set { if (local) target.transform.localPosition = value; else target.transform.position = value; }
	}

	void Update()
	{
		if (delay > 0) { delay -= Time.deltaTime; return; }
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(Ease(forward ? t : 1f - t));
		if (elapsed < duration) return;
		if (loop == LoopType.none)
		{
			Destroy(this);
			if (args.ContainsKey("oncomplete"))
			{
				GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
				receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		elapsed = 0;
		if (loop == LoopType.pingPong) forward = !forward;
	}

	void Apply(float p)
	{
		if (kind == Kind.Move) { Position = start + (end - start) * p; return; }
		// Only numbers are tweened in this stub. Real iTween's ValueTo also handles Vector2,
		// Vector3, Color and Rect.
		float a = Convert.ToSingle(from), b = Convert.ToSingle(to);
		float value = a + (b - a) * p;
		if (args.ContainsKey("onupdate"))
		{
			GameObject receiver = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : target;
			receiver.SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
		}
	}

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.easeInBack:
				const float s = 1.70158f;
				return p * p * ((s + 1) * p - s);
			case EaseType.easeInOutExpo:
				if (p <= 0 || p >= 1) return p;
				return p < 0.5f ? Mathf.Pow(2, 20 * p - 10) / 2 : (2 - Mathf.Pow(2, -20 * p + 10)) / 2;
			default:
				return p;
		}
	}
}
