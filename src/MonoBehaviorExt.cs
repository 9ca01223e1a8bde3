using UnityEngine;
using System.Collections;

public static class MonoBehaviorExt {

	/// <summary>
	/// Runs the routine on obj; the result's Value is the last value of type T it yields.
	/// </summary>
	public static Coroutine<T> StartCoroutine<T> (this MonoBehaviour obj, IEnumerator coroutine) {
		Coroutine<T> routine = new Coroutine<T> ();
		routine.coroutine = obj.StartCoroutine (routine.run (coroutine));
		return routine;
	}

	/// <summary>
	/// Waits time seconds of real time, so it runs while the game is paused or slowed.
	/// </summary>
	public static IEnumerator WaitForRealSeconds (float time) {
		float end = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < end)
			yield return null;
	}
}

/// <summary>
/// A routine started by MonoBehaviorExt.StartCoroutine&lt;T&gt;. Values of type T it yields are kept
/// in Value and do not wait; anything else it yields is passed on as a wait. Wait on coroutine, or
/// yield this object itself: as a yield instruction it lasts until the routine ends.
/// </summary>
public class Coroutine<T> : CustomYieldInstruction {

	public Coroutine coroutine;
	public T Value;

	bool _done;

	internal IEnumerator run (IEnumerator routine) {
		while (routine.MoveNext ()) {
			if (routine.Current is T)
				Value = (T)routine.Current;
			else
				yield return routine.Current;
		}
		_done = true;
	}

	public override bool keepWaiting {
		get { return !_done; }
	}
}
