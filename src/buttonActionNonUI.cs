using UnityEngine;

/// <summary>
/// A button on a Collider2D: a tap that starts and is released over the collider raises
/// OnPressButtonEvent with this GameObject.
/// </summary>
public class buttonActionNonUI : MonoBehaviour {

	public delegate void OnPressButtonDelegate (GameObject go);
	public event OnPressButtonDelegate OnPressButtonEvent;

	public bool toggleOn;

	bool _pressed;

	void Update () {
		if (Input.GetMouseButtonDown (0))
			_pressed = isUnderPointer ();
		if (Input.GetMouseButtonUp (0)) {
			if (_pressed && isUnderPointer () && OnPressButtonEvent != null)
				OnPressButtonEvent (gameObject);
			_pressed = false;
		}
	}

	bool isUnderPointer () {
		return GetComponent<Collider2D> ().OverlapPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
	}
}
