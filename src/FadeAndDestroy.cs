using UnityEngine;

/// <summary>
/// Fades a fragment's material out over fadeTime seconds, then destroys the fragment.
/// </summary>
public class FadeAndDestroy : MonoBehaviour {

	const float fadeTime = 1f;

	Material _material;
	Color _color;
	float _time;

	void Start () {
		_material = GetComponent<MeshRenderer> ().material;
		_color = _material.color;
	}

	void Update () {
		_time += Time.deltaTime;
		if (_time >= fadeTime) {
			Destroy (gameObject);
			return;
		}
		Color c = _color;
		c.a *= 1f - _time / fadeTime;
		_material.color = c;
	}
}
