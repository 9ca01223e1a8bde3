using UnityEngine;
using System.Collections;

/// <summary>
/// restore starts cycling the SpriteRenderer through sprites, frameDelay seconds each; stop ends
/// the cycle and puts the starting sprite back.
/// </summary>
public class SpriteChanging : MonoBehaviour {

	public Sprite[] sprites;
	public float frameDelay = 0.2f;

	SpriteRenderer sp;
	Sprite _initSprite;
	IEnumerator routine;

	public void restore () {
		if (routine != null)
			return;
		if (!sp) {
			sp = GetComponent<SpriteRenderer> ();
			_initSprite = sp.sprite;
		}
		routine = runAnim ();
		StartCoroutine (routine);
	}

	public void stop () {
		if (routine != null)
			StopCoroutine (routine);
		routine = null;
		if (sp)
			sp.sprite = _initSprite;
	}

	void OnDisable () {
		stop ();
	}

	IEnumerator runAnim () {
		for (int i = 0; ; i = (i + 1) % sprites.Length) {
			sp.sprite = sprites [i];
			yield return new WaitForSeconds (frameDelay);
		}
	}
}
