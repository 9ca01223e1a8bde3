/*
 * Runs every ad flow in the game on top of the Heyzap SDK: a bottom banner, interstitials,
 * rewarded videos behind an in-game offer screen, and a promo square placed via TelbetorPromo. A
 * stored no-ads purchase flag, read once in Start and kept in _playerHasNOAds, turns off the
 * banner, interstitials and promo calls, but not rewarded videos. Two counters pace the offers:
 * videoAdsTryShowCounter grows on each showVideoAdsScreen call that shows no offer and is reset
 * when the offer screen opens, and squareTelbetorSessionCounter does the same for the square.
 * InitAllADS must run before any Heyzap call can deliver ads or reward callbacks.
 */
using UnityEngine;
using System.Collections;
public class AdsManager : MonoBehaviour {
	
	#region global
	[Header("video incentiviced Ads Screen")]
	public GameObject videoAdsScreen;
	[Header("Position for Telbetor Square")]
	[SerializeField][Space(20)]private GameObject GOPositionTelbetorSquare;
	[HideInInspector]public bool wasActiveLastStep;
	private bool ADShasLoaded;
	#endregion


	#region VideoAds


	#region config

	[Header("Interval between calls to show Video Ads")]
	public int videoAdsInterval=5;
	public int rewardedForCompleteView=20;
	/// <summary>
	/// Counts showVideoAdsScreen calls since the offer screen last opened; with videoAdsInterval 5
	/// it must reach 4, so the offer can appear on the fifth call at the earliest.
	/// </summary>
	private int videoAdsTryShowCounter=0;
	/// <summary>
	/// With 3, canShowTelbetorSquare returns true on its third call after a reset, since it needs
	/// the counter to reach 2.
	/// </summary>
	public int sQuareInterval=3;
	private int squareTelbetorSessionCounter=0;
	#endregion
	#region hideInspectors
	private GameObject videoAdButton;
	private GameObject rewardedLabel;
	private GameObject papers;
	#endregion

	public bool interstitialsReadyToShow;
	private Heyzap.HZIncentivizedAd.AdDisplayListener Rewardlistener;
		[HideInInspector]
	public bool isRewardVideoAvailable{
		get{ 
			return Heyzap.HZIncentivizedAd.IsAvailable();
		}
	}
	/// <summary>
	/// The child lookups work while the screen is inactive. The no-ads flag is cached before the
	/// promo coroutine and fetchSquare run, because both read the cached field.
	/// </summary>
	void Start () {
		
		videoAdsScreen.SetActive(false);
		videoAdButton=videoAdsScreen.transform.FindChild("VideoAdsBtn").gameObject;
		rewardedLabel=videoAdsScreen.transform.FindChild("rewardedLabel").gameObject;
		papers=videoAdsScreen.transform.FindChild("papers").gameObject;
		videoAdButton.GetComponent<buttonActionNonUI>().OnPressButtonEvent+=videoAdBtnPress;
		_playerHasNOAds=this.PlayerHasBuyNoAds;
		Debug.Log("NOADS :"+this._playerHasNOAds);
		StartCoroutine(showTelbetorPromo());
		fetchSquare();
	}
	string rr_ad="(k)";
	
	/// <summary>
	/// Each frame with more than four touches on screen shows a one-second banner.
	/// </summary>
	void Update(){
		if(Input.touchCount>4){
			GameManager.instance.bannerManager.ShowBanner(rr_ad, 1.0f, "+1", false);
		}
	}
	/// <summary>
	/// ADShasLoaded makes every later call do nothing, so the SDK starts and the listener is
	/// attached only once. The listener is built before SetDisplayListener so that rewardCallback
	/// receives the video results.
	/// </summary>
	public void InitAllADS(){
		if(!this.ADShasLoaded){
			this.ADShasLoaded=true;
			string appId2 = "YOUR_HEYZAP_PUBLISHER_ID";
			this.init_HEYZAP(appId2);
			this.fetchRewardVideoAds();
			this.Rewardlistener+=this.rewardCallback;
			Heyzap.HZIncentivizedAd.SetDisplayListener(this.Rewardlistener);
			this.showBanner();
		}
	}
	// Heyzap
	private void init_HEYZAP(string id){
		Heyzap.HeyzapAds.Start (id, 0);
	}

