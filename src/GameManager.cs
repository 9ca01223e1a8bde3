/*
 * Acts as the scene-wide hub. Awake publishes the single instance, then InitGame caches sibling
 * components and tagged UI objects, hides the in-game panels, and starts timed coroutines that
 * either auto-run the tutorial on first launch or play the menu animation. Play starts through
 * RunTheLevel or runTutorial, and both act only from the Menu state. The countdown routine gates
 * the real game start. Pause, unpause, promotion show and close, and application pause all drive
 * GameState and Time.timeScale together, so other components can read GameState to know which
 * phase the game is in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;


public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to the GameManager that woke. Other classes reach every manager through this
	/// reference, so it is null until Awake has run.
	/// </summary>
	public static GameManager instance{get; private set;}
	/// <summary>
	/// Decides which actions are allowed. RunTheLevel and runTutorial act only in Menu. setPause
	/// pauses only in Running and resumes only in Pause. A pause request is ignored while the state
	/// is Showpromoting.
	/// </summary>
	public State GameState = State.Menu;

	/// <summary>
	/// Pairs a camera background colour with the colour applied to the score sprite. It is
	/// Serializable so the pallete array can be edited in the Inspector.
	/// </summary>
	[System.Serializable]	
	public struct Pallete{
		
		public Color cameraColor;
		public Color scoreColor;
		public Pallete(Color _cameraColor, Color _scoreColor){
			cameraColor =  _cameraColor;
			scoreColor = _scoreColor;
		}
	}

	[HideInInspector]
	public GameController gameController;
	
	[HideInInspector]
	public SoundManager soundManager;

	/// <summary>
	/// Holds the last captured screen region. shotRoutine destroys the previous texture before
	/// allocating a new one, so only one capture exists at a time.
	/// </summary>
	public Texture2D screenshot_tex2d;

	/// <summary>
	/// Set true after the first completed capture and never reset in this class.
	/// </summary>
	[HideInInspector]
	public bool hasScreenShot;

	public string Password_player_pref = "YOUR_PLAYER_PREF_PASSWORD";

	public Pallete[] pallete;

	/// <summary>
	/// The world-space point under the screen's bottom-left pixel, computed once in InitGame from
	/// the main camera.
	/// </summary>
	[HideInInspector]
	public Vector2 WorldStartScreen;
	/// <summary>
	/// The world-space point under the top-right pixel, which is a position rather than a width and
	/// height. InitGame uses its x to place the currency UI 2.8 units from the right edge.
	/// </summary>
	[HideInInspector]
	public Vector2 WorldSizeScreen;

	/// <summary>
	/// Handles the promotion-shown event. It remembers the current state so OnPromoClose can return
	/// to it. Outside the menu it pauses first, because setPause ignores the request once the state
	/// is Showpromoting.
	/// </summary>
	void OnPromoLoad() {
		Debug.Log("show my promo plugin");

		_lastState = GameState;

		if(_lastState != State.Menu) {

			interstitielDidLoad(null);
		}

		GameState = State.Showpromoting;
	}

	/// <summary>
	/// Handles the promotion-closed event. A game that was Running comes back as Pause, not
	/// Running, because the earlier setPause already stored the time scale and froze time. The
	/// player therefore resumes through the normal setPause(false) path.
	/// </summary>
	void OnPromoClose() {
		Debug.Log("OnPromoClose");

		if(_lastState == State.Running) {
				GameState = State.Pause;
		} else {

			GameState = _lastState;
		}

		// Reinitialises ads after every close, whatever the previous state was.
		interstitielDidClose(null);
	}


	/// <summary>
	/// The message argument is not read. It only requests a pause, which setPause ignores unless
	/// the game is Running.
	/// </summary>
	public void interstitielDidLoad(string message){

		setPause(true);
	}
	public void interstitielDidClose(string message){
		adManager.InitAllADS();
	}

	/// <summary>
	/// Marks the ad manager's square slot as ready; nothing in this class resets the flag.
	/// </summary>
	public void squareTelbetorReady(string message){

		adManager.squareIsReady = true;
	}

	public enum State {
        Pause,
        Running,
        Purchasing,
        Showpromoting,
        Menu
	}

	/// <summary>
	/// Treats any screen above 250 dpi as high density.
	/// </summary>
	public bool isRetina{
		get {
			if(Screen.dpi > 250 ){

				return true;
			}

			return false;
		}
	}
	/// <summary>
	/// Both conditions must hold. For example, 326 dpi at 750 px wide gives false, and 401 dpi at
	/// 1242 px gives true. setPause and unpauseEnum use this to choose a dark overlay instead of a
	/// blur.
	/// </summary>
	public bool isRetinaAndBigScreen{
		get {

			if( (Screen.dpi > 250)  && (Screen.width > 1200) ){

				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// instance is assigned before InitGame, so anything InitGame triggers that goes through
	/// GameManager.instance already finds this object.
	/// </summary>
	void Awake(){

		instance = this;
		InitGame();
        StartCoroutine(LoadAdsIfIsANDROID());

    }

    /// <summary>
    /// Waits five seconds of scaled time, then initialises ads only if the no-ads flag is not set.
    /// A zero time scale delays this wait.
    /// </summary>
    IEnumerator LoadAdsIfIsANDROID(){
        
        yield return new WaitForSeconds(5);
        if (!adManager.PlayerHasBuyNoAds)
        {
            adManager.InitAllADS();

        }
    }

	[HideInInspector]
	public EncryptManager encryptManager;
	[HideInInspector]
	public LivesManagerUI livesManager;
	[HideInInspector]
	public BannerManager  bannerManager;
	[HideInInspector]
	public ScoreManager scoreManager;
	[HideInInspector]
	public StatsManager statsManager;
	[HideInInspector]
	public ParticleManager particleManager;
	[HideInInspector]
	public CurrencyManager currencyManager;
	[HideInInspector]
	public SlideMenuManager slideMenuManager;
	[HideInInspector]
	public SlideCharacters slideChars;
	[HideInInspector]
	public FreeGiftSystem freeGiftSys;
	[HideInInspector]
	public RandomUnlockCharacterManager randomUnlockManager;
    [HideInInspector]
    public VisualEffectsManager visualEffects;
    [HideInInspector]
    public ExplosionAnimated explosionAnim;
    [HideInInspector]
    public BigBannerManager bigBannerManager;
    [HideInInspector]
    public AdsManager adManager;
    [HideInInspector]
    public ShareRewardManager shareRewardmanager;
    [HideInInspector]
    public LocalizationManager localizationManager;
    [HideInInspector]
    public InAppManager inAppManager;
    [HideInInspector]
    public GCentreManager gCentreManager;
    [HideInInspector]
    public InfoManager infoManager;

    public GameObject inAppManagerGameObject;

	[HideInInspector]
	public RectTransform canvas;

	[HideInInspector]
	public GameObject UI_Score;
	[HideInInspector]
	public GameObject UI_Lives;
	[HideInInspector]
	public GameObject UI_MainMenu;
	[HideInInspector]
	public GameObject UI_Banner;
	[HideInInspector]
	public GameObject UI_ButtonPause;
	[HideInInspector]
	public GameObject UI_Line;
	[HideInInspector]
	public GameObject UI_Line1;
	[HideInInspector]
	public GameObject UI_Line2;
	[HideInInspector]
	public GameObject UI_Pause;
	[HideInInspector]
	public GameObject UI_SlideCharactersMenu;
	[HideInInspector]
	public GameObject UI_SlideMenuScreen;
    [HideInInspector]
    public GameObject UI_ItemsHolder;

    [HideInInspector]
	public GameObject UI_Currency;

    [HideInInspector]
    public GameObject UI_FreeGiftScreen;

    [HideInInspector]
    public GameObject UI_RandomUnlockCharacter;   

	/// <summary>
	/// InitGame sets nameOfShot and pathOfShot, but shotRoutine keeps the capture only in memory.
	/// </summary>
	[HideInInspector]
	public string nameOfShot;
	[HideInInspector]
	public string pathOfShot;
    /// <summary>
    /// True only on the launch that first stored the ft preference, and cleared by
    /// tutorialComplete. checkAndRun and RunTheLevel read it to choose between the tutorial and
    /// normal play.
    /// </summary>
    [HideInInspector]
    public bool getFirstPlays;

	/// <summary>
	/// Component references come from this GameObject, except GameController, which is found by
	/// tag, and InAppManager, which comes from inAppManagerGameObject. Tag lookups only find active
	/// objects, so every tagged UI element is fetched before any of them is deactivated further
	/// down.
	/// </summary>
	void InitGame(){
		GameState = State.Menu;
		nameOfShot = "shot.bytes";
		pathOfShot =  Path.Combine ("file://", nameOfShot);


		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		encryptManager = this.GetComponent<EncryptManager>();
		livesManager = this.GetComponent<LivesManagerUI>();
		bannerManager = this.GetComponent<BannerManager>();
		scoreManager = this.GetComponent<ScoreManager>();
		soundManager = this.GetComponent<SoundManager>();
		statsManager = this.GetComponent<StatsManager>();
		particleManager = this.GetComponent<ParticleManager>();
		currencyManager = this.GetComponent<CurrencyManager>();
		freeGiftSys = this.GetComponent<FreeGiftSystem>();
		randomUnlockManager = this.GetComponent<RandomUnlockCharacterManager>();
        visualEffects = this.GetComponent<VisualEffectsManager>();
        explosionAnim = this.GetComponent<ExplosionAnimated>();
        bigBannerManager = this.GetComponent<BigBannerManager>();
        adManager = this.GetComponent<AdsManager>();
        shareRewardmanager = this.GetComponent<ShareRewardManager>();
        localizationManager = this.GetComponent<LocalizationManager>();
        inAppManager = inAppManagerGameObject.GetComponent<InAppManager>();
        gCentreManager = this.GetComponent<GCentreManager>();
        infoManager = this.GetComponent<InfoManager>();

      


        // Both corners are converted using the main camera's position at Awake time.
        WorldStartScreen = Camera.main.ScreenToWorldPoint(Vector3.zero);
		WorldSizeScreen = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));

        // Subscribed on each Awake and not unsubscribed in this class.
        telbetor.crosspromo.Promotion.OnPromotionShow += OnPromoLoad;
        telbetor.crosspromo.Promotion.OnPromotionClose += OnPromoClose;

        UI_Score = GameObject.FindGameObjectWithTag("UI_Score");
		UI_Lives = GameObject.FindGameObjectWithTag("UI_Lives");
		UI_MainMenu = GameObject.FindGameObjectWithTag("UI_MainMenu");
		UI_Banner = GameObject.FindGameObjectWithTag("UI_Banner");
		UI_ButtonPause = GameObject.FindGameObjectWithTag("UI_ButtonPause");

		UI_Line = GameObject.FindGameObjectWithTag("Line");
		UI_Line1 =  GameObject.FindGameObjectWithTag("Line1");
		UI_Line2 = GameObject.FindGameObjectWithTag("Line2");
		UI_SlideCharactersMenu = GameObject.FindGameObjectWithTag("UI_SlideCharactersMenu");


		UI_Currency = GameObject.FindGameObjectWithTag("UI_Currency");
        UI_FreeGiftScreen = GameObject.FindGameObjectWithTag("UI_FreeGiftScreen");
        UI_RandomUnlockCharacter = GameObject.FindGameObjectWithTag("UI_RandomUnlockCharacter");



        // UI_Pause, a sibling of UI_Lives, is found by child name rather than by tag. Child lookup
        // by name still reaches it after it is deactivated below.
        UI_Pause = UI_Lives.transform.parent.FindChild("UI_Pause").gameObject;

		slideChars =  UI_SlideCharactersMenu.transform.FindChild("UI_SlideCharactersItems").GetComponent<SlideCharacters>();


		UI_SlideMenuScreen = UI_SlideCharactersMenu.transform.FindChild("UI_SlideMenuManager").gameObject;
		UI_ItemsHolder = UI_SlideCharactersMenu.transform.FindChild("UI_ItemsHolder").gameObject;
		slideMenuManager = UI_SlideMenuScreen.GetComponent<SlideMenuManager>();


		UI_Score.SetActive(false);
		UI_Lives.SetActive(false);

		
		UI_Line.SetActive(false);
		UI_Line1.SetActive(false);
		UI_Line2.SetActive(false);
		
		UI_Pause.SetActive(false);
		UI_SlideMenuScreen.SetActive(false);

        UI_FreeGiftScreen.SetActive(false);
        UI_RandomUnlockCharacter.SetActive(false);

        
        Vector3 tempPos = UI_Currency.transform.position;

        // Keeps the currency display 2.8 world units to the left of the world x of the right
        // screen edge.
        tempPos.x = WorldSizeScreen.x - 2.8f;

        UI_Currency.transform.position = tempPos;

        // Both coroutines wait on scaled time before doing anything. checkAndRun reads
        // getFirstPlays, which the next line assigns after the coroutine has started but well
        // before its one-second wait ends.
        StartCoroutine(setOnLoadActiveCharacter());

        StartCoroutine(checkAndRun());

        // Reading the preference also writes ft=1, so the tutorial is offered automatically only
        // on the first launch, even if it is never finished.
        getFirstPlays = firstTimePlaying();



	}

    /// <summary>
    /// After one second, either starts the tutorial for a first-time player or plays the main menu
    /// animation.
    /// </summary>
    IEnumerator checkAndRun(){
        yield return new WaitForSeconds(1f);
        Debug.Log(getFirstPlays + "  :fist");
        if (getFirstPlays)
        {
            StartCoroutine(autoStartTutorial());

        }
        else
        {
            UI_MainMenu.GetComponent<MainMenuAnim>().startAnim();
            Debug.Log("try execute staranim");
        }
    }

    /// <summary>
    /// Hides the menu and currency one frame later, then waits another second before calling
    /// runTutorial, which does nothing unless GameState is still Menu.
    /// </summary>
    IEnumerator autoStartTutorial()
    {
        yield return null;

        UI_MainMenu.SetActive(false);
        UI_Currency.SetActive(false);

        yield return new WaitForSeconds(1f);
        runTutorial();
    }


    /// <summary>
    /// Returns true exactly once per installation. The first call sees the default 0 and stores 1,
    /// and every later call returns false.
    /// </summary>
    public bool firstTimePlaying(){
        int player_first_time = PlayerPrefs.GetInt("ft", 0);

        if (player_first_time == 0){

            PlayerPrefs.SetInt("ft", 1);

            return true; 
        }
        else{

            return false;
        }
    }



    /// <summary>
    /// Clears the first-play flag so the next RunTheLevel starts a normal level, rewrites ft as 1,
    /// then asks the ad manager to open a promotion.
    /// </summary>
    public void tutorialComplete(){

        getFirstPlays = false;

        PlayerPrefs.SetInt("ft", 1);

        GameManager.instance.adManager.OpenTelbetorPromo();
    }

    /// <summary>
    /// Shows a 3, 2, 1, GO countdown about 0.8 s apart, plays a sound, and yields true last.
    /// runCurrentLevel treats that final value as the routine's result.
    /// </summary>
    IEnumerator showBannerWaitRoutine(){

        bannerManager.ShowBanner(". . .",0.75f,"3",false);
        yield return new WaitForSeconds(0.8f);


        bannerManager.ShowBanner(". .",0.75f,"2",false);
        yield return new WaitForSeconds(0.8f);


        bannerManager.ShowBanner(".",0.75f,"1",false);
        yield return new WaitForSeconds(0.8f);


        bannerManager.ShowBanner("GO",0.75f,"!",true);
        yield return new WaitForSeconds(0.3f);

        soundManager.PlayShapeBoundingFx();
   
        yield return true;
    }

    /// <summary>
    /// Hides the menu, shows the line and score, and runs the countdown. It starts the game only if
    /// the countdown reported true. RunTheLevel has already set GameState to Running before this
    /// coroutine begins.
    /// </summary>
    IEnumerator runCurrentLevel(){



        yield return new WaitForSeconds(0.1f);



        UI_MainMenu.SetActive(false);
        UI_Line.SetActive(true);
        UI_Score.SetActive(true);

        soundManager.playClick1();

        Coroutine<bool> routine = MonoBehaviorExt.StartCoroutine<bool>(this, showBannerWaitRoutine());
        yield return routine.coroutine;
       
        if(routine.Value){//success
            gameController.restoreGameInfo();
            gameController.startGame(false);
        }



    }

    /// <summary>
    /// Starts play, but only from Menu. Because GameState becomes Running at once, repeated taps
    /// while a level is starting are ignored.
    /// </summary>
    public void RunTheLevel() {

		if(GameState == State.Menu){

            if(getFirstPlays){
                runTutorial();
            }else{
                GameState = State.Running;
                StartCoroutine(runCurrentLevel());
            }


		}
	}
    /// <summary>
    /// Runs the tutorial with score and lives hidden and the score component disabled.
    /// gameController.tutorial is set before startGame so the game starts in tutorial mode. While
    /// that flag is true, setPause and unpauseEnum leave canPlay alone.
    /// </summary>
    public void runTutorial(){

        if(GameState == State.Menu){

            GameState = State.Running;
         

            UI_Score.SetActive(false);
            UI_Lives.SetActive(false);
            UI_MainMenu.SetActive(false);
            UI_Currency.SetActive(false);
            UI_Line.SetActive(true);

            soundManager.PlaySlicingFx(1f);

            gameController.restoreGameInfo();
            scoreManager.enableComponent(false);

            gameController.tutorial = true;
            gameController.startGame(false);
        }
    }

	/// <summary>
	/// Replaces any Inspector-assigned array with a fixed table of seven camera and score colour
	/// pairs. Channels are written as 0–255 values divided by 255f; for example, 40/255f is about
	/// 0.157.
	/// </summary>
	public void initPallete(){
		
		pallete = new Pallete[7];

		int count = 0;
		pallete[count] = new Pallete(new Color(40/255f,182/255f, 245 / 255f), new Color(255/255f,0,0) );
		count++;
		pallete[count] = new Pallete(new Color(109/255f,117/255f,160/255f), new Color(254/255f,213/255f,254/255f) );
		count++;
		pallete[count] = new Pallete(new Color(0,223/255f,212/255f), new Color(255/255f,0,0) );
		count++;
		pallete[count] = new Pallete(new Color(12/255f,253/255f,217/255f), new Color(40/255f,182/255f,245/255f) );
		count++;
		pallete[count] = new Pallete(new Color(209/255f,18/255f,121/255f), new Color(40/255f,18/255f,221/255f) );
		count++;
		pallete[count] = new Pallete(new Color(254/255f,94/255f,122/255f), new Color(254/255f,213/255f,134/255f) );
		count++;
		pallete[count] = new Pallete(new Color(254/255f,213/255f,134/255f), new Color(254/255f,94/255f,122/255f) );
		
	}

	/// <summary>
	/// Builds the palette only when the array is null; an Inspector-assigned array is used as it
	/// is. With restore set, entry 0 is applied. Otherwise the integer Random.Range(0, Length)
	/// picks an index from 0 to Length-1, since its upper bound is exclusive.
	/// </summary>
	public void assignPallete(bool restore=false){

		if(pallete == null){

			initPallete();
		}

		// The score text sprite is the child named bnt under UI_Score.
		GameObject scoreTxt = UI_Score.transform.FindChild("bnt").gameObject;


		if(restore ){

			Camera.main.backgroundColor = pallete[0].cameraColor;
			scoreTxt.gameObject.GetComponent<SpriteRenderer>().color = pallete[0].scoreColor;
			return;

		}

		int rnd = UnityEngine.Random.Range(0,pallete.Length);

			scoreTxt.gameObject.GetComponent<SpriteRenderer>().color = pallete[rnd].scoreColor;
			Camera.main.backgroundColor =pallete[rnd].cameraColor;




	}
	/// <summary>
	/// Waits 1.5 s before reading the active character ID. mixFrutal forces item 0, and a negative
	/// ID applies nothing.
	/// </summary>
	IEnumerator setOnLoadActiveCharacter(){

		yield return new WaitForSeconds(1.5f);
		
		int _item = slideChars._activeCharacterID;

		if(gameController.mixFrutal)
			_item = 0;

		if (_item > -1 ) {
			
			slideChars.AssignItemsToGameSprite (_item);
		} 
		
	}

	public void takeScreenShot(){

		Debug.Log("SCREENSHOT");
		StartCoroutine(shotRoutine());

	}


	/// <summary>
	/// Waits for the end of the frame so the rendered image is complete before ReadPixels. It keeps
	/// the middle 7/8 of the width and the top 60% of the height. On 1080×1920, the source rect
	/// starts at (67, 768) and is 945×1152.
	/// </summary>
	IEnumerator shotRoutine(){

		yield return new WaitForEndOfFrame();


		// Moving the camera here only affects later frames. The pixels read below come from the
		// frame that just finished.
		Camera.main.gameObject.transform.position = new Vector3(0,0,-10);	

		int width = Screen.width;
		int height = Screen.height;

		if(screenshot_tex2d) Destroy(screenshot_tex2d);
		screenshot_tex2d = new Texture2D((width - width/8), Mathf.RoundToInt(height*0.6f), TextureFormat.RGB24 , false);

		screenshot_tex2d.ReadPixels(new Rect(width/16, Mathf.RoundToInt(height*0.4f), width - width/8, Mathf.RoundToInt(height*0.6f)), 0,0);
		screenshot_tex2d.Apply();

		hasScreenShot = true;

	}




	/// <summary>
	/// Pausing needs value true and state Running. It blocks input outside the tutorial, shows an
	/// overlay, saves the time scale and freezes time. Resuming needs state Pause and is handed to
	/// unpauseEnum. Every other combination is ignored.
	/// </summary>
	public void setPause(bool value){


		Debug.Log("Pause: " + value);
		
        if (value && GameState == State.Showpromoting){

            return;
        }

		if(value && GameState == State.Running){ 


            if (!gameController.tutorial){
                gameController.canPlay = false;
            }

            if (isRetinaAndBigScreen)
            {
                visualEffects.ShowRegularTextureWithColor(new Color(0, 0, 0, 0.7f), -1);

            }
            else
            {
                visualEffects.showBlur(-1, 10, 1.0f, 0.0f);
            }

            // Saved so unpauseEnum can restore it when a big banner is visible.
            _lastTimeScale = Time.timeScale;

            Time.timeScale = 0;
            GameState = State.Pause;
			UI_Pause.SetActive(value);

		}
		else if(!value && GameState == State.Pause){
			StartCoroutine( unpauseEnum());
		}
	}

	/// <summary>
	/// Restores input and visuals at once, but waits 1.5 real seconds before restarting time,
	/// because a scaled wait would never finish while timeScale is 0. GameState becomes Running
	/// only after that wait.
	/// </summary>
	IEnumerator unpauseEnum(){
        Debug.Log("UNpase here");

			if(!gameController.tutorial){

            gameController.canPlay = true;

        }


        if (isRetinaAndBigScreen)
        {

            visualEffects.RestoreRegularTexture(0f);

        }
        else
        {
            visualEffects.RestoreBlur();
        }
        UI_Pause.SetActive(false);



        yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(1.5f));
		 

        // Time resumes at 1 normally, or at the saved pre-pause scale while the big banner is
        // visible.
        if (!bigBannerManager.isVisible)
        {

            Time.timeScale = 1;

        }
        else Time.timeScale = _lastTimeScale;
		GameState = State.Running;
	}

	/// <summary>
	/// Only the pause direction is forwarded. Returning to the app leaves the game paused until
	/// setPause(false) is called.
	/// </summary>
	void OnApplicationPause(bool pause) {

		if (pause)
			setPause (pause);
				

	}


	/// <summary>
	/// Written by OnPromoLoad and read by OnPromoClose.
	/// </summary>
	State _lastState;
	float _lastTimeScale;

    [Header("Link of the game")]
    public string LinkGame = "http://itunes.apple.com/app/slicing/idYOUR_APP_ID";

    /// <summary>
    /// Asks the Android package manager for a launch intent for bundleID. Both a null intent and an
    /// exception from that call return false. It only works on Android, where these Java classes
    /// exist.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
 
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (Exception ex)
        {  
            Debug.Log("exception" + ex.Message);
        }
        if (launchIntent == null)
            return false;
        return true;
    }



}
