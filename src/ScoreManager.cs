/*
 * Keeps the current score in a field and mirrors it on a TextMesh. The record is read straight
 * from the PlayerPrefs key "r".
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public GameObject scoreGO;

	private int score;
	private int record;

	private TextMesh scoreText;
	private MeshRenderer scoreMesh;

	// Use this for initialization
	void Start () {
		score = 0;
		scoreText = scoreGO.GetComponent<TextMesh> ();
		scoreMesh = scoreGO.GetComponent<MeshRenderer> ();
		setScore (0);
		// The score starts at 0 and stays hidden until enableComponent(true) is called.
		enableComponent (false);
	}

	public void enableComponent (bool value) {

		// Toggles only the renderer, so the score keeps counting while hidden.
		scoreMesh.enabled = value;
	}

	public void setScore (int amout) {
		score = amout;
		scoreText.text = score.ToString();
	}

	/// <summary>
	/// Clears the text but leaves the stored score unchanged.
	/// </summary>
	public void setEmptyText () {
		scoreText.text = string.Empty;
	}

	public void addScore (int amount = 1) {
		score += amount;
		scoreText.text = score.ToString();
	}

	public int getScore () {
		return this.score;
	}

	private void saveRecord (int record) {
		PlayerPrefs.SetInt ("r", record);
	}

	public int getRecord () {
		return PlayerPrefs.GetInt ("r");
	}
}
