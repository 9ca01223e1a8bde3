/*
 * Plays the game's sound effects through AudioSource components on scene objects, and keeps a mute
 * flag that each Play method checks first, returning without sound when it is set. Start must run
 * before any play call: it loads the saved mute state, hooks the mute button to toggleMute, finds
 * the sources by tag or as siblings of the click sound, and fills small pools of copies for sounds
 * that can overlap. The pooled methods play the first source in a pool that is not already
 * playing. setMute stores the flag and swaps the button icon. reAssignCutAudioClip changes the
 * slicing clips and their names, which PlaySlicingFx reads in mixFrutal mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {


	[HideInInspector]
	private GameObject[] slicing;
	[HideInInspector]
	private GameObject[] shapeBounding;
	[HideInInspector]
	private GameObject[] perfectCut;
	[HideInInspector]
	private GameObject[] powerCut;
	[HideInInspector]
	private GameObject[] noCut;
	[HideInInspector]
	private GameObject[] gameOver;
	[HideInInspector]
	private GameObject[] bannerMove;
	[HideInInspector]
	private GameObject[] coins;

	// Single instance audioSource
	private GameObject dead_1;
	private GameObject click_1;
	private GameObject click_2;
	private GameObject gift_1;
	private GameObject balloonRubber_1;
	private GameObject ballonExplode_1;
	private GameObject swooshCombo;
	private GameObject dingCombo;
	private GameObject stopFx;
	private GameObject discover;
	private GameObject vibrate;
	private GameObject newCharAvailable;

	[HideInInspector]
	public GameObject backgroundMusic;
	
	public bool isMute;
	public GameObject muteButton;
	public Sprite activeSoundSprite;
	public Sprite deactiveSoundSprite;
	
	
	void Start () {
		// - Carga sonidos activos/desactivados 
		int state = SecurePlayerPrefs.GetInt ("isMute",GameManager.instance.Password_player_pref,0);
		if (state==1) {
			// setMute also writes the value back and sets the button icon, so muteButton must
			// already be assigned here.
			setMute(true);
		} else {
			setMute(false);
		}

		muteButton.GetComponent<buttonActionNonUI> ().OnPressButtonEvent += toggleMute;

		click_1 = GameObject.FindGameObjectWithTag ("click1Fx");
		dead_1 = GameObject.FindGameObjectWithTag ("deadFx");
		gift_1 = GameObject.FindGameObjectWithTag ("giftFx");
		balloonRubber_1 = GameObject.FindGameObjectWithTag ("balloonRubberFx");
		ballonExplode_1 = GameObject.FindGameObjectWithTag ("balloonExplodeFx");

		// Pool sizes are 3 sources per sound, 6 for the power cut and 1 for game over; gameOver is
		// never copied.
		slicing = new GameObject[3];
		shapeBounding = new GameObject[3];
		perfectCut = new GameObject[3];
		noCut = new GameObject[3];
		gameOver = new GameObject[1];
		bannerMove = new GameObject[3];
		powerCut = new GameObject[6];
		coins = new GameObject[3];


		slicing [0] = GameObject.FindGameObjectWithTag ("slicingFx");
		shapeBounding [0] = GameObject.FindGameObjectWithTag ("boundingFx");
		perfectCut [0] = GameObject.FindGameObjectWithTag ("perfectCutFx");
		noCut [0] = GameObject.FindGameObjectWithTag ("noCutFx");
		gameOver [0] = GameObject.FindGameObjectWithTag ("gameOverFx");
		bannerMove [0] = GameObject.FindGameObjectWithTag ("bannerMove");
		powerCut [0] = GameObject.FindGameObjectWithTag ("powerCutFx");
		coins [0] = GameObject.FindGameObjectWithTag ("Coins1-Fx");


		// + Nuevos sonidos
		swooshCombo = click_1.transform.parent.FindChild("swooshCombo").gameObject;
		// These sounds are found by exact child name under click_1's parent, so the object tagged
		// click1Fx must exist and share its parent with them.
		dingCombo = click_1.transform.parent.FindChild("dingCombo").gameObject;
		stopFx = click_1.transform.parent.FindChild("stopFx").gameObject;
		click_2 = click_1.transform.parent.FindChild("Click_2").gameObject;
		discover = click_1.transform.parent.FindChild("discover").gameObject;
		vibrate = click_1.transform.parent.FindChild("vibrate").gameObject;
		newCharAvailable = click_1.transform.parent.FindChild("NewCharAvailable").gameObject;
		

		// The bound comes from shapeBounding.Length but copies five pools, so those pools must
		// keep the same length. With 3, i = 1 and 2 add two copies to each.
		for (int i = 1; i < shapeBounding.Length; i++) {
			shapeBounding [i] = Instantiate (shapeBounding [0]);
			perfectCut [i] = Instantiate (perfectCut [0]);
			noCut [i] = Instantiate (noCut [0]);
			bannerMove[i] = Instantiate(bannerMove[0]);
			coins[i] = Instantiate (coins [0]);
		}

		for (int i = 1; i < powerCut.Length; i++) {
			powerCut [i] = Instantiate (powerCut [0]);
		}

		slicing [0].name = "SlicingFX_0";

		for (int i = 1; i < slicing.Length; i++) {
			slicing [i] = Instantiate (slicing [0]);
			// In mixFrutal mode the copies are named "fx-none", which PlaySlicingFx skips, so only
			// slicing[0] can play until reAssignCutAudioClip renames them.
			if (GameManager.instance.gameController.mixFrutal) {
				slicing [i].name="fx-none "+i;
			}
			else {
				slicing [i].name="SlicingFX_"+i;
			}

			slicing [i].transform.parent = slicing [0].transform.parent;
		}
	}


	public void setMute(bool value)
	{
		isMute = value;

		int s;
		if (value==true) s = 1;
		else s=0;
		SecurePlayerPrefs.SetInt ("isMute", s, GameManager.instance.Password_player_pref);

		Sprite currentStateSprite;
		if (isMute==false) currentStateSprite = activeSoundSprite;
		else currentStateSprite = deactiveSoundSprite;

		muteButton.transform.FindChild ("icon").gameObject.GetComponent<SpriteRenderer> ().sprite = currentStateSprite;


	}

	// Click del botón de sonidos
	public void toggleMute(GameObject go)
	{
		setMute (!isMute);
		// The click plays after the flag changes, so it is silent when muting and audible when
		// unmuting.
		GameManager.instance.soundManager.playClick2 ();
	}

	// TRANSITIONSQPF - MISC

	public void PlaySlicingFx(float withPitch = 1f){
		
		if (isMute )
			return;


		// A random offset between -0.1 and 0.3 is added to each slice. For example, withPitch 1,
		// timeScale 0.5 and offset 0.2 give a pitch of 0.7.
		float _rPitch = Random.Range (-0.1f, 0.3f);

		for (int i = 0; i < slicing.Length; i++) {
			AudioSource sl = slicing [i].GetComponent<AudioSource> ();
			if (!sl.isPlaying) {

				if (GameManager.instance.gameController.mixFrutal) {
					// An idle source named "fx-none" is never chosen, so it stays unused until it
					// is renamed.
					if (!sl.name.Contains("fx-none")){
						sl.pitch = withPitch * Time.timeScale + _rPitch;
						sl.Play ();
						break;
					}
				} else {

					sl.pitch = withPitch * Time.timeScale + _rPitch;
					sl.Play ();
					break;
				}
			}
		}

	}


	public void PlayDeadFx(){

		if (isMute )
			return;


		AudioSource sl = dead_1.GetComponent<AudioSource> ();
		sl.Play ();
	}

	public void PlayDingCombo(){
		if (isMute )
			return;


		AudioSource sl = dingCombo.GetComponent<AudioSource> ();
		sl.Play ();
	}

	public void PlaySwooshCombo(){
		if (isMute )
			return;


		AudioSource sl = swooshCombo.GetComponent<AudioSource> ();
		sl.Play ();
	}

	public void PlayStopFx(){
		if (isMute )
			return;


		AudioSource sl = stopFx.GetComponent<AudioSource> ();
		sl.Play ();
	}

	public void PlayGiftFx( float pitch = 1f){

		if (isMute )
			return;

		AudioSource sl = gift_1.GetComponent<AudioSource> ();
		// Pitch is left set on the source, so a later call made without an argument resets it to
		// 1.
		sl.pitch = pitch;
		sl.Play ();
	}


	public void PlayNewCharacterAvailable( float pitch = 1f){

		if (isMute )
			return;

		AudioSource sl = newCharAvailable.GetComponent<AudioSource> ();
		sl.pitch = pitch;
		sl.Play ();
	}

	public void playVibrate(float pitch = 1f){
		
		if (isMute )
			return;

		AudioSource sl = vibrate.GetComponent<AudioSource> ();
		sl.pitch = pitch;
		sl.Play ();
	}

	public void PlayBalloonRubberFx(){

		if (isMute )
			return;


		AudioSource sl = balloonRubber_1.GetComponent<AudioSource> ();
		sl.Play ();
	}

	public void PlayBalloonExplodeFx(){

		if (isMute )
			return;


		AudioSource sl = ballonExplode_1.GetComponent<AudioSource> ();
		sl.Play ();
	}
	public void playDiscover(){

		if (isMute )
			return;


		AudioSource sl = discover.GetComponent<AudioSource> ();
		sl.Play ();
	}

	public void PlayShapeBoundingFx(){

		if (isMute )
			return;


		// If all three sources are playing, the sound is dropped, not queued.
		for (int i = 0; i < shapeBounding.Length; i++) {
			AudioSource sl = shapeBounding [i].GetComponent<AudioSource> ();
			if (!sl.isPlaying) {
				sl.Play ();
				break;
			}
		}
	}


	public void PlayPerfectCutFx(float withPitch = 1f){

		if (isMute )
			return;


		for (int i = 0; i < perfectCut.Length; i++) {
			AudioSource sl = perfectCut [i].GetComponent<AudioSource> ();
			if (!sl.isPlaying) {
				sl.pitch = withPitch;
				sl.Play ();
				break;
			}
		}

	}

	public void PlayPowerCutFxWithDelay(float withPitch = 1f, float delay = 0f){
		if (isMute )
			return;
		// Mute is checked when the sound is scheduled and again inside PlayPowerCutFx when the
		// delay ends.
		StartCoroutine (_playPowerCut (withPitch, delay));
	}

	IEnumerator _playPowerCut( float _p, float _d){
		// WaitForSeconds counts scaled time, so a lower Time.timeScale lengthens the real delay.
		yield return new WaitForSeconds(_d);
		PlayPowerCutFx (_p);
	}

	public void PlayPowerCutFx(float withPitch = 1f){

		if (isMute )
			return;


		for (int i = 0; i < powerCut.Length; i++) {
			AudioSource sl = powerCut [i].GetComponent<AudioSource> ();
			if (!sl.isPlaying) {
				// Pitch follows the time scale; for example, 1.2 at timeScale 0.5 plays at 0.6.
				sl.pitch = withPitch * Time.timeScale;
				sl.Play ();
				break;
			}
		}
	}


	public void PlayNoCutFx(){

		if (isMute )
			return;


		for (int i = 0; i < noCut.Length; i++) {
			AudioSource sl = noCut [i].GetComponent<AudioSource> ();
			if (!sl.isPlaying) {
				sl.Play ();
				break;
			}
		}

	}

	public void PlayBannerFx(){

		if (isMute )
			return;


		for (int i = 0; i < bannerMove.Length; i++) {
			AudioSource sl = bannerMove [i].GetComponent<AudioSource> ();
			if (!sl.isPlaying) {
				sl.Play ();
				break;
			}
		}

	}




	/// <summary>
	/// The caller must run this with StartCoroutine. It plays four no-cut sounds 0.15 s apart; with
	/// only three pooled sources, the fourth is dropped if all are still playing.
	/// </summary>
	public IEnumerator PlayGameOver2(){

		if (isMute )
			yield break;
		
		for (int i = 0; i < 4; i++) {
			PlayNoCutFx ();
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (0.15f));
		}
	}

	public void PlayGameOverFx(float withPitch = 1f){

		if (isMute )
			return;


		AudioSource ml = gameOver [0].GetComponent<AudioSource> ();
		// A call made while the single game-over source is playing is ignored, not restarted.
		if (!ml.isPlaying) {
			ml.pitch = withPitch;
			ml.Play ();
		}
	}

	// Sonido de MONEDA
	public void PlayCoinFx(){
		if (isMute )
			return;


		for (int i = 0; i < coins.Length; i++) {
			AudioSource cs = coins [i].GetComponent<AudioSource> ();
			if (!cs.isPlaying) {
				cs.Play ();
				break;
			}
		}

	}


	public void PlayCoinUltraStyleFx(){
		
		if (isMute )
			return;

		StartCoroutine (ultraCoins());
	}

	IEnumerator ultraCoins(){
		// Plays up to three coin sounds 0.1 s apart. A busy source is skipped without waiting, so
		// fewer sounds may play and they may come sooner.
		for (int i = 0; i < 3; i++) {
			AudioSource cs = coins [i].GetComponent<AudioSource> ();
			if (!cs.isPlaying) {
				cs.Play ();
				yield return new WaitForSeconds (0.1f);
			}
		}
	}


	// Para los VARIOS CORTES, cambiamos el sonido según modo
	public void reAssignCutAudioClip(AudioClip _c, float _volume = 1f){
		// Setting sl.name renames the GameObject. Sources that are playing keep their current clip
		// and are marked "fx-none"; idle ones get the new clip and volume and the name "fx-" plus
		// their index. This method ignores the mute flag.
		for (int i = 0; i < slicing.Length; i++) {
			AudioSource sl = slicing [i].GetComponent<AudioSource> ();
			// Unity's implicit bool check skips an object that has no AudioSource.
			if (sl) {
				if (sl.isPlaying) {
					sl.name = "fx-none";
				} else {
					sl.clip = _c;
					sl.volume = _volume;
					sl.name = "fx-"+i;
				}
			}
		}
	}


	public void playClick1(){
		if (isMute )
			return;

		click_1.GetComponent<AudioSource> ().Play ();
	}


	public void playClick2(){
		if (isMute )
			return;

		click_2.GetComponent<AudioSource> ().Play ();
	}
}
