// Stand-in for the iTween tweening plug-in: moves, scales, rotations, shakes, punches and value
// tweens over scaled time, driven by the Hashtable keys the game passes. Written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInCubic, easeOutCubic, easeOutCirc }
	public enum LoopType { loop }

	enum Kind { Move, Scale, Rotate, RotateAdd, Shake, PunchRotation, PunchScale, Value }

	class Tween {
		public Kind kind;
		public Hashtable args;
		public float delay, time, elapsed;
		public bool started, local, loop;
		public EaseType? ease;
		public Vector3 from, to;
	}

	// Runs the tweens of this object; it gets no Update while the object is inactive or destroyed.
	readonly List<Tween> tweens = new List<Tween>();

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.RotateAdd, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, Kind.PunchRotation, args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.PunchScale, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, Kind.Move, Pair("position", position, time)); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Pair("scale", scale, time)); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.Rotate, Pair("rotation", rotation, time)); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.Shake, Pair("amount", amount, time)); }

	/// <summary>Ends every tween running or waiting on the object, leaving it where it is.</summary>
	public static void Stop(GameObject target) {
		iTween runner = target.GetComponent<iTween>();
		if (runner != null) runner.tweens.Clear();
	}

	static Hashtable Pair(string key, Vector3 value, float time) {
		Hashtable h = new Hashtable();
		h.Add(key, value);
		h.Add("time", time);
		return h;
	}

	static void Launch(GameObject target, Kind kind, Hashtable args) {
		// The callers clear and refill their table after the call, so the tween keeps its own copy.
		Tween t = new Tween { kind = kind, args = new Hashtable(args) };
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		t.loop = args.ContainsKey("looptype") && args["looptype"].ToString() == "loop";
		object e = args["easetype"];
		EaseType parsed;
		if (e is EaseType) t.ease = (EaseType)e;
		else if (e is string && Enum.TryParse((string)e, true, out parsed)) t.ease = parsed;
		iTween runner = target.GetComponent<iTween>();
		if (runner == null) runner = target.AddComponent<iTween>();
		runner.tweens.Add(t);
	}

	void Update() {
		foreach (Tween t in tweens.ToArray()) {
			if (!tweens.Contains(t)) continue;
			if (t.delay > 0) {
				t.delay -= Time.deltaTime;
				if (t.delay > 0) continue;
			}
			if (!t.started) Begin(t);
			t.elapsed += Time.deltaTime;
			float p = t.time <= 0 ? 1f : Math.Min(1f, t.elapsed / t.time);
			Apply(t, p);
			if (p < 1f) continue;
			if (t.loop) t.elapsed = 0;
			else tweens.Remove(t);
		}
	}

	// Reads the start values when the tween starts (after its delay); a newer tween of the same
	// kind replaces an older one still running on this object.
	void Begin(Tween t) {
		tweens.RemoveAll(o => o != t && o.started && Group(o.kind) == Group(t.kind));
		t.started = true;
		Transform tr = transform;
		Hashtable a = t.args;
		switch (t.kind) {
		case Kind.Move:
			t.from = t.local ? tr.localPosition : tr.position;
			t.to = Target(a, "position", t.from);
			break;
		case Kind.Scale:
			t.from = tr.localScale;
			t.to = Target(a, "scale", t.from);
			break;
		case Kind.Rotate:
			t.from = tr.localEulerAngles;
			Vector3 r = Target(a, "rotation", t.from);
			t.to = new Vector3(t.from.x + Turn(t.from.x, r.x), t.from.y + Turn(t.from.y, r.y), t.from.z + Turn(t.from.z, r.z));
			break;
		case Kind.RotateAdd:
			t.from = tr.localEulerAngles;
			Vector3 add = Target(a, "amount", Vector3.zero);
			t.to = new Vector3(t.from.x + add.x, t.from.y + add.y, t.from.z + add.z);
			break;
		case Kind.Shake:
			t.from = tr.localPosition;
			t.to = Target(a, "amount", Vector3.zero);
			break;
		case Kind.PunchRotation:
			t.from = tr.localEulerAngles;
			t.to = Target(a, "amount", Vector3.zero);
			break;
		case Kind.PunchScale:
			t.from = tr.localScale;
			t.to = Target(a, "amount", Vector3.zero);
			break;
		case Kind.Value:
			t.from = new Vector3(Convert.ToSingle(a["from"]), 0, 0);
			t.to = new Vector3(Convert.ToSingle(a["to"]), 0, 0);
			break;
		}
	}

	void Apply(Tween t, float p) {
		Transform tr = transform;
		float e = Ease(t.ease, p);
		Vector3 lerp = new Vector3(t.from.x + (t.to.x - t.from.x) * e, t.from.y + (t.to.y - t.from.y) * e, t.from.z + (t.to.z - t.from.z) * e);
		// Shakes and punches fade out and land exactly on the start value.
		float wave = p >= 1f ? 0f : (float)(Math.Sin(p * Math.PI * 6) * (1 - p));
		Vector3 punch = p >= 1f ? t.from : new Vector3(t.from.x + t.to.x * wave, t.from.y + t.to.y * wave, t.from.z + t.to.z * wave);
		switch (t.kind) {
		case Kind.Move:
			if (t.local) tr.localPosition = lerp; else tr.position = lerp;
			break;
		case Kind.Scale:
			tr.localScale = lerp;
			break;
		case Kind.Rotate:
		case Kind.RotateAdd:
			tr.localEulerAngles = lerp;
			break;
		case Kind.Shake:
			float f = 1 - p;
			tr.localPosition = p >= 1f ? t.from : new Vector3(t.from.x + UnityEngine.Random.Range(-t.to.x, t.to.x) * f, t.from.y + UnityEngine.Random.Range(-t.to.y, t.to.y) * f, t.from.z + UnityEngine.Random.Range(-t.to.z, t.to.z) * f);
			break;
		case Kind.PunchRotation:
			tr.localEulerAngles = punch;
			break;
		case Kind.PunchScale:
			tr.localScale = punch;
			break;
		case Kind.Value:
			float value = p >= 1f ? t.to.x : lerp.x;
			object target = t.args["onupdatetarget"];
			GameObject go = target is GameObject ? (GameObject)target : gameObject;
			if (t.args.ContainsKey("onupdate")) go.SendMessage((string)t.args["onupdate"], value);
			break;
		}
	}

	static int Group(Kind k) {
		return k == Kind.RotateAdd ? (int)Kind.Rotate : (int)k;
	}

	// A Vector3 under key, else the base value; the x, y and z keys then replace single axes.
	static Vector3 Target(Hashtable a, string key, Vector3 start) {
		Vector3 v = a[key] is Vector3 ? (Vector3)a[key] : start;
		if (a.ContainsKey("x")) v.x = Convert.ToSingle(a["x"]);
		if (a.ContainsKey("y")) v.y = Convert.ToSingle(a["y"]);
		if (a.ContainsKey("z")) v.z = Convert.ToSingle(a["z"]);
		return v;
	}

	// The shortest signed turn from one angle to another, in degrees.
	static float Turn(float from, float to) {
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	// Without an easetype key the tween eases out exponentially.
	static float Ease(EaseType? ease, float p) {
		if (p >= 1f) return 1f;
		switch (ease) {
		case EaseType.linear: return p;
		case EaseType.easeInCubic: return p * p * p;
		case EaseType.easeOutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
		case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (p - 1) * (p - 1));
		default: return 1 - (float)Math.Pow(2, -10 * p);
		}
	}
}