	//video incentived ADS
	public bool showVideoAdsScreen(){
		if(this.interstitialsReadyToShow){
			Debug.Log("Show interstitials");
			this.showInterstitial();
			this.videoAdsTryShowCounter++;
			this.interstitialsReadyToShow=false;
			return false;
		}
		Debug.Log("try");
		if(FullRewardVideoShowable()){

			Debug.Log("try show v ads");
			videoAdsScreen.SetActive(true);
			videoAdButton.SetActive(true);
			rewardedLabel.GetComponent<TextMesh>().text=rewardedForCompleteView.ToString();
			videoAdsTryShowCounter*=0;
			return true;

		}else{
			videoAdsTryShowCounter++;
			return false;
		}
	}
	public void resetVideoAdsRewardCount(){
		videoAdsTryShowCounter*=0;
	}
	public void prepareForINterstitials(){
		this.interstitialsReadyToShow=true;
		Heyzap.HZInterstitialAd.Fetch();
	}
	/// <summary>
	/// Only acts while the offer screen is up, and it sets up an interstitial for the next
	/// showVideoAdsScreen call. So declining the video offer leads to an interstitial next time.
	/// </summary>
	public void dismissVideoAds(){
		if(videoAdsScreen.activeSelf){
			this.interstitialsReadyToShow=true;
			Heyzap.HZInterstitialAd.Fetch();
			hideVideoAdsScreen();
		}
	}
	public void hideVideoAdsScreen(){
		videoAdsScreen.SetActive(false);
	}
	public void OnlyShowVideoAdsScreen(){
		videoAdsScreen.SetActive(true);
	}
	void videoAdBtnPress(GameObject g){
		GameManager.instance.statsManager.HideStatsMenu();
		this.showRewardVideoAds();
	}

	/// <summary>
	/// Example: with videoAdsInterval 5 and a counter of 3 this is false; with a counter of 4 it is
	/// true, but only if Heyzap reports a rewarded ad as loaded.
	/// </summary>
	public bool FullRewardVideoShowable(){
		if(isRewardVideoAvailable&&videoAdsTryShowCounter>=videoAdsInterval-1){
			return true;
		}else{
			
			return false;
		}
	}
	public void OpenTelbetorPromo(){
		StartCoroutine(showTelbetorPromo());
	}
	IEnumerator showTelbetorPromo(){
		if(_playerHasNOAds){
			yield break;
		}
		TelbetorPromo.RequestTelbetorPromo();
		yield return null;
	}
	public void fetchSquare(){
		if(_playerHasNOAds){
		}else{
		TelbetorPromo.FetchTelbetorSquare();
		}
	}
	public bool squareIsReady=false;
	private bool squareIsActive=false;

	/// <summary>
	/// The screen point's y is flipped to count from the top of the screen and then halved on
	/// retina devices. Example: screen height 1136 and point y 900 give 236, and 118 on retina.
	/// Without an anchor object the square goes to (0,0). Showing also resets the session counter.
	/// </summary>
	public bool  showSquare(){

		if(_playerHasNOAds){
			return false;
		}
		var result = Vector2.zero;
		float adjust=GameManager.instance.isRetina? 0.5F:1f;
		if(GOPositionTelbetorSquare!=null){

			 result= Camera.main.WorldToScreenPoint(GOPositionTelbetorSquare.transform.position);
		
			result.y=Screen.height-result.y;
			result*=adjust;
		}
		TelbetorPromo.ShowTelbetorSquare(result.x, result.y);
		this.squareIsActive=true;
		squareTelbetorSessionCounter*=0;
		return true;
	}
	/// <summary>
	/// After removal a new square is fetched at once, so one is loaded for the next showSquare.
	/// </summary>
	public void removeSquare(){
		if(this.squareIsActive){
		TelbetorPromo.RemoveTelbetorSquare();
			this.squareIsActive=false;
			this.squareIsReady=false;
			this.fetchSquare();

		}
	}
	public bool canShowTelbetorSquare(){
		if(this.squareTelbetorSessionCounter>=this.sQuareInterval-1){
			return true;
		}else{
			squareTelbetorSessionCounter++;
			return false;
		}
	}

	//interstitials ads
	 private void showBanner(){
		if(!_playerHasNOAds){
			// Show a banner at the bottom of the screen.
			Heyzap.HZBannerShowOptions bannerOptions = new Heyzap.HZBannerShowOptions ();
			bannerOptions.Position = "bottom";
			Heyzap.HZBannerAd.ShowWithOptions (bannerOptions);
		}
	}
	private void destroyBanner(){
		Heyzap.HZBannerAd.Destroy();
	}
	private void showInterstitial(){
		if(!_playerHasNOAds &&Heyzap.HZInterstitialAd.IsAvailable()){
			Heyzap.HZInterstitialAd.Show ();
		}
	}
	
