using UnityEngine;

/// <summary>
/// While enabled, shakes the object slightly around where it was when enabled; disabling puts it
/// back there.
/// </summary>
public class SoftShake : MonoBehaviour {

	public float amount = 0.03f;

	Vector3 _startPosition;

	void OnEnable () {
		_startPosition = transform.localPosition;
	}

	void Update () {
		transform.localPosition = _startPosition + new Vector3 (Random.Range (-amount, amount), Random.Range (-amount, amount), 0);
	}

	void OnDisable () {
		transform.localPosition = _startPosition;
	}
}
