/*
 * Shows a panel that pays coins for sharing a screenshot. Start hides it, shows the reward and
 * waits 0.1 s before reading localized texts and the game link. ShowShareReward opens the panel
 * only when GameManager holds a screenshot, and yields whether it did. The share button subscribes
 * to the AndroidSocialGate callback before starting the share intent. The callback unsubscribes,
 * then either runs the reward sequence or shows an error and re-enables the button.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using SmartLocalization;

public class ShareRewardManager : MonoBehaviour {


	[Header ("Share Reward screen")]
	public GameObject UI_shareRewardGO;

	[Header ("rewardInCoins")]
	public int rewardForCompleteShare = 50;

	public GameObject rewardedLabel;

	public GameObject backGround;

	[Header ("Where img will put")]
	public GameObject imageShot;

	[Header ("button for share")]
	public GameObject sharebtn;


	[HideInInspector]
	public bool wasActiveLastStep;

	private string linkOfGame =  "http://";

	private Texture2D screenshot;

	private string b1, b2, err;


	private byte[] fileData;
	private Texture2D tex;

	/// <summary>
	/// Start is a coroutine so the localization and GameManager reads can wait 0.1 s.
	/// </summary>
	IEnumerator Start () {
		UI_shareRewardGO.SetActive (false);
		rewardedLabel.GetComponent<TextMesh>().text = rewardForCompleteShare.ToString();
		yield return new WaitForSeconds(0.1f);

		b1 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block1");
		b2 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block2");
		 err = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.errorShare");

        linkOfGame = GameManager.instance.LinkGame;

        if (GameManager.instance.isRetinaAndBigScreen) {
            backGround.SetActive (false);
        }

	}

	/// <summary>
	/// Subscribing in Awake wires the button before Start's delay ends.
	/// </summary>
	void Awake() {
		sharebtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += sharebtnPressed;
	}


	public IEnumerator ShowShareReward(){
		// Waits for the wrapped routine, then yields its Value so the caller can read whether the
		// panel opened.
		Coroutine<bool> routine = this.StartCoroutine<bool>(showRewardRoutine());
		yield return routine;
		yield return routine.Value;
	}

	/// <summary>
	/// The first false is an initial value. With no screenshot it waits 0.5 s once and checks
	/// again, yielding true only when the panel is shown.
	/// </summary>
	IEnumerator showRewardRoutine () {
		yield return false;
		if (GameManager.instance.hasScreenShot == false) {
			yield return new WaitForSeconds (0.5f);
		}
		if (GameManager.instance.hasScreenShot) {
			StartCoroutine (SetShotOnFrame());
			UI_shareRewardGO.SetActive (true);
			sharebtn.SetActive (true);
			yield return true;
		} else {
			yield return false;
		}

		
	}

	IEnumerator SetShotOnFrame () {
		float ratio = Screen.height / Screen.width;

		// Setting the texture on sharedMaterial changes it for every renderer using that material.
		// The image appears 0.8 s later.
		imageShot.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = GameManager.instance.screenshot_tex2d;

		yield return new WaitForSeconds (0.8f);
		imageShot.SetActive (true);
		
	}

	IEnumerator LoadPNG(string filePath)
	{
		Texture2D tex = null;

		Debug.Log("Loading: " + filePath);

		WWW www = new WWW(filePath);
		yield return www;
		tex = www.texture;
		yield return tex;

		byte[] up;
 		
	}



	public void HideShareReward () {
		UI_shareRewardGO.SetActive (false);
	}

	public void OnlyShowShareReward () {
		UI_shareRewardGO.SetActive (true);
	}





	//for sharebtn
	private void sharebtnPressed (GameObject go) {
		b1 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block1");
		b2 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block2");
		err = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.errorShare");

		// The button stays hidden until the callback so the share cannot start twice. The handler
		// is attached before the intent starts so the result is caught.
		sharebtn.SetActive (false);
		GameManager.instance.statsManager.HideStatsMenu();
		AndroidSocialGate.OnShareIntentCallback += HandleOnSharePostResultANDROID;
		StartCoroutine (PostFBScreenshotAndroid());
	}

	public void nativeShareOpen () {
		b1 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block1");
		b2 = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.postText.block2");
		err = SmartLocalization.LanguageManager.Instance.GetTextValue ("shareReward.errorShare");

		StartCoroutine (nativeAndroidOpen());
	}

	private IEnumerator nativeOpen () {
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();

		Destroy (tex);
	}

	/// <summary>
	/// Captures the current frame at its end and shares it with the score text.
	/// </summary>
	private IEnumerator nativeAndroidOpen () {
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();
		AndroidSocialGate.StartShareIntent("Slicing", b1 + " " + GameManager.instance.scoreManager.getScore() + " " + b2 + " " + linkOfGame, tex, string.Empty); 

		Destroy (tex);
	}

	private IEnumerator PostFBScreenshot () {

		Debug.Log ("FB posting");
		yield return new WaitForEndOfFrame ();

	}

	
	private IEnumerator PostFBScreenshotAndroid () {
		Debug.Log ("FB posting");
		yield return new WaitForEndOfFrame ();
		// Shares GameManager's stored screenshot rather than the current screen.
		AndroidSocialGate.StartShareIntent(b1 + " " + GameManager.instance.scoreManager.getScore() + " " + b2 + " " + linkOfGame, "#Slicing", GameManager.instance.screenshot_tex2d, string.Empty);	
	}


	private IEnumerator PostTwitterScreenshot () {
		Debug.Log ("FB posting");
		yield return new WaitForEndOfFrame ();
		
	}



	void HandleOnSharePostResultANDROID (bool result, string param){
		// Unsubscribing first means each button press handles exactly one callback.
		AndroidSocialGate.OnShareIntentCallback -= HandleOnSharePostResultANDROID;

		if (result) {
			StartCoroutine(completeRewardProccess());
		} else {
			AndroidMessage.Create(":(", err);
			sharebtn.SetActive (true);
			GameManager.instance.statsManager.ShowStatsMenu();
		}
	}


	/// <summary>
	/// Plays effects and adds the coins after 1 s. After another second it checks the gift machine,
	/// since the reward may make a character affordable. The panel hides in both branches.
	/// </summary>
	private IEnumerator completeRewardProccess () {
		//sound
		GameManager.instance.soundManager.PlayGiftFx (1f);

		//confetti
		GameManager.instance.particleManager.playPapers (Vector3.zero);
		GameManager.instance.visualEffects.pulseInvertedColors (Color.yellow, 0.03f, 10, true);

		yield return new WaitForSeconds(1f);
		//grand prize
		GameManager.instance.soundManager.PlayCoinUltraStyleFx();
		GameManager.instance.currencyManager.addCoinsToInventory (rewardForCompleteShare);

		//if posible show the got aditional char
		yield return new WaitForSeconds(1f);

        
        
        // Example: 150 coins plus 50 gives 200, which is at least the cost of 180. With characters
        // still locked, the game-over gift button is shown instead of the log banner.
        bool hasgift = GameManager.instance.randomUnlockManager.ShownewObjectAvailableGameOverScreen ();

        if (hasgift) {       
            HideShareReward ();          
        } else {

			HideShareReward ();
			
			 GameManager.instance.statsManager.ShowLogBanner ();
		} 
		
		GameManager.instance.statsManager.ShowStatsMenu ();

	}



}
