using UnityEngine;

/// <summary>
/// Destroys a fragment once it has fallen a unit below the bottom of the screen.
/// </summary>
public class ChildDestroy : MonoBehaviour {

	void Update () {
		if (transform.position.y < GameManager.instance.WorldStartScreen.y - 1f)
			Destroy (gameObject);
	}
}
