using UnityEngine;

/// <summary>
/// Debug shortcut that grants coins and unlocks characters.
/// </summary>
public class TESTFAKECOINGEN : MonoBehaviour {

	private bool gen = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!gen) {
			// More than three fingers triggers the grant once per session, guarded by gen.
			if (Input.touchCount > 3) {
				gen = true;
				GameManager.instance.currencyManager.addCoinsToInventory (500);
				// Unlocks indices 3 to itemsCount - 2, leaving the first three and the last as
				// they are.
				for (int i = 3; i < GameManager.instance.slideChars.itemsCount - 1; i++) {
					SecurePlayerPrefs.SetInt ("ch" + i, 1, GameManager.instance.Password_player_pref);
				}
				GameManager.instance.slideChars.loadAllCharacters ();
			}
		}

		// Unlike the touch path, this runs on every press of S while Space is held, adding 500
		// coins each time.
		if (Input.GetKey (KeyCode.Space) && Input.GetKeyDown (KeyCode.S)) {
			GameManager.instance.currencyManager.addCoinsToInventory (500);
			for (int i = 3; i < GameManager.instance.slideChars.itemsCount - 1; i++) {
				SecurePlayerPrefs.SetInt ("ch" + i, 1, GameManager.instance.Password_player_pref);
				Debug.Log (i);
			}
			GameManager.instance.slideChars.loadAllCharacters ();
		}

		if (Input.GetKey (KeyCode.Space) && Input.GetKey (KeyCode.B)) {
			
			for (int i = 3; i < GameManager.instance.slideChars.itemsCount - 1; i++) {
				SecurePlayerPrefs.SetInt ("ch" + i, 0, GameManager.instance.Password_player_pref);
				Debug.Log (i);
			}
			GameManager.instance.slideChars.loadAllCharacters ();
		}

		// Starts a new slowDown coroutine on every press of S.
		if(Input.GetKeyDown (KeyCode.S)){
			StartCoroutine(GameManager.instance.gameController.slowDown (0.4f,10f, 0f, false, false));
		}
	}
}
