using UnityEngine;

/// <summary>
/// While enabled, turns the object about z at speed degrees a second.
/// </summary>
public class SimpleRotate : MonoBehaviour {

	public float speed = 30f;

	void Update () {
		Vector3 angles = transform.localEulerAngles;
		angles.z += speed * Time.deltaTime;
		transform.localEulerAngles = angles;
	}
}
