/*
 * Runs a coin-paid gift machine that unlocks a random locked character. Start builds a pool of
 * twenty physics gifts under one parent and wires the buttons. The game-over button opens the
 * machine, which drops the gifts; the gate button then charges the cost and rotates the gate. A
 * coroutine polls until a gift's position lies inside the trigger box, picks an eligible
 * character, unlocks it and plays a reveal. The close button tears the reveal down and assigns the
 * character. The shared runUnlockingMachine flag ignores new gate requests until
 * AssignNewCharAndReturn clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
public class RandomUnlockCharacterManager : MonoBehaviour {
	
	[Header ("GO container label & btn of gameover screen")]
	public GameObject goContainerGM;

	[Header ("Button to access to GM")]
	public GameObject AccessToGM_btn;

	public TextMesh titleOfNewObject;

	[Header ("Cost of each character")]
	public int costInCoinsOfCharacter = 180;

	public GameObject gate;

	public GameObject __gift;

	public GameObject L1, L2;

	public GameObject triggerBox;

	[Header ("MachineName")]
	public TextMesh machineLocalizedName;

	[Header ("the bright on back")]
	public GameObject theBright;

	[Header ("Button for activate the gate")]
	public GameObject gateBtn;

	[Header ("Button for close the screen")]
	public GameObject closeBtn;

	[Header ("Button for share screen")]
	public GameObject shareBtn;

	[Header ("Particles to show when unlocked")]
	public GameObject papersParticles;
	public GameObject smokeParticles;

	[Header ("Captions for unlocked screen")]
	public GameObject captionTitle;
	public GameObject captionDescription;

	[HideInInspector]
	public bool wasActiveLastStep;

	/// <summary>
	/// Pool of gifts: slot 0 is the scene's __gift itself and the other slots hold clones made in
	/// Start.
	/// </summary>
	private GameObject[] _gifts;

	/// <summary>
	/// Set by openTheGate and cleared only in AssignNewCharAndReturn; while it is true, further
	/// openTheGate calls do nothing.
	/// </summary>
	private bool runUnlockingMachine;

	private GameObject theChar;

	/// <summary>
	/// Array index of the gift found in the trigger box, read by the reveal coroutine.
	/// </summary>
	private int indexGiftBox;

	private buttonActionNonUI buttonManager;

	private string b1;
	private string b2;

	private string localizedTitleChar;

	private string localizedNameChar;

	/// <summary>
	/// maxId, IDtoUnlock and recursiveCounter hold the state of the wrap-around search in
	/// unlocking.
	/// </summary>
	private int maxId;
	private int IDtoUnlock;
	private SlideCharacterItem charInfo;
	/// <summary>
	/// Result of the last search, or null when no locked randomSystem character was found.
	/// </summary>
	private SlideCharacterItem charUNLOCKED;

	private int recursiveCounter;

	void Start () {

		closeBtn.SetActive (false);
		theBright.SetActive (false);
		gateBtn.SetActive (false);
		shareBtn.SetActive (false);





		//container parent
		GameObject giftsParentGO = new GameObject ("mainGiftsGO");
		giftsParentGO.transform.parent = GameManager.instance.UI_RandomUnlockCharacter.transform;

		// Kinematic bodies keep the pooled gifts still until spawnGiftsRoutine makes them dynamic.
		_gifts = new GameObject[20];
		_gifts [0] = __gift;
		_gifts [0].transform.parent = giftsParentGO.transform;
		Rigidbody2D rb = _gifts [0].GetComponent<Rigidbody2D>();
		rb.isKinematic = true;

		_gifts[0].SetActive(false);

		buttonManager = AccessToGM_btn.GetComponent<buttonActionNonUI> ();
		buttonManager.OnPressButtonEvent += OnPressAccessToGMButton;


		gateBtn.GetComponent<buttonActionNonUI> ().OnPressButtonEvent += RunGiftMachineButton;
		closeBtn.GetComponent<buttonActionNonUI> ().OnPressButtonEvent += CloseGifMachine;
		shareBtn.GetComponent<buttonActionNonUI> ().OnPressButtonEvent += shareScreenAction;


		// The loop starts at 1 because slot 0 already holds the original. Each clone waits
		// inactive at y 6 with a random x in -1.6..1.6.
		for(int i = 1; i < _gifts.Length; i++){
			_gifts[i] = Instantiate(__gift);
			rb = _gifts[i].GetComponent<Rigidbody2D>();
			rb.isKinematic = true;
			_gifts[i].transform.position =  new Vector3( Random.Range(-1.6f, 1.6f),  6,  0);
			_gifts[i].transform.parent = giftsParentGO.transform;
			_gifts[i].SetActive(false);
		}

		b1 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block1");
		b2 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block2");
		localizedTitleChar = SmartLocalization.LanguageManager.Instance.GetTextValue ("gift_machine.charTitle");

		// Puts the share button half a unit inside the top-right corner given by WorldSizeScreen.
		shareBtn.transform.position = new Vector3 (GameManager.instance.WorldSizeScreen.x - 0.5f, GameManager.instance.WorldSizeScreen.y - 0.5f);
	}

	private void OnPressAccessToGMButton(GameObject go){

		GameManager.instance.statsManager.HideStatsMenu();
		GameManager.instance.scoreManager.enableComponent (false);
		GameManager.instance.UI_Score.SetActive (false);
		ShowGiftMachine ();
		hideGMScreen();
	}

	private void RunGiftMachineButton(GameObject go){
		go.SetActive(false);


		// The tapped half of the screen picks the turn. With Screen.width 1080 and a tap at x 800,
		// 800 > 540 gives -90; a tap on the left half gives +90.
		int r = 90; 
		
		if (Input.mousePosition.x > Screen.width * 0.5f) {
			r = -90;
		} else {
			r = 90;
		}

		GameManager.instance.randomUnlockManager.openTheGate (r);
		GameManager.instance.currencyManager.substractCoinsFromInventory (costInCoinsOfCharacter);
		GameManager.instance.soundManager.PlayCoinFx ();
	}

	/// <summary>
	/// True only when coins are at least the cost and one or more characters are locked; 180 coins
	/// against a cost of 180 is enough.
	/// </summary>
	public bool newObjectAvailable () {

		if (GameManager.instance.currencyManager.getCoins () >= costInCoinsOfCharacter && GameManager.instance.slideChars.getCountLockedChars () > 0 ) {
			return true;
		} else {
			return false;
		}
	}


	/// <summary>
	/// Uses the same test as newObjectAvailable. The title is set either way, but the container,
	/// button shake, sprite animation and sound start only when the test passes.
	/// </summary>
	public bool ShownewObjectAvailableGameOverScreen () {
		titleOfNewObject.text = SmartLocalization.LanguageManager.Instance.GetTextValue ("gift_machine.charTitle");
		bool shown = false;
		if (GameManager.instance.currencyManager.getCoins () >= costInCoinsOfCharacter && GameManager.instance.slideChars.getCountLockedChars () > 0) {
			shown = true;
			goContainerGM.SetActive(true);

			buttonManager.gameObject.GetComponent<SoftShake>().enabled = true;
			buttonManager.gameObject.GetComponent<SpriteChanging>().restore();



			GameManager.instance.soundManager.PlayNewCharacterAvailable(1);
		} else {
		}
		
		return shown;
	}

	/// <summary>
	/// Reverses what ShownewObjectAvailableGameOverScreen turned on.
	/// </summary>
	public void hideGMScreen(){

		buttonManager.gameObject.GetComponent<SoftShake>().enabled = false;
		buttonManager.gameObject.GetComponent<SpriteChanging>().stop();
		goContainerGM.SetActive(false);
	}


	public void ShowGiftMachine () {
		// Re-reads the localized strings on every opening, so a language change since Start takes
		// effect. "gm" is shown if the title lookup returns null.
		b1 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block1");
		b2 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block2");
		localizedTitleChar = SmartLocalization.LanguageManager.Instance.GetTextValue ("gift_machine.charTitle");
		machineLocalizedName.text = SmartLocalization.LanguageManager.Instance.GetTextValue ("giftmachine.giftmachinetitle") ?? "gm";
		
		GameManager.instance.UI_Score.SetActive (false);
		GameManager.instance.UI_Lives.SetActive (false);
		GameManager.instance.UI_MainMenu.SetActive (false);
		GameManager.instance.UI_SlideMenuScreen.SetActive (false);

		GameManager.instance.statsManager.HideStatsMenu ();
		GameManager.instance.UI_RandomUnlockCharacter.SetActive (true);
		GameManager.instance.randomUnlockManager.spawnGifts ();

		GameManager.instance.soundManager.playClick2();
	}

	public void spawnGifts () {
		StartCoroutine (spawnGiftsRoutine());
	}

	/// <summary>
	/// Drops one gift every 0.05 s, so all twenty fall in about one second. After 1.5 s more the
	/// gate button appears.
	/// </summary>
	IEnumerator spawnGiftsRoutine () {
		int _r = 0;
		for(int i = 0; i < _gifts.Length; i++){
			yield return new WaitForSeconds(0.05f);
			_gifts[i].transform.position = new Vector3(Random.Range(-1.6f, 1.6f), 6, 0);
			_gifts[i].SetActive(true);
			Rigidbody2D rb = _gifts[i].GetComponent<Rigidbody2D>();
			rb.isKinematic = false;

			// _r reaches 5 while the first five gifts drop silently; from the sixth gift on, _r
			// stays 5 and each drop plays a click.
			if(_r == 5){
				GameManager.instance.soundManager.playClick2();
			} else {
				_r++;
			}
		}
		yield return new WaitForSeconds(1.5f);
		gateBtn.SetActive(true);
	}


	public void openTheGate  (int rotation) {
		if(runUnlockingMachine == false){
		runUnlockingMachine = true;
		StartCoroutine(turnTheGate(rotation));
		}
	}

	/// <summary>
	/// Shakes the machine. After 1 s it rotates the gate by _r degrees about z over 1 s, then waits
	/// 1.5 s for the gifts to settle before polling.
	/// </summary>
	IEnumerator turnTheGate (int _r) {
		StartCoroutine (shakeMachine ());
		yield return new WaitForSeconds(1);
		Hashtable h = new Hashtable();
		h.Add("z", _r);
		h.Add("time", 1f);
		h.Add("easetype", iTween.EaseType.linear);
		iTween.RotateAdd(gate, h);
		GameManager.instance.soundManager.playVibrate(1);
		yield return new WaitForSeconds (1.5f);

		StartCoroutine (checkingTheCrateInPlace ());

	}

	/// <summary>
	/// iTween runs the 0.9 s shakes by itself, so this coroutine ends after one frame.
	/// </summary>
	IEnumerator shakeMachine () {
		iTween.ShakePosition (L1, new Vector3 (0.1f, 0.1f, 0), 0.9f);
		iTween.ShakePosition (L2, new Vector3 (0.1f, 0.1f, 0), 0.9f);
		GameManager.instance.soundManager.playVibrate(0.8f);
		yield return null;
	}


	/// <summary>
	/// Checks every gift once per frame. The first index in array order whose position lies in the
	/// box wins, even if several overlap. Nothing happens until one does.
	/// </summary>
	IEnumerator checkingTheCrateInPlace () {
		BoxCollider2D boxColl = triggerBox.GetComponent<BoxCollider2D> ();
		while (true) {
			//inspection loop
			for (int i = 0; i < _gifts.Length; i++) {
				if (boxColl.OverlapPoint (_gifts [i].transform.position)) {
					Debug.Log ("just chequed");

					indexGiftBox = i;

					randomUnlock ();
					yield break;

				}
			}
			yield return null;
		}
	}

	private void randomUnlock () {
		maxId = GameManager.instance.slideChars.itemsCount;
		// The int overload of Random.Range excludes the maximum, so the start index falls in
		// 0..itemsCount-1.
		IDtoUnlock = Random.Range (0, maxId);

		Debug.Log ("CALL UNLOCK");
		// Multiplying by 0 resets the counter so each search may take up to maxId steps.
		recursiveCounter = recursiveCounter * 0;
		unlocking ();

		if (charUNLOCKED != null) {
			// The display name comes from the key "char_name_" plus the character ID.
			localizedNameChar = SmartLocalization.LanguageManager.Instance.GetTextValue ("char_name_" + charUNLOCKED.ID);

			StartCoroutine (showTheCharacterUnlockedToThePlayer ());
		}


	}

	/// <summary>
	/// Walks forward from IDtoUnlock, wrapping to 0, until it finds a character that is locked and
	/// has the randomSystem type. Example: with maxId 5 and a start of 3, if items 3 and 4 fail and
	/// item 0 qualifies, the counter ends at 2 and item 0 is unlocked. After maxId failures the
	/// result is null. Recursion depth can reach maxId.
	/// </summary>
	private void unlocking () {
		charInfo = GameManager.instance.slideChars.getItemInfo (IDtoUnlock);

		if (charInfo.unlock == false && charInfo.howUnlock == SlideCharacterItem.unlockType.randomSystem) {
			charUNLOCKED = charInfo;
			Debug.Log ("Unlocked: " + charInfo.ID);
			// Stores the unlock and makes the character the active one in the same step.
			GameManager.instance.slideChars.setItemUnlock (charInfo.ID);

			GameManager.instance.slideChars.saveActiveCharacterItem (charInfo.ID);

		} else {
			recursiveCounter++;
			IDtoUnlock++;
			if (IDtoUnlock > maxId - 1) {
				IDtoUnlock = IDtoUnlock * 0;
			}
			if (recursiveCounter >= maxId) {
				charUNLOCKED = null;
				Debug.Log ("all char unlocked already");
			} else {
				unlocking ();
			}
		}

	}

	/// <summary>
	/// Dims the scene with a tinted texture or a blur, depending on the screen. The gift moves to
	/// NoEffectLayer to stay visible above the dimming. It becomes kinematic with its collider off
	/// so physics does not fight the 1.3 s tween to the origin.
	/// </summary>
	IEnumerator showTheCharacterUnlockedToThePlayer () {

		if (GameManager.instance.isRetinaAndBigScreen) {
			GameManager.instance.visualEffects.ShowRegularTextureWithColor (new Color (0, 0, 0, 0.87f), -1);
		} else {
			GameManager.instance.visualEffects.showBlur (-1);
		}

		_gifts [indexGiftBox].layer = LayerMask.NameToLayer ("NoEffectLayer");
		_gifts [indexGiftBox].GetComponent<Rigidbody2D> ().isKinematic = true;
		_gifts [indexGiftBox].GetComponent<CircleCollider2D>().enabled = false;

		iTween.RotateTo (_gifts [indexGiftBox], Vector3.zero, 1.3f);
		iTween.MoveTo (_gifts [indexGiftBox], Vector3.zero, 1.3f);
		yield return new WaitForSeconds (1.3f);

		iTween.ScaleTo (_gifts [indexGiftBox], new Vector3 (1.2f, 1.2f, 1), 0.3f);
		yield return new WaitForSeconds (0.1f);

		Hashtable h2 = new Hashtable ();
		h2.Add ("x", 0.04f);
		h2.Add ("y", 0.04f);
		h2.Add ("time", 1.1f);
		iTween.ShakePosition (_gifts [indexGiftBox], h2);

		GameManager.instance.soundManager.PlayBalloonRubberFx ();
		GameManager.instance.soundManager.playDiscover();


		// The temporary character is built inactive and stays hidden until the gifts are cleared.
		theChar = new GameObject ("tmpChar");
		theChar.layer = LayerMask.NameToLayer ("NoEffectLayer");
		theChar.SetActive (false);


		SpriteRenderer sp = theChar.AddComponent<SpriteRenderer> ();

		// Prefabs with a SpriteRenderer reuse their sprite. Mesh prefabs get a new sprite made
		// from the material's main texture, with a centred pivot and 200 pixels per unit.
		// AssignNewCharAndReturn destroys that sprite.
		if (charUNLOCKED.prefabInstance.GetComponent<SpriteRenderer> ()) {
			sp.sprite = charUNLOCKED.prefabInstance.GetComponent<SpriteRenderer> ().sprite;

		} else {
			Texture2D tex = (Texture2D)charUNLOCKED.prefabInstance.GetComponent<MeshRenderer> ().sharedMaterial.mainTexture;
			sp.sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f), 200);
		}

		theChar.transform.position = Vector3.zero;
		theChar.transform.localScale = new Vector3 (1.2f, 1.2f, 1);

		// This 1.105 s wait covers the 1.1 s shake. iTween.Stop then ends any leftover tweens
		// before the gift's layer, collider and scale are reset for the next run.
		yield return new WaitForSeconds (1.105f);
		iTween.Stop (_gifts [indexGiftBox]);

		_gifts [indexGiftBox].layer = LayerMask.NameToLayer ("UI");
		_gifts [indexGiftBox].GetComponent<CircleCollider2D>().enabled = true;

		_gifts [indexGiftBox].transform.localScale = new Vector3 (0.6f, 0.6f, 1.0f);


		//hide all the gifts
		for (int i = 0; i < _gifts.Length; i++) {
			Rigidbody2D rb = _gifts [i].GetComponent<Rigidbody2D> ();
			rb.isKinematic = true;
			_gifts [i].SetActive (false);
		}

		papersParticles.SetActive (true);
		papersParticles.GetComponent<ParticleSystem> ().Play ();
		smokeParticles.SetActive (true);
		smokeParticles.GetComponent<ParticleSystem>().Play();

		theBright.SetActive (true);
		theBright.GetComponent<SimpleRotate> ().enabled = true;

		theChar.SetActive (true);

		closeBtn.SetActive (true);

		captionTitle.layer = LayerMask.NameToLayer ("NoEffectLayer");
		captionTitle.GetComponent<TextMesh> ().text = localizedTitleChar;
		captionDescription.GetComponent<TextMesh> ().text = localizedNameChar;

		shareBtn.SetActive (true);
		yield return null;

	}

	/// <summary>
	/// Expects a finished reveal: charUNLOCKED and theChar must be set. Clearing
	/// runUnlockingMachine lets the gate run again. The dimming undone here is picked by the same
	/// isRetinaAndBigScreen test used in the reveal.
	/// </summary>
	public void AssignNewCharAndReturn () {

		gateBtn.SetActive (true);

		closeBtn.SetActive (false);
		gateBtn.SetActive (false);
		papersParticles.SetActive (false);
		smokeParticles.SetActive(false);
		theBright.GetComponent<SimpleRotate> ().enabled = false;
		theBright.SetActive (false);
		theChar.SetActive (false);
		
		// A mesh character's sprite was made for the reveal: it goes with theChar.
		if (!charUNLOCKED.prefabInstance.GetComponent<SpriteRenderer> ())
			Destroy (theChar.GetComponent<SpriteRenderer> ().sprite);
		Destroy(theChar);

		runUnlockingMachine = false;
		GameManager.instance.slideChars.AssignItemsToGameSprite (charUNLOCKED.ID);

		if (GameManager.instance.isRetinaAndBigScreen) {
			GameManager.instance.visualEffects.RestoreRegularTexture ();
		} else {
			GameManager.instance.visualEffects.RestoreBlur ();
		}

		captionTitle.layer = LayerMask.NameToLayer ("Default");
		captionTitle.GetComponent<TextMesh> ().text = "Gift Machine";
		captionDescription.GetComponent<TextMesh> ().text = string.Empty;
		shareBtn.SetActive (false);

	}

	/// <summary>
	/// The main menu is reactivated before its intro animation is started.
	/// </summary>
	void  CloseGifMachine (GameObject go) {
		GameManager.instance.randomUnlockManager.AssignNewCharAndReturn ();
		GameManager.instance.UI_RandomUnlockCharacter.SetActive (false);
		
		GameManager.instance.UI_MainMenu.SetActive (true);
		
		GameManager.instance.UI_MainMenu.GetComponent<MainMenuAnim> ().startAnim ();
	}

	private void shareScreenAction (GameObject go) {
		GameManager.instance.soundManager.playClick1 ();
		StartCoroutine (PostScreenshot ());
	
	}

	/// <summary>
	/// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen. The shared
	/// text is title, name, hashtag and link. The texture is destroyed right after the share call.
	/// </summary>
	private IEnumerator PostScreenshot () {
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();

		AndroidSocialGate.StartShareIntent("Slicing", localizedTitleChar + " " + localizedNameChar + " #Slicing " + GameManager.instance.LinkGame, tex, ""); 

		Object.Destroy (tex);

	}
}
