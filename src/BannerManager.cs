using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one banner at a time on the UI_Banner object, whose children "text" and "subText" each
/// carry a TextMesh; the banner is hidden by deactivating UI_Banner. A new banner replaces the one
/// showing. A time below 0 keeps the banner until it is hidden.
/// </summary>
public class BannerManager : MonoBehaviour {

	TextMesh _text;
	TextMesh _subText;
	Color _color;
	int _size;
	int _subSize;
	Vector3 _scale;
	IEnumerator _routine;

	void Start () {
		GameObject banner = GameManager.instance.UI_Banner;
		_text = banner.transform.FindChild ("text").GetComponent<TextMesh> ();
		_subText = banner.transform.FindChild ("subText").GetComponent<TextMesh> ();
		_color = _text.color;
		_size = _text.fontSize;
		_subSize = _subText.fontSize;
		_scale = banner.transform.localScale;
		banner.SetActive (false);
	}

	public void ShowBanner (string text, float time, string subText, bool playSound = true) {
		show (_color, text, _size, time, subText, _subSize, playSound, 0f, 0f);
	}

	/// <summary>
	/// delay: seconds before the banner shows. inTime: seconds the banner takes to grow to its size.
	/// </summary>
	public void ShowBannerWithColor (Color color, string text, float time, string subText = "", bool playSound = true, float delay = 0f, float inTime = 0f) {
		show (color, text, _size, time, subText, _subSize, playSound, delay, inTime);
	}

	public void ShowBannerWithColorAndSize (Color color, string text, int size, float time, string subText, int subSize) {
		show (color, text, size, time, subText, subSize, false, 0f, 0f);
	}

	public void HideActiveBanner () {
		if (_routine != null)
			StopCoroutine (_routine);
		_routine = null;
		GameManager.instance.UI_Banner.SetActive (false);
	}

	/// <summary>
	/// There is one banner object, so this hides the banner showing.
	/// </summary>
	public void HideAllActiveBanner () {
		HideActiveBanner ();
	}

	void show (Color color, string text, int size, float time, string subText, int subSize, bool playSound, float delay, float inTime) {
		if (_routine != null)
			StopCoroutine (_routine);
		_routine = showRoutine (color, text, size, time, subText, subSize, playSound, delay, inTime);
		StartCoroutine (_routine);
	}

	IEnumerator showRoutine (Color color, string text, int size, float time, string subText, int subSize, bool playSound, float delay, float inTime) {
		if (delay > 0f)
			yield return new WaitForSeconds (delay);

		GameObject banner = GameManager.instance.UI_Banner;
		_text.text = text;
		_text.color = color;
		_text.fontSize = size;
		_subText.text = subText;
		_subText.color = color;
		_subText.fontSize = subSize;
		banner.SetActive (true);

		if (playSound)
			GameManager.instance.soundManager.PlayBannerFx ();

		for (float t = 0f; t < inTime; t += Time.deltaTime) {
			banner.transform.localScale = _scale * (t / inTime);
			yield return null;
		}
		banner.transform.localScale = _scale;

		if (time < 0f)
			yield break;
		yield return new WaitForSeconds (time);
		banner.SetActive (false);
		_routine = null;
	}
}
