using UnityEngine;
using System.Collections;

/// <summary>
/// Counts down on the big banner: bigBanner is a scene object with a TextMesh, shown only while
/// counting. One number lasts one real second, so the count keeps pace when time is slowed.
/// </summary>
public class BigBannerManager : MonoBehaviour {

	public GameObject bigBanner;

	[HideInInspector]
	public bool isVisible;

	IEnumerator _routine;

	void Start () {
		bigBanner.SetActive (false);
	}

	public void showCountDownFrom (int n) {
		cancelCountDown ();
		_routine = countDown (n);
		StartCoroutine (_routine);
	}

	public void cancelCountDown () {
		if (_routine != null)
			StopCoroutine (_routine);
		_routine = null;
		isVisible = false;
		bigBanner.SetActive (false);
	}

	IEnumerator countDown (int n) {
		isVisible = true;
		bigBanner.SetActive (true);
		for (int i = n; i >= 0; i--) {
			bigBanner.GetComponent<TextMesh> ().text = i.ToString ();
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (1f));
		}
		isVisible = false;
		bigBanner.SetActive (false);
		_routine = null;
	}
}
