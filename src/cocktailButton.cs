/*
 * Toggles the game controller's mixFrutal flag from a non-UI button and keeps the icon, the label
 * alpha and the saved setting in step. Start subscribes press to the button's event and shows the
 * current state. Each press flips the state, saves it under "_mixFrutal" and reapplies a
 * character.
 */
using UnityEngine;

public class cocktailButton : MonoBehaviour {	
	public Sprite toggleOff;
	public Sprite toggleOn;
	public Sprite iconOff;
	public Sprite iconOn;

	public GameObject iconGO;

	public TextMesh textGO;


	buttonActionNonUI buttonScript;
	SpriteRenderer sp;
	SpriteRenderer iconSp;

	void Start () {
		buttonScript = GetComponent<buttonActionNonUI>();		
		buttonScript.OnPressButtonEvent+=new buttonActionNonUI.OnPressButtonDelegate(press);
		sp = GetComponent<SpriteRenderer>();
		iconSp = iconGO.GetComponent<SpriteRenderer> ();
		// The initial look follows the controller's flag: icon on with the label alpha doubled, or
		// icon off with the alpha halved.
		if (GameManager.instance.gameController.mixFrutal) {
			iconSp.sprite = iconOn;
			buttonScript.toggleOn = true;
			textGO.color = new Color(textGO.color.r, textGO.color.g, textGO.color.b,textGO.color.a *2.0f);
		} else {
			iconSp.sprite = iconOff;
			buttonScript.toggleOn = false;
			textGO.color = new Color(textGO.color.r, textGO.color.g, textGO.color.b,textGO.color.a *0.5f);
		}
		print ("mixFruta: " + GameManager.instance.gameController.mixFrutal);
	}
	
	void press(GameObject button){
		GameManager.instance.soundManager.playClick2 ();
		// Both branches swap to the icon of the state being switched to. Reading
		// _currentFocusedItem requires that the carousel has already focused an item.
		if(GameManager.instance.slideMenuManager._currentFocusedItem.unlock){
			if(buttonScript.toggleOn == true){
				iconSp.sprite = iconOff;
			}else{
				iconSp.sprite = iconOn;
			}
		}else{
			if(buttonScript.toggleOn == true){
				iconSp.sprite = iconOff;
			}else{
				iconSp.sprite = iconOn;
			}
		}
		
		// Flipped before the alpha change; turning off takes a label alpha of 0.6 to 0.15, and
		// turning on brings it back to 0.6.
		buttonScript.toggleOn = !buttonScript.toggleOn;
		// The label keeps the ratio set at start: its alpha on is four times its alpha off.
		textGO.color = new Color(textGO.color.r, textGO.color.g, textGO.color.b, textGO.color.a * (buttonScript.toggleOn ? 4.0f : 0.25f));
		GameManager.instance.gameController.mixFrutal = buttonScript.toggleOn;
		int toggleOn = 0;
		if (buttonScript.toggleOn == true) {
			toggleOn = 1;
		}
		SecurePlayerPrefs.SetInt ("_mixFrutal", toggleOn, GameManager.instance.Password_player_pref);
		// An unlocked focused item is applied and saved as active; otherwise the game falls back
		// to item 0, the starting character.
		if (GameManager.instance.slideMenuManager._currentFocusedItem.unlock) {
			GameManager.instance.slideChars.AssignItemsToGameSprite (GameManager.instance.slideMenuManager._currentFocusedItem.ID);
			GameManager.instance.slideChars.saveActiveCharacterItem (GameManager.instance.slideMenuManager._currentFocusedItem.ID);
		} else {
			GameManager.instance.slideChars.AssignItemsToGameSprite (0);
			GameManager.instance.slideChars.saveActiveCharacterItem (0);
		}
	}
}
