using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the explosion object (inactive in the scene, with a ParticleSystem) at a position, then
/// hides it after duration real seconds.
/// </summary>
public class ExplosionAnimated : MonoBehaviour {

	public GameObject explosion;
	const float duration = 1f;

	public void startExplosion (Vector3 position) {
		explosion.transform.position = position;
		explosion.SetActive (true);
		explosion.GetComponent<ParticleSystem> ().Play ();
		StartCoroutine (hideExplosion ());
	}

	IEnumerator hideExplosion () {
		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (duration));
		explosion.SetActive (false);
	}
}