	//Video ads
	public void fetchVideoAds(){
		Heyzap.HZVideoAd.Fetch ();
		
	}
	public void showVideoAds(){
		if (Heyzap.HZVideoAd.IsAvailable()) {
			Heyzap.HZVideoAd.Show ();

		}else{
			fetchVideoAds ();
		}
		
	}

	#region incentiviced Ads
	public void fetchRewardVideoAds(){
		Heyzap.HZIncentivizedAd.Fetch();
		
	}
	/// <summary>
	/// A new fetch is always requested, whether or not a video was available to show.
	/// </summary>
	public void showRewardVideoAds(){
		
		if(Heyzap.HZIncentivizedAd.IsAvailable()){

			Heyzap.HZIncentivizedAd.Show();
		}
		this.fetchRewardVideoAds();
	}
	/// <summary>
	/// Any result other than complete or incomplete is ignored.
	/// </summary>
	void rewardCallback(string adState, string adTag) {
		if(adState.Equals("incentivized_result_complete")) {
			Debug.Log("video complete!!");
			//aqui deliver reward
			StartCoroutine(completeVideoView());

		}else if(adState.Equals("incentivized_result_incomplete")){
			GameManager.instance.bannerManager.ShowBanner("video incomplete", 3.0f, "see entire for a reward", false);

			this.videoAdsScreen.SetActive(false);
			GameManager.instance.statsManager.ShowStatsMenu();
		}
	}
	#region Reward Delivery
	/// <summary>
	/// The coins are added one second after the effects start. After one more second the flow
	/// branches. On the main menu only the video button is re-evaluated and the offer screen stays
	/// as it is. Elsewhere the screen is hidden, a log banner is shown when no gift is unlocked,
	/// and the stats menu is shown again.
	/// </summary>
	IEnumerator completeVideoView (){
		videoAdButton.SetActive (false);
		rewardedLabel.GetComponent<TextMesh>().text="+ "+rewardedForCompleteView.ToString();
		GameManager.instance.soundManager.PlayGiftFx(1.0f);
		GameManager.instance.particleManager.playPapers(Vector3.zero);
		GameManager.instance.visualEffects.pulseInvertedColors(Color.yellow, 0.03f, 10,true);
		yield return new WaitForSeconds(1.0f);
		GameManager.instance.soundManager.PlayCoinUltraStyleFx();
		GameManager.instance.currencyManager.addCoinsToInventory(this.rewardedForCompleteView);
		yield return new WaitForSeconds(1.0f);
		if(GameManager.instance.UI_MainMenu.activeSelf){
			GameManager.instance.UI_MainMenu.GetComponent<MainMenuAnim>().ActivateVideoButton();
			yield break;
		}else{
			bool hasgift=GameManager.instance.randomUnlockManager.ShownewObjectAvailableGameOverScreen();
		
			GameManager.instance.statsManager.HideStatsMenu();

			if(hasgift){
				hideVideoAdsScreen();
			}else{
				hideVideoAdsScreen();
				GameManager.instance.statsManager.ShowLogBanner(0);
			}
			GameManager.instance.statsManager.ShowStatsMenu();
		}
	}
	#endregion
	#endregion
	#region noAds player Pref
	#region props
	private bool _playerHasNOAds;
	/// <summary>
	/// Only a stored value of exactly 1 counts as bought, and 0 is the default when nothing is
	/// stored. Setting the property also updates the cached field, and setting it to true removes
	/// the banner that is showing.
	/// </summary>
	public bool PlayerHasBuyNoAds{
		get{
			bool result=false;
			if(SecurePlayerPrefs.GetInt("PlayerHasBuyNoAds",GameManager.instance.Password_player_pref,0)==1){
				result=true;
			}
			return result;
		}
		set{
			int to_store_var=0;
			if(value==true){
				to_store_var=1;
				SecurePlayerPrefs.SetInt("PlayerHasBuyNoAds", to_store_var,GameManager.instance.Password_player_pref);
				destroyBanner();
				_playerHasNOAds=true;
			}else{
				to_store_var=0;
				SecurePlayerPrefs.SetInt("PlayerHasBuyNoAds", to_store_var,GameManager.instance.Password_player_pref);
				_playerHasNOAds=false;
			}
		}
	}
	#endregion
	#endregion
	#endregion
}
