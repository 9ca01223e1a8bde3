/*
 * Runs a Unity slicing game: shapes from a fixed pool are launched upward from the side of the
 * screen opposite the last tap, and a tap slices every active shape along one horizontal line, or
 * along three lines while the multi-slicer power-up lasts. Start fits the line endpoints and walls
 * to the screen size that GameManager reports, then initShape builds the pool. startGame picks and
 * launches a shape. Update turns a tap into performTheCut, which runs DoTheCut and branches on the
 * cutInfo it yields. FixedUpdate spots shapes that fell past the line uncut or dropped off screen,
 * which costs a life or launches the next shape. In the tutorial, a script keyed on _spawnCounter
 * replaces the random spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;
using Uzu;
using Kalagaan;
using SmartLocalization;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Result kinds that DoTheCut yields as its last value and performTheCut branches on. NoCut
	/// means no active shape was hit by any line.
	/// </summary>
	private enum cutInfo
	{
		CutWhite, CutBlack, CutInerte, CutSlowmo, CutMultiSlicer, NoCut
	};

	//-atributos
	public GameObject sprite;
	/// <summary>
	/// Scene object that starts in pool slot 0 and is launched as the black shape. Cutting it ends
	/// the run.
	/// </summary>
	public GameObject deadlySprite;
	/// <summary>
	/// Scene object that starts in pool slot 1. A power-up spawn replaces slot 1 with a new
	/// instance of this or of multiSlicerSprite.
	/// </summary>
	public GameObject slowmoSprite; 
	public GameObject multiSlicerSprite; 
	/// <summary>
	/// When set, every slice fragment gets a FadeAndDestroy component.
	/// </summary>
	public bool m_FadeFragments;
	/// <summary>
	/// When set, every slice fragment gets a ChildDestroy component.
	/// </summary>
	public bool m_destroyOnYAxis;
	/// <summary>
	/// Loaded from the saved setting in Start, where a stored 0 means false. When true, the pool
	/// holds unlocked catalogue shapes and normal spawns pick a random idle slot.
	/// </summary>
	[HideInInspector]
	public bool mixFrutal = true;
	/// <summary>
	/// Switches startGame, DoTheCut, performTheCut and the fall check to scripted steps keyed on
	/// _spawnCounter. readyGoShow clears it.
	/// </summary>
	public bool tutorial = false;
	/// <summary>
	/// Update ignores input while this is false. Tutorial steps set it when they freeze a shape to
	/// wait for a tap, DoTheCut clears it during the tutorial, and gameOver clears it.
	/// </summary>
	public bool canPlay = false;
	
	/// <summary>
	/// Shape pool. Slot 0 is the black shape, slot 1 the current power-up, and slots 2 and up the
	/// regular shapes. Activity of a slot is what marks it as in play.
	/// </summary>
	private GameObject[] _spriteAux;
	/// <summary>
	/// Three endpoint pairs: (0,1) is the main cut line and (2,3), (4,5) are the multi-slicer
	/// lines. The y of point 0 is also the reference height for tutorial freezes and missed-shape
	/// checks.
	/// </summary>
	private GameObject[] goPoints;//bounds points
	/// <summary>
	/// Cut effect on the main line; cutter2 and cutter3 sit under the two extra lines.
	/// </summary>
	private GameObject cutter1;//particle
	private GameObject cutter2;//particle
	private GameObject cutter3;//particle
	/// <summary>
	/// Walls repositioned in Start to the screen's left and right edges and top.
	/// </summary>
	private GameObject leftBound, rightBound, roofBound;//bounds
	
	/// <summary>
	/// Where pooled shapes are parked when initShape creates them.
	/// </summary>
	private Vector3 initPos;
	private Vector3 points;
	
	//-cuts & combos
	private float timeRuning = 0;
	/// <summary>
	/// True while slowDown has changed Time.timeScale. It makes further slowDown calls return at
	/// once and stops black shapes and power-ups from spawning.
	/// </summary>
	private bool isTimeSlow = false;
	/// <summary>
	/// Latched by a tap in Update and cleared by performTheCut once a result is handled.
	/// </summary>
	private bool key = false;
	/// <summary>
	/// Set by DoTheCut when a line hits a shape; it stops Update from starting more cut runs until
	/// performTheCut clears it.
	/// </summary>
	private bool cutting = false;
	
	/// <summary>
	/// Reused slice-result buffer, cleared after each shape so results of different shapes never
	/// mix.
	/// </summary>
	private List<SpriteSlicer2DSliceInfo> m_SlicedSpriteInfo = new List<SpriteSlicer2DSliceInfo>(2);
	private List<SpriteSlicer2DSliceInfo> m_ExplodeObjectInfo = new List<SpriteSlicer2DSliceInfo>(20);//for combos

	/// <summary>
	/// Number of launches in this run; it drives the difficulty tiers in startGame and every
	/// tutorial step.
	/// </summary>
	private int _spawnCounter = 0;
	private int _slicesNoCombosCount = 0;
	/// <summary>
	/// The Counter fields hold the current streak and are zeroed when a cut fails that test; the
	/// Stock fields only grow until gameOver zeroes them.
	/// </summary>
	private int _perfectCutCounter = 0;
	private int _perfectCutStock = 0;
	private int _powerCutCounter = 0;
	private int _powerCutStock = 0;
	/// <summary>
	/// Missed regular shapes this run, zeroed by gameOver.
	/// </summary>
	private int _losesCounter = 0;
	/// <summary>
	/// Black shapes sliced this run, zeroed by gameOver.
	/// </summary>
	private int _blacksCounter = 0;
	
	//-score
	private int lives = 1;
	/// <summary>
	/// Seconds startGameCoroutine waits before the next launch. The tutorial sets it per step, and
	/// restoreGameInfo and readyGoShow set it to 0.
	/// </summary>
	private float _spawnDelay = 0.9f;
	/// <summary>
	/// Perfect-cut award is n*5+n for a streak of n; the third perfect cut in a row gives 18.
	/// </summary>
	private int perfectCutScore = 5;
	/// <summary>
	/// Power-cut award is n+2 for a streak of n; the third power cut in a row gives 5.
	/// </summary>
	private int _powerCutScore = 2;

	//-monetizacion
	private int _howManyRegularCuts = 10;
	/// <summary>
	/// Coin rules: every 10th regular cut adds 1 coin, every 10th power cut adds 10, every 3rd
	/// perfect cut adds 5.
	/// </summary>
	private int _regularCoinsToAdd = 1;
	private int _howManyPowerCuts = 10;
	private int _powerCoinsToAdd = 10;
	private int _howManyPerfectCuts = 3;
	private int _perfectCoinsToAdd = 5;

	//colors for banners
	private Color grayColor = new Color(113/255f, 113/255f, 113/255f, 1);
	/// <summary>
	/// Colours passed to banners, particles and screen effects below.
	/// </summary>
	private Color greenColor = new Color (0, 223/255f, 212/255f);
	private Color greenWaterColor = new Color (158/255f, 255/255f, 174/255f);
	private Color blueColor = new Color (0, 33/255f, 1);
	private Color greyColor = new Color (178/255f, 178/255f, 178/255f);
	private Color pinkColor = new Color (255/255f, 54/255f, 158/255f);
	private Color orangeColor = new Color (193/255f, 59/255f, 55/255f);
	private Color redColor = new Color (237/255f, 113/255f, 97/255f);
	private Color whiteColor = new Color (255/255f, 235/255f, 151/255f);

	/// <summary>
	/// Progress toward the coin thresholds above, counted from 0 by the addCoins methods.
	/// </summary>
	private int _tempCutsCounter;
	private int _tempPowerCutsCounter;
	private int _tempPefectCutsCounter;

	/// <summary>
	/// True while the multi-slicer power-up lasts. It raises DoTheCut's line count from one to
	/// three and is cleared by restoreMultislicer or gameOver.
	/// </summary>
	private bool multiSlicer = false;

	/// <summary>
	/// Screen position of the last tap; startGame launches on the opposite half.
	/// </summary>
	private Vector2 tapPosition;

	//FIX IOS BUG
	private bool lastWasBlack = false;
	
	//jelly material for unique jelly shape
	private Material _newMatJelly;
	/// <summary>
	/// Replacement materials applied to fragments of Item20 and Item21 shapes; initShape loads them
	/// when such a shape is in the pool.
	/// </summary>
	private Material _newMatKala;

	//scale fot thr diferent sprites
	private Vector3 _initScaleSprite;

	//state variables for the cuts and the tutorial
	private int updateCycles = 0;
	/// <summary>
	/// Tutorial flags: restoreCalled makes the step-3 freeze happen once, checkSquare limits the
	/// miss effect to once per fall, and readyGoCalled makes readyGoShow start once.
	/// </summary>
	private bool restoreCalled = false;
	private bool checkSquare = false;
	private bool readyGoCalled = false;

	/// <summary>
	/// Depends on GameManager.instance already holding the UI lines, screen bounds and catalogue,
	/// and on a scene object tagged "bound".
	/// </summary>
	void Start () {

		//get the thing the player wants
		int savedMix = SecurePlayerPrefs.GetInt ("_mixFrutal", GameManager.instance.Password_player_pref, 0);

		// The setting is stored as an int, so any non-zero value enables the mix.
		if (savedMix == 0) {
			mixFrutal = false; //user don't want frutal mix
		} else {
			mixFrutal = true; //user want frutal mix
		}

		_tempCutsCounter = 0;

		//get bounds btw points related with each device
		goPoints = new GameObject[6];
		// Each UI line has two endpoint children, and each pair forms one cut segment in DoTheCut.
		goPoints[0] = GameManager.instance.UI_Line.transform.FindChild("P1").gameObject;
		goPoints[1] = GameManager.instance.UI_Line.transform.FindChild("P2").gameObject;

		goPoints[2] = GameManager.instance.UI_Line1.transform.FindChild("P3").gameObject;
		goPoints[3] = GameManager.instance.UI_Line1.transform.FindChild("P4").gameObject;

		goPoints[4] = GameManager.instance.UI_Line2.transform.FindChild("P5").gameObject;
		goPoints[5] = GameManager.instance.UI_Line2.transform.FindChild("P6").gameObject;

		// Endpoints sit 0.5 world units beyond the screen edges so each segment spans the full
		// width; the y positions set in the scene are kept.
		goPoints [0].transform.position = new Vector3 (GameManager.instance.WorldStartScreen.x - 0.5f, goPoints [0].transform.position.y, 0);
		goPoints [1].transform.position = new Vector3 (GameManager.instance.WorldSizeScreen.x + 0.5f, goPoints [1].transform.position.y, 0);

		goPoints [2].transform.position = new Vector3 (GameManager.instance.WorldStartScreen.x - 0.5f, goPoints [2].transform.position.y, 0);
		goPoints [3].transform.position = new Vector3 (GameManager.instance.WorldSizeScreen.x + 0.5f, goPoints [3].transform.position.y, 0);

		goPoints [4].transform.position = new Vector3 (GameManager.instance.WorldStartScreen.x - 0.5f, goPoints [4].transform.position.y, 0);
		goPoints [5].transform.position = new Vector3 (GameManager.instance.WorldSizeScreen.x + 0.5f, goPoints [5].transform.position.y, 0);

		// The walls sit exactly on the screen edges and top, unlike the cut endpoints, which
		// overhang.
		GameObject _itemBounds = GameObject.FindGameObjectWithTag ("bound");
		leftBound = _itemBounds.transform.FindChild ("LeftBounds").gameObject;
		rightBound = _itemBounds.transform.FindChild ("RightBounds").gameObject;
		roofBound = _itemBounds.transform.FindChild ("RoofBounds").gameObject;

		leftBound.transform.position = new Vector3(GameManager.instance.WorldStartScreen.x, leftBound.transform.position.y, 0);
		rightBound.transform.position = new Vector3(GameManager.instance.WorldSizeScreen.x, rightBound.transform.position.y, 0);
		roofBound.transform.position = new Vector3(roofBound.transform.position.x, GameManager.instance.WorldSizeScreen.y, 0);
		
		// Every line owns a child named "cutter1". The extra lines start hidden, so their cutters
		// show only while the multi-slicer makes those lines active.
		cutter1 = GameManager.instance.UI_Line.transform.FindChild("cutter1").gameObject;
		cutter1.SetActive(false);
		cutter2 = GameManager.instance.UI_Line1.transform.FindChild("cutter1").gameObject;
		cutter2.SetActive(false);

		GameManager.instance.UI_Line1.SetActive(false);

		cutter3 = GameManager.instance.UI_Line2.transform.FindChild("cutter1").gameObject;
		cutter3.SetActive(false);

		GameManager.instance.UI_Line2.SetActive(false);
		
		// initPos is captured from the template before initShape so every pooled copy starts
		// there.
		initPos = sprite.transform.position;
		
		// Builds the pool only after initPos and the lines are set.
		initShape();
	}

	/// <summary>
	/// Fills the pool. Its length is catalogue itemsCount + 2, so itemsCount regular slots follow
	/// the two special ones; with 5 items the array is 7 long and slots 2–6 hold shapes. Slots 0
	/// and 1 hold the scene objects themselves rather than copies.
	/// </summary>
	private void initShape()
	{
		// Slot 2 is given the template first but is overwritten by the loop below with a copy.
		_spriteAux = new GameObject[GameManager.instance.slideChars.itemsCount + 2];
		_spriteAux[0] = deadlySprite;
		_spriteAux[1] = slowmoSprite;
		_spriteAux[2] = sprite;

		// Catalogue index shared across slots, so successive slots take successive qualifying
		// entries.
		int _loopCounter = 0;
		for (int i = 2; i < _spriteAux.Length; i++) 
		{
			if (mixFrutal) 
			{
				// Skips locked entries and IDs 26 and 27. After a skip the index wraps to 0 once
				// it reaches Length-3, so entries repeat when fewer qualify than there are slots.
				// At least one qualifying entry must exist for this loop to end.
				while(true)
				{
					SlideCharacterItem _instanceItem = GameManager.instance.slideChars.getItemInfo(_loopCounter);

					if(_instanceItem.unlock && _instanceItem.ID != 26 && _instanceItem.ID != 27) //not black box neither inerte box
					{
						_spriteAux[i] = Instantiate(_instanceItem.prefabInstance);
						_loopCounter++;

						break;
					}
					else
					{
						_loopCounter++;
						
						if(_loopCounter >= _spriteAux.Length-3)
							_loopCounter = 0;
					}
				}
			}else
			{
				// Without the mix, every regular slot is a copy of the template, and its cut sound
				// is registered with the sound manager.
				_spriteAux[i] = Instantiate(sprite);
				
				AudioSource _itemSS = _spriteAux[i].GetComponent<AudioSource>();
				
				if(_itemSS)
				{
					AudioClip _itemAC = _itemSS.clip;
					
					if(_itemAC)
						GameManager.instance.soundManager.reAssignCutAudioClip(_itemAC, _itemSS.volume);
				}
			}
			
			//FIX IOS BUG
			if(_spriteAux[i].name.Contains("Item20"))
			{
				// Loaded once a pooled shape of these kinds is present, for use when its fragments
				// are recoloured in DoTheCut.
				_newMatJelly = Resources.Load("Materials/jellyMaterial-sliced", typeof(Material)) as Material;
			}else if(_spriteAux[i].name.Contains("Item21"))
			{
				_newMatKala = Resources.Load("Materials/kalaMaterial-sliced", typeof(Material)) as Material;
			}
			
			// Parks each copy inactive at the start position with the template's scale, ready for
			// startGame.
			_spriteAux[i].transform.position = initPos;
			_spriteAux[i].transform.localScale = sprite.transform.localScale;
			_spriteAux[i].SetActive(false);
		}
		
		// The originals stay hidden; slots 0 and 1 are shown only when startGame picks them.
		sprite.SetActive(false);
		deadlySprite.SetActive(false);
		slowmoSprite.SetActive(false);

	}

	/// <summary>
	/// Launches `shapes` shapes, waiting `delay` seconds of scaled time before each. Every launch
	/// after the first is tagged inerte. All calls shown pass 1, so only the first path runs.
	/// </summary>
	private IEnumerator startGameCoroutine(int shapes, float delay)
	{
		for(int j = 0; j<shapes; j++)
		{
			yield return new WaitForSeconds(delay);
			//inerte when an item is in idle mode, in other words when the cut is reseting.
			if(j > 0) //TIP only one is following the laws of physics
				startGame(true);
			else
				startGame(false);
		}
	}
	
	/// <summary>
	/// Swaps the regular shape. It destroys the template and slots 2 and up, instantiates obj as
	/// the new template with a 1.2 scale for Item20/Item21 and 1 otherwise, and rebuilds the pool
	/// through initShape.
	/// </summary>
	public void reAssigSprite(GameObject obj)
	{
		Destroy(sprite);
		
		for(int i = 2; i< _spriteAux.Length; i++)
		{
			Destroy(_spriteAux[i]);
		}
		
		sprite = Instantiate(obj);
		
		if(sprite.name.Contains("Item20") || sprite.name.Contains("Item21"))
		{
			if(!sprite.GetComponent<SlicedSprite>())
				sprite.AddComponent<SlicedSprite>();
			
			_initScaleSprite = new Vector3(1.2f, 1.2f, 1f);
			sprite.transform.localScale = _initScaleSprite;
		}else{
			_initScaleSprite = Vector3.one;
			sprite.transform.localScale = _initScaleSprite;
		}
		
		initShape();
	}

	/// <summary>
	/// Sets isKinematic on active pooled shapes only; idle slots keep their setting.
	/// </summary>
	public void setSpriteAuxKinematic(bool kine)
	{
		for(int i = 0; i<_spriteAux.Length; i++)
		{
			if(_spriteAux[i].activeSelf)
				_spriteAux[i].GetComponent<Rigidbody2D>().isKinematic = kine;
		}
	}
	
	/// <summary>
	/// Resets a run: one life, score 0 with its display on, and cleared streaks and tutorial flags.
	/// With _spawnDelay at 0, later launches follow immediately.
	/// </summary>
	public void restoreGameInfo()
	{
		lives = 1;
		GameManager.instance.livesManager.setLive(lives);
		
		GameManager.instance.scoreManager.enableComponent(true);
		GameManager.instance.scoreManager.setScore(0);
		
		//RESTORE VARIABLES
		restoreCalled = false;
		readyGoCalled = false;
		_spawnCounter = 0;
		_perfectCutStock = 0;
		_perfectCutCounter = 0;
		_powerCutStock = 0;
		_powerCutCounter = 0;
		_spawnDelay = 0;

	}
	
	/// <summary>
	/// Chooses a pool slot, then places, scales and launches it. The chosen object defaults to slot
	/// 1 when no branch below picks another.
	/// </summary>
	public void startGame (bool inerte = false)
	{

		if(!tutorial)
		{
			canPlay = true; //this boolean is for to control the tapp when tutorial is in phase, tutorial class have the control
		}

		GameManager.instance.livesManager.setLive(lives);


		GameObject go = _spriteAux[1];

		// Tutorial script by launch count: steps 0–1 regular; 2 black with a 1.2 s delay after it;
		// 3 regular with a 1 s delay; 4–13 regular with no delay; 14 regular. Any later call only
		// counts and returns. Each step otherwise uses a 0.5 s delay.
		if (tutorial)
		{
			//THESE ITERATIONS ARE WHEN WE MADE THE TUTORIAL PASS, tips, explanations and more
			_spawnDelay = 0.5f;
			// Counter values here are launches made so far, so 0 is the first shape.
			if (_spawnCounter == 0)
				go = _spriteAux[2];
			if (_spawnCounter == 1)
				go = _spriteAux[2];
			if (_spawnCounter == 2)
			{
				go = _spriteAux[0];
				_spawnDelay = 1.2f;
			}
			if (_spawnCounter == 3)
			{
				go = _spriteAux[2];
				_spawnDelay = 1f;
			}
			if (_spawnCounter >= 4 && _spawnCounter < 14)
			{
				_spawnDelay = 0f;
				go = _spriteAux[2];
			}
			if (_spawnCounter == 14)
				go = _spriteAux[2];


			// Step 4 keeps its banner, because performTheCut shows the power-cut hint just before
			// this launch.
			if(_spawnCounter != 4)
				GameManager.instance.bannerManager.HideAllActiveBanner();

			// Shows the wait hint for steps 0, 1 and 2.
			if(_spawnCounter < 5 && _spawnCounter != 3 && _spawnCounter != 4)
			{
				string _hintHowWait = LanguageManager.Instance.GetTextValue("tutorial.wait");

				GameManager.instance.bannerManager.ShowBanner(_hintHowWait, -1, string.Empty, false);
			}

			// The climb hint runs at half speed; the step-3 shape is frozen on the line by
			// checkAndDeleteSquaresNoCutted.
			if(_spawnCounter == 3)
			{
				string _hintCutOnClimb = LanguageManager.Instance.GetTextValue("tutorial.cutclimb");
				GameManager.instance.bannerManager.ShowBannerWithColor(Color.red, _hintCutOnClimb, -1, string.Empty, false, 0f, 0.8f);
				Time.timeScale = 0.5f; //make it slow just to play with the conditions we need. then restore it :)
			}
			
			//this is when show the cut hint.
			if(_spawnCounter == 5)
			{
				// Step 5 slows time to 0.2 for 0.8 s while the quick-tap and combo hints appear.
				StartCoroutine(slowDown(0.2f, 0.8f));
				
				string _hintTapFast = LanguageManager.Instance.GetTextValue("tutorial.tap_quick");
				string _hintCutsCombo = LanguageManager.Instance.GetTextValue("tutorial.get_combos");
				
				GameManager.instance.bannerManager.ShowBannerWithColorAndSize(grayColor, _hintTapFast, 42, -1, _hintCutsCombo, 36);
			}
			
			if(_spawnCounter == 6)
			{
				string _hintTapFast = LanguageManager.Instance.GetTextValue("tutorial.tap_more_quick");
				
				GameManager.instance.bannerManager.ShowBannerWithColorAndSize(grayColor, _hintTapFast, 42, -1, string.Empty, 40);
			} 
			
			// Steps 7 through 13 repeat the quick-tap hint.
			if(_spawnCounter >= 7 && _spawnCounter < 14)
			{
				string _hintTapFast = LanguageManager.Instance.GetTextValue("tutorial.tap_quick_again");
				
				GameManager.instance.bannerManager.ShowBannerWithColorAndSize(grayColor, _hintTapFast, 38, -1, string.Empty, 42);           
			}
			
			// Past step 14 nothing is launched; readyGoShow ends the tutorial and starts the real
			// run.
			if(_spawnCounter > 14)
			{
				_spawnCounter++;
				return;
			}
		} 
		else 
		{
			//try to spawn a black box
			if (Random.Range(0,1f) > 0.8f && _spawnCounter > 3)
			{
				// After 4 launches, 20% of spawns try for black. It is used only when slot 0 is
				// idle and time is normal; otherwise the first idle regular slot is used. If no
				// regular slot is idle, the launch uses slot 1.
				if(!_spriteAux[0].activeSelf && !isTimeSlow)
					go = _spriteAux[0];
				else{
					for(int i = 2; i < _spriteAux.Length; i++)
					{
						if(!_spriteAux[i].activeSelf)
						{
							go = _spriteAux[i];
							
							Debug.Log("spawn white when black is bussy");
							break;
						}
					}
				}
			}else if(Random.Range(0,1f) > 0.8f && _spawnCounter > 3)//try to spawn a slowDown or MultiSlicer
			{
				// Random.Range with ints excludes the max, so _def is 1 or 2. Slot 1 is replaced
				// by a fresh instance each time, and the last one, unless it is the template, is
				// destroyed. No power-up spawns while one is active; in that case slot 2 is used.
				int _def = Random.Range(1, 3); 
				
				// A second 20% roll (16% overall) tries a power-up, with each kind equally likely.
				if(_def == 1 && !isTimeSlow && !multiSlicer){
					if(_spriteAux[1] != slowmoSprite) Destroy(_spriteAux[1]);
					go = _spriteAux[1] = Instantiate(slowmoSprite);
				}else if (_def == 2 && !multiSlicer && !isTimeSlow){//try to spawn a MultiSlicer
					if(_spriteAux[1] != slowmoSprite) Destroy(_spriteAux[1]);
					go = _spriteAux[1] = Instantiate(multiSlicerSprite);
				}else{
					go = _spriteAux[2];
				}
				
			}else{//spawn normal shapes
				
				// Normal spawn: the first idle regular slot. If all are active, the launch uses
				// slot 1.
				for(int i = 2; i < _spriteAux.Length; i++)
				{
					if(_spriteAux[i].activeSelf)
						continue;
					
					go = _spriteAux[i];
					
					if(mixFrutal)
					{
						// With the mix, a random idle slot is drawn instead. Retries end because
						// slot i was just found idle.
						int _rnd = Random.Range(2, _spriteAux.Length);
						
						while(true)
						{
							if(!_spriteAux[_rnd].activeSelf)
							{
								go = _spriteAux[_rnd];
								
								// Item20 and Item21 shapes launch at 1.2 scale and others at 1,
								// stored in _initScaleSprite for the whitebox scaling below.
								if(go.name.Contains("Item20") || go.name.Contains("Item21"))
								{
									if(!go.GetComponent<SlicedSprite>())
										go.AddComponent<SlicedSprite>();
									
									_initScaleSprite = new Vector3(1.2f, 1.2f, 1f);
									go.transform.localScale = _initScaleSprite;
								}else{
									_initScaleSprite = Vector3.one;
									go.transform.localScale = _initScaleSprite;
								}
								
								AudioSource _itemSS = go.GetComponent<AudioSource>();
								
								if(_itemSS)
								{
									AudioClip _itemAC = _itemSS.clip;
									
									if(_itemAC)
									{
										// Each launch re-registers the chosen shape's clip, so the
										// cut sound matches the shape now in play.
										GameManager.instance.soundManager.reAssignCutAudioClip(_itemAC, _itemSS.volume);
										
										if(go.name.Contains("item18"))
										{
											Debug.Log("update audio: "+_itemAC.name);
										}
									}
								}
								
								break;
							}

							_rnd = Random.Range(2, _spriteAux.Length);
						}
					}
					
					break;
				}
			}
			
			// Outside the tutorial, black draws above the others with sorting order 2 against 1; a
			// shape's order is reset to 0 when it is cut or leaves the screen.
			switch(go.tag)
			{
				case "blackbox":
					go.GetComponent<SpriteRenderer>().sortingOrder = 2;
					break;

				default:
					if(go.GetComponent<SpriteRenderer>())
						go.GetComponent<SpriteRenderer>().sortingOrder = 1;
					else
						go.GetComponent<MeshRenderer>().sortingOrder = 1;
					break;
			}
		}
		
		//fix positions, velocity and angular velocity to the target
		
		if(multiSlicer){
			// Keeps both extra lines visible on every launch while the power-up lasts.
			GameManager.instance.UI_Line1.SetActive(true);
			GameManager.instance.UI_Line2.SetActive(true);
		}

		// Spawn x is a quarter of the screen width when the last tap was on the right half, and
		// three quarters otherwise. Screen y 0 puts the shape at the bottom edge.
		Vector2 tapPositionInReference = Vector2.zero;

		if(tapPosition.x > Screen.width*0.5f)
		{
			//the problem here is that the spawner will try to apear next to the touch, be carefull!!!
			tapPositionInReference.x = Screen.width * 0.25f;
		}else{
			tapPositionInReference.x = Screen.width * 0.75f;
		}


		float _velX = 1f;
		float _torque = 1f;
		
		// The tutorial spawns at 70% of the width and launches straight up.
		if(tutorial)
			tapPositionInReference.x = Screen.width * 0.7f;
		
		Vector2 _rndPos = Camera.main.ScreenToWorldPoint(tapPositionInReference);
		
		// Deformable shapes are hidden at launch; _jellyBecameVisible shows them again shortly
		// after.
		if(go.GetComponent<VertExmotion>())
		{
			go.GetComponent<VertExmotion>().enabled = false;
			go.GetComponent<MeshRenderer>().enabled = false;
		}
		
		go.SetActive(true);
		// Clears leftover velocity from the previous flight and adds a random spin between -30 and
		// 30.
		if(go.GetComponent<Rigidbody2D>()){
			go.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			go.GetComponent<Rigidbody2D>().isKinematic = false;
			go.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-1f, 1f) * 30);
		}
		
		go.gameObject.transform.position = _rndPos;
		
		// Only whitebox shapes take _initScaleSprite. The tag checked is the one the shape carries
		// now, before the inerte retag below.
		if(go.tag == "whitebox")
			go.gameObject.transform.localScale = _initScaleSprite; //this funcionality has to be well done, important
		else
			go.gameObject.transform.localScale = Vector3.one;
		
		
		// The inerte tag is turned back to whitebox when the shape leaves the bottom of the
		// screen.
		if(inerte)
			go.gameObject.tag = "inertebox";

		//from here the difficulty grows with the spawn counter

		if(_spawnCounter >= 20)
		{
			// Difficulty tiers stack. Scale drops by 0.05 at 20, 25, 30, 40, 50 and 55 launches
			// and by 0.1 at 35, so a scale-1 shape is 0.75 at 35 and 0.6 from 55.
			Vector3 _aux = go.transform.localScale;
			
			_aux.x -= 0.05f;
			_aux.y -= 0.05f;
			
			go.transform.localScale = _aux;
		}

		
		if(_spawnCounter >= 25)
		{
			
			Vector3 _aux = go.transform.localScale;
			
			_aux.x -= 0.05f;
			_aux.y -= 0.05f;
			
			go.transform.localScale = _aux;
			
			// Horizontal spread factor: 1.2 from 25 launches, 1.4 from 35 and 4 from 40.
			_velX = 1.2f;
		}
		
		if(_spawnCounter >= 30)
		{
			Vector3 _aux = go.transform.localScale;
			
			_aux.x -= 0.05f;
			_aux.y -= 0.05f;
			
			go.transform.localScale = _aux;
		}
		
		if(_spawnCounter >= 35)
		{
			Vector3 _aux = go.transform.localScale;
			
			_aux.x -= 0.1f;
			_aux.y -= 0.1f;
			
			go.transform.localScale = _aux;
			
			_velX = 1.4f;
		}
		
		if(_spawnCounter >= 40)
		{
			Vector3 _aux = go.transform.localScale;
			
			_aux.x -= 0.05f;
			_aux.y -= 0.05f;
			
			go.transform.localScale = _aux;
			
			_velX = 4f;
		}
		
		if(_spawnCounter >= 50)
		{

			Vector3 _aux = go.transform.localScale;
			
			_aux.x -= 0.05f;
			_aux.y -= 0.05f;
			
			go.transform.localScale = _aux;
		}
		
		if(_spawnCounter >= 55)
		{
			Vector3 _aux = go.transform.localScale;
			
			_aux.x -= 0.05f;
			_aux.y -= 0.05f;
			
			go.transform.localScale = _aux;
			
			// _torque scales the vertical launch force: 1.2 from 55 launches and 1.4 from 65.
			_torque = 1.2f;
		}
		
		if(_spawnCounter >= 65)
		{
			_torque = 1.4f;
		}
		
		// x is a random ±215·_velX and y is 930–1116·_torque. At 40 launches x reaches ±860, and
		// at 65 y reaches about 1562.
		Vector2 _vel = new Vector2(Random.Range(-1f, 1f)*215*_velX, Random.Range(1f, 1.2f)*930*_torque);
		
		if(tapPositionInReference.x < Screen.width * 0.25f )
		{
			_vel.x = Random.Range(1f, 1.2f)*90;
		}
		
		if(tapPositionInReference.x > Screen.width * 0.75f)
		{
			_vel.x = Random.Range(1f, 1.2f)*-90;
		}
		
		// The tutorial zeroes sideways motion, so shapes rise and fall through the same x.
		if(tutorial)
		{
			_vel.x = 0;
		}
		
		go.GetComponent<Rigidbody2D>().AddForce(_vel);
		
		//FIX IOS BUG
		if(lastWasBlack){
			// Plays the bounding sound on the launch right after a black shape; lastWasBlack
			// carries that across calls.
			GameManager.instance.soundManager.PlayShapeBoundingFx();
			
			lastWasBlack = false;
		}
		
		if(go.gameObject.tag == "blackbox"){
			lastWasBlack = true;
		}

		//FIX BUG 13 DAMN JELLY SHAPE (HIGH)
		if(go.GetComponent<VertExmotion>())
		{
			// Deformable shapes are re-shown by the coroutine after the launch.
			StartCoroutine(_jellyBecameVisible(go));
		}

		// The counter grows after the launch, so during its flight a shape's step number is
		// _spawnCounter-1.
		_spawnCounter++;
	}

	/// <summary>
	/// Waits 0.02 s of scaled time and then the end of a frame before turning the deformer and
	/// renderer back on. Both are re-checked in case the component is gone.
	/// </summary>
	private IEnumerator _jellyBecameVisible(GameObject sp)
	{
		yield return new WaitForSeconds(0.02f); //fix IOSBUG 
		
		yield return new WaitForEndOfFrame();
		
		if(sp.GetComponent<VertExmotion>()){
			sp.GetComponent<VertExmotion>().enabled = true;
			sp.GetComponent<MeshRenderer>().enabled = true;
		}
	}

	#region DoTheCut

	/// <summary>
	/// Slices every active pool shape, handles fragments, scores combos and yields a cutInfo last.
	/// The result comes from the last fragment of the last shape that was hit; shapes not hit leave
	/// it unchanged, so with no hit it stays NoCut.
	/// </summary>
	private IEnumerator DoTheCut()
	{
		cutInfo returnValue = cutInfo.NoCut;

		for(int i = 0; i < _spriteAux.Length; i++)
		{
			if(_spriteAux[i] == null)
				continue;

			//this for just take into account the shapes that are visible, in other words, the shapes that the game spawns
			if(!_spriteAux[i].activeSelf)
				continue;

			// In the tutorial, input is blocked and each active shape costs one frame before
			// slicing.
			if(tutorial)
			{
				canPlay = false;
				yield return null;
			}

			bool perfectCut = true;
			bool powerCut = false;
			bool superExplosion = false;

			int childsCount = 0;

			//do the cut between the two points, in this case only one cut for the 3 gameObjects, aux, sprite and deadlySprite
			int _limit = 2;
			// One line pair normally; with the multi-slicer, k takes 0, 2 and 4, giving pairs
			// (0,1), (2,3) and (4,5). The first pair that hits ends the loop.
			if(multiSlicer){
				_limit = 6;
			}

			for(int k = 0; k < _limit; k+=2)
			{

				SpriteSlicer2D.SliceSprite(goPoints[k].transform.position, goPoints[k+1].transform.position, _spriteAux[i], false, ref m_SlicedSpriteInfo);

				if(m_SlicedSpriteInfo.Count > 0)
					break;
			}

			// cutting is set only here, so a tap that hits nothing leaves Update free to retry.
			if(m_SlicedSpriteInfo.Count > 0) //TIP al hacer un corte debe de ser en bounding, en OTROS TRABAJOS NO VA ESTO
			{
				cutting = true;

				Debug.Log("DoTheCut");

				if(_spriteAux[i].GetComponent<SpriteRenderer>())
					_spriteAux[i].GetComponent<SpriteRenderer>().sortingOrder = 0;
				else
					_spriteAux[i].GetComponent<MeshRenderer>().sortingOrder = 0;

				// A power-up cut while its power is not active freezes its fragments of that tag
				// and the shape itself. It then plays the explosion and combo sounds, shakes the
				// camera, waits 0.7 s through WaitForRealSeconds and marks a super explosion for
				// the combo block below.
				if((_spriteAux[i].tag == "slowmoBox" && !isTimeSlow) || (_spriteAux[i].tag == "multislicerBox" && !multiSlicer)) //this implies the cross explosion, choclatte
				{
					
					for(int j = 0; j < m_SlicedSpriteInfo.Count; j++)
					{
						for(int k = 0; k < m_SlicedSpriteInfo[j].ChildObjects.Count; k++)
						{
							Rigidbody2D rb = m_SlicedSpriteInfo[j].ChildObjects[k].GetComponent<Rigidbody2D>();
							MeshRenderer sp = m_SlicedSpriteInfo[j].ChildObjects[k].GetComponent<MeshRenderer>();

							if(sp.gameObject.tag == "slowmoBox" || sp.gameObject.tag == "multislicerBox")
							{
								rb.isKinematic = true;
								rb.velocity = Vector2.zero;
								
								sp.sortingOrder = 3;
								
								_spriteAux[i].GetComponent<Rigidbody2D>().isKinematic = true;
								_spriteAux[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
								
								GameManager.instance.explosionAnim.startExplosion(_spriteAux[i].transform.position);
								
								GameManager.instance.soundManager.PlayDingCombo();
								GameManager.instance.soundManager.PlaySwooshCombo();
							}
						}
					}
					
					iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0), 0.8f);
					
					yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(0.7f));

					superExplosion = true;

				}
			}

			#region SPRITE SLICER

			//some custom jobs over the shape during and just after the cut and assign the RIGIDBODY2d's
			for(int j = 0; j < m_SlicedSpriteInfo.Count; j++)
			{

				// Fragment colour comes from the shape's SpriteRenderer; mesh-based shapes fall
				// back to black.
				Color parentColor;

				if(m_SlicedSpriteInfo[j].SlicedObject.GetComponent<SpriteRenderer>())
					parentColor = m_SlicedSpriteInfo[j].SlicedObject.GetComponent<SpriteRenderer>().color;
				else
					parentColor = Color.black;

				// Fragment count of this slice; the combo block needs more than one.
				childsCount = m_SlicedSpriteInfo[j].ChildObjects.Count;

				for(int k = 0; k < m_SlicedSpriteInfo[j].ChildObjects.Count; k++)
				{

					Rigidbody2D rb = m_SlicedSpriteInfo[j].ChildObjects[k].GetComponent<Rigidbody2D>();
					MeshRenderer sp = m_SlicedSpriteInfo[j].ChildObjects[k].GetComponent<MeshRenderer>();
					
					// Fragments of these shapes shrink to 92%. The Contains test also matches
					// longer names, so "Item20" through "Item25" pass the "Item2" check.
					if(_spriteAux[i].name.Contains("Item2") || _spriteAux[i].name.Contains("Item6") || _spriteAux[i].name.Contains("Item12") || _spriteAux[i].name.Contains("Item16") || _spriteAux[i].name.Contains("Item18") || _spriteAux[i].name.Contains("Item19") || _spriteAux[i].name.Contains("Item22") || _spriteAux[i].name.Contains("Item24") || _spriteAux[i].name.Contains("Item25"))
					{

						Vector3 scale = m_SlicedSpriteInfo[j].ChildObjects[k].transform.localScale;
						m_SlicedSpriteInfo[j].ChildObjects[k].transform.localScale = (scale*0.92f);
					}

					// Regular fragments become translucent at alpha 100/255. parentColor is shared
					// across the loop, so once changed it stays changed for later fragments of
					// this slice.
					if(m_SlicedSpriteInfo[j].ChildObjects[k].tag != "blackbox" && m_SlicedSpriteInfo[j].ChildObjects[k].tag != "slowmoBox")
						parentColor.a = 100/255f;

					if(_spriteAux[i].GetComponent<SpriteRenderer>())
						_spriteAux[i].GetComponent<SpriteRenderer>().sortingOrder = 0;
					else
						_spriteAux[i].GetComponent<MeshRenderer>().sortingOrder = 0;
					
					if(_spriteAux[i].name.Contains("BoxBlack")){
						GameManager.instance.particleManager.PlayBlackParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					}
					
					// "Item1(" includes the bracket that Instantiate adds to clone names, so
					// Item10 to Item19 do not match.
					if(_spriteAux[i].name.Contains("Item1("))
						GameManager.instance.particleManager.PlayOrangeParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item4"))
						GameManager.instance.particleManager.PlayGreenParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item7"))
						GameManager.instance.particleManager.PlayRedParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item8"))
						GameManager.instance.particleManager.PlayYellowParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item10"))
						GameManager.instance.particleManager.PlayYellowParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item13"))
						GameManager.instance.particleManager.PlaySimplePSWithColor(grayColor, m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item16"))
						GameManager.instance.particleManager.PlaySimplePSWithColor(redColor, m_SlicedSpriteInfo[j].ChildObjects[k]);

					if(_spriteAux[i].name.Contains("Item17"))
						GameManager.instance.particleManager.PlayRedParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item18"))
						GameManager.instance.particleManager.PlaySimplePSWithColor(whiteColor, m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item20"))
						GameManager.instance.particleManager.PlaySimplePSWithColor(pinkColor, m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item21"))
						GameManager.instance.particleManager.PlaySimplePSWithColor(orangeColor, m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item22"))
						GameManager.instance.particleManager.PlayBlackParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k], orangeColor);
					
					if(_spriteAux[i].name.Contains("Item23"))
						GameManager.instance.particleManager.PlayBlackParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k], pinkColor);
					
					if(_spriteAux[i].name.Contains("Item24"))
						GameManager.instance.particleManager.PlayGreenParticleFollowing(m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					if(_spriteAux[i].name.Contains("Item25"))
						GameManager.instance.particleManager.PlaySimplePSWithColor(redColor, m_SlicedSpriteInfo[j].ChildObjects[k]);
					
					// Item20 and Item21 fragments take the loaded materials. Others keep their own
					// material, tinted with the parent colour, and move to the childSquares layer.
					if(_spriteAux[i].name.Contains("Item20")){
						sp.material = _newMatJelly;
					}else if(_spriteAux[i].name.Contains("Item21")){
						sp.material = _newMatKala;
					}else{
						sp.material.color = parentColor;
						m_SlicedSpriteInfo[j].ChildObjects[k].layer = LayerMask.NameToLayer("childSquares");
					}
	
					sp.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
					sp.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
					sp.receiveShadows = false;
					sp.useLightProbes = false;

					// Fragments are moved to z 1.
					Vector3 _posAux = m_SlicedSpriteInfo[j].ChildObjects[k].transform.position;
					_posAux.z = 1;
					m_SlicedSpriteInfo[j].ChildObjects[k].transform.position = _posAux;

					rb.isKinematic = false;

					//perfect cuts and verification of the child/parent object movement
					if(rb.velocity.y > 0)
					{
						// Read before the velocity reset below: a fragment still moving upward at
						// slice time makes a power cut.
						powerCut = true;
						
					}

					// Every fragment is relaunched from rest with an upward force of 600 times its
					// mass.
					rb.velocity = Vector2.zero;
					
					rb.AddTorque(Random.Range(-1,-1)*20*(rb.mass));
					
					rb.AddForce(new Vector2(0, Random.Range(3, 3)*200*(rb.mass)));

					// A fragment lighter than 0.42 cancels the perfect cut.
					if(rb.mass < 0.42f)
						perfectCut = false;

					if(rb.velocity.y > 0)
						perfectCut = false;
					
					if(m_destroyOnYAxis)
						m_SlicedSpriteInfo[j].ChildObjects[k].AddComponent<ChildDestroy>();
					
					if(m_FadeFragments)
						m_SlicedSpriteInfo[j].ChildObjects[k].AddComponent<FadeAndDestroy>();

					//if the sprite launched is black (deadlySprite), then we have to assign the correct msg
					if(_spriteAux[i].tag == "blackbox")
						returnValue = cutInfo.CutBlack;
					else if(_spriteAux[i].tag == "inertebox")
						returnValue = cutInfo.CutInerte;
					else if(_spriteAux[i].tag == "slowmoBox")
						returnValue = cutInfo.CutSlowmo;
					else if(_spriteAux[i].tag == "multislicerBox")
						returnValue = cutInfo.CutMultiSlicer;
					else{
						returnValue = cutInfo.CutWhite;

						_slicesNoCombosCount++;
					}

				}
				
				// Black shapes add a shockwave whose colour is black or red with equal odds, at
				// 30% alpha.
				if(_spriteAux[i].tag == "blackbox")
				{
					_blacksCounter++;

					//for visual effects
					int chars = Random.Range(1, 3);

					Color c = Color.black;

					if(chars == 2)
						c = Color.red;

					c.a = 0.3f;

					GameManager.instance.visualEffects.startShockwaveAt(_spriteAux[i].transform.position, 4, 0.12f, c, 0.08f);
				}
			}

			#endregion SPRITE SLICER

			// CUSTOM VISUAL EFFECTS

			if(tutorial && _spawnCounter > 4 && _spawnCounter < 14)
			{
				// Tutorial power-cut practice plays a pitch that rises by 0.1 per cut.
				_powerCutCounter++;
				GameManager.instance.soundManager.PlayPowerCutFx(1+_powerCutCounter*0.1f);
			}



			// Combos count only for non-black shapes split into several pieces outside the
			// tutorial.
			if(_spriteAux[i].tag != "blackbox" && childsCount > 1 && !tutorial)
			{
				if(perfectCut)
				{
					// The third perfect cut in a row shows and adds 3*5+3 = 18 at pitch 1.3.
					_perfectCutStock++;
					_perfectCutCounter++;

					GameManager.instance.bannerManager.ShowBanner("perfect cut!", 1, "+"+(_perfectCutCounter*perfectCutScore+_perfectCutCounter), true);
					
					GameManager.instance.scoreManager.addScore(_perfectCutCounter*perfectCutScore+_perfectCutCounter);
					GameManager.instance.soundManager.PlayPerfectCutFx(1+_perfectCutCounter*0.1f);
					
					Debug.Log("add score: "+(_perfectCutCounter*perfectCutScore+_perfectCutCounter));

					// Pause of 0.3 s of scaled time before the fragments burst.
					yield return new WaitForSeconds(0.3f);
					
					// Each fragment is exploded further and the pieces get ChildDestroy.
					for(int j = 0; j < m_SlicedSpriteInfo.Count; j++)
					{
						for(int k = 0; k < m_SlicedSpriteInfo[j].ChildObjects.Count; k++)
						{
							SpriteSlicer2D.ExplodeSprite(m_SlicedSpriteInfo[j].ChildObjects[k], 5, 0.1f, true, ref m_ExplodeObjectInfo);
							
							for(int q = 0; q < m_ExplodeObjectInfo.Count; q++)
							{
								for(int w = 0; w < m_ExplodeObjectInfo[q].ChildObjects.Count; w++)
								{
									m_ExplodeObjectInfo[q].ChildObjects[w].AddComponent<ChildDestroy>();
								}
							}
						}
					}
					
					// Perfect cuts of regular shapes add a 0.2 speed slowdown and a colour pulse.
					if(_spriteAux[i].tag != "slowmoBox")
					{
						StartCoroutine(slowDown(0.2f, 0.8f, 0f, true));
						GameManager.instance.visualEffects.pulseInvertedColors(greenWaterColor, 0.05f, 10);
					}

					addCoinsForPerfectCuts();
				}else{

					// A non-perfect cut zeroes the streak and the progress toward perfect-cut
					// coins.
					_perfectCutCounter *= 0;
					_tempPefectCutsCounter *= 0;
				}

				// Power cut: the third in a row adds 3+2 = 5 with pitch 1+3*0.2 = 1.6, and coin
				// progress advances.
				if(powerCut)
				{
					Color _c = Color.white;
					iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0), 0.3f);
					GameManager.instance.visualEffects.showFlashlight(_c, 0.2f);

					_powerCutStock++;
					_powerCutCounter++;
					
					GameManager.instance.bannerManager.ShowBannerWithColor(greenColor, "power cut", 0.5f, "+"+(_powerCutCounter+_powerCutScore), true, 0f, 0.4f);
					
					GameManager.instance.scoreManager.addScore(_powerCutCounter+_powerCutScore);
					GameManager.instance.soundManager.PlayPowerCutFxWithDelay(1+_powerCutCounter*0.2f, 0.1f);
					
					addCoinsForPowerCuts();
				}else{

					// A cut with no rising fragment zeroes the power streak and its coin progress.
					_powerCutCounter*=0;
					_tempPowerCutsCounter *= 0;
				}

				if(superExplosion)
				{

					// Power-up explosion: fragments burst into more pieces, and each piece fades
					// and is pushed by a random force of up to ±80 sideways and -80 to 160
					// vertically.
					for(int j = 0; j < m_SlicedSpriteInfo.Count; j++)
					{
						for(int k = 0; k < m_SlicedSpriteInfo[j].ChildObjects.Count; k++)
						{
							SpriteSlicer2D.ExplodeSprite(m_SlicedSpriteInfo[j].ChildObjects[k], 10, 0.1f, true, ref m_ExplodeObjectInfo);
							
							for(int q = 0; q < m_ExplodeObjectInfo.Count; q++)
							{
								for(int w = 0; w < m_ExplodeObjectInfo[q].ChildObjects.Count; w++)
								{
									m_ExplodeObjectInfo[q].ChildObjects[w].AddComponent<FadeAndDestroy>();

									Rigidbody2D rb = m_ExplodeObjectInfo[q].ChildObjects[w].GetComponent<Rigidbody2D>();
									
									rb.AddForce (new Vector2 (Random.Range (-1f, 1f) * 80, Random.Range (-1f, 2f) * 80));
								}
							}
						}
					}
				}
			}


			//clean buffers :)
			m_SlicedSpriteInfo.Clear();
			// Both buffers are emptied per shape, so the next shape starts with fresh slice
			// results.
			m_ExplodeObjectInfo.Clear();
		}
		
		// Last yielded value, which the StartCoroutine<cutInfo> extension exposes as Value to
		// performTheCut.
		yield return returnValue;
	}

	#endregion DoTheCut

	//this corutine is for the slowmotion, it has a couple of parameters for duration and the quantity of it, the finisher is optional.
	public IEnumerator slowDown(float speed = 0.2f, float duration = 0.8f, float delay = 0f, bool withBlur = false, bool withFinisher = false)
	{

		// Slows Time.timeScale to `speed` for `duration` via WaitForRealSeconds. It does nothing
		// in the menu or while another slowdown runs. The finisher variant waits duration-1, then
		// makes up to five 0.2 s checks that end early if restoreSlowDown cleared isTimeSlow.
		if(GameManager.instance.GameState == GameManager.State.Menu){
			yield break;
		}

		if(!isTimeSlow)
		{
			// The optional delay uses scaled time, so it stretches under any timeScale already
			// set.
			if(delay > 0)
				yield return new WaitForSeconds(delay);

			isTimeSlow = true;
			Time.timeScale = speed;

			if(!withFinisher)
				yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(duration));
			else
			{
				yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(duration-1));

				for(int i = 0; i < 5; i++)
				{
					yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(0.2f));

					if(!isTimeSlow)
					{
						Time.timeScale = 1;
						yield break;
					}
				}
			}

			// Normal speed returns only if the game is still running; isTimeSlow is cleared either
			// way, so new slowdowns can start.
			if(GameManager.instance.GameState == GameManager.State.Running)
				Time.timeScale = 1;
			isTimeSlow = false;
		}
	}

	/// <summary>
	/// Forces normal speed at once and clears the flag, so a fresh slowDown can start right after.
	/// </summary>
	private void restoreSlowDown()
	{
		Time.timeScale = 1;
		isTimeSlow = false;
	}
	
	/// <summary>
	/// Reads input only while canPlay is set. Every frame it also adds to timeRuning.
	/// </summary>
	void Update () 
	{
		if(!canPlay)
			return;

		//here is the pause trigger in unity editor(Space bar key)
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// Space pauses a running game and resumes one in the menu state.
			if(GameManager.instance.GameState == GameManager.State.Running)
				GameManager.instance.setPause(true);
			
			if(GameManager.instance.GameState == GameManager.State.Menu)
				GameManager.instance.setPause(false);
			
		}
		
		timeRuning += Time.deltaTime;
		
		//here is the trigger to do the cut, touch and keyboard
		if(Input.GetMouseButtonDown(0) && !key)
		{
			// A tap is latched only while none is pending, and its position picks the next spawn
			// side.
			key = true;

			tapPosition = Input.mousePosition;
		}
		
		// While a tap is latched and no slice is in progress, a new cut run starts each frame.
		if(key && !cutting)
		{
			StartCoroutine(performTheCut());
		}
		
	}

	void FixedUpdate()
	{
		checkAndDeleteSquaresNoCutted();
	}

	/// <summary>
	/// Runs one cut attempt and acts on the result: next spawn, score, coins, power-ups or game
	/// over.
	/// </summary>
	private IEnumerator performTheCut()
	{
		//show the cutter effect
		cutter1.SetActive(true);
		// Cutters under hidden lines stay invisible, because their parent lines are inactive
		// outside the multi-slicer.
		cutter2.SetActive(true);
		cutter3.SetActive(true);

		// Wraps DoTheCut so its final yielded cutInfo can be read after it finishes.
		var routine = this.StartCoroutine<cutInfo>(DoTheCut());

		yield return routine.coroutine;
		
		if(routine.Value == cutInfo.CutWhite)
		{
			GameManager.instance.soundManager.PlaySlicingFx(1);
			
			// Queues the next launch after _spawnDelay.
			StartCoroutine(startGameCoroutine(1, _spawnDelay));
			
			//to help to get sure to start the game
			
			if(tutorial && _spawnCounter == 14)
			{
				// At step 14 the countdown starts once and the counter moves to 15. The launch
				// queued above runs later, sees more than 14 and launches nothing.
				if(!readyGoCalled)
				{
					StartCoroutine(readyGoShow());
					
					readyGoCalled = true;
				}
				
				_spawnCounter++;
			}
			
			
			// Reached once, as the counter moves past 4 with the next launch; it shows the
			// power-cut hint that startGame leaves up.
			if(tutorial && _spawnCounter == 4)
			{
				//okey notice that here we omit the _spawnCounter++, is because this condition calls one time ONLY, yay!!
				//its like jump the next block uneccesary in the game, and this is important because the update() calls too fast
				GameManager.instance.bannerManager.HideAllActiveBanner();
				string texto = LanguageManager.Instance.GetTextValue("tutorial.powercut_a");
				string texto1 = LanguageManager.Instance.GetTextValue("tutorial.powercut_b");
				
				GameManager.instance.bannerManager.ShowBannerWithColorAndSize(greenColor, texto, 44, 1.3f, texto1, 42);
				
				GameManager.instance.soundManager.PlayPerfectCutFx(1);
			}
			
			//INTERESTING this can be an error, if the user doesnt touch the screen after the black comes, below his actual ubication, so the points doesnt stop
			//the class that stop everything the tutorial requires when this is null, keep in mind!
			
			if(!tutorial)
			{
				// Each regular cut outside the tutorial adds 1 point and advances regular coin
				// progress.
				GameManager.instance.scoreManager.addScore(1);
				
				addCoinsEveryCertainCuts();
			}
			
			
			// Releasing both flags lets the next tap start a new cut.
			cutting = false;
			key = false;
		}
		else if(routine.Value == cutInfo.CutBlack)
		{
			// Cutting black ends the run with effects and a short slowdown.
			GameManager.instance.takeScreenShot();

			GameManager.instance.soundManager.PlayDeadFx();

			// Clears any running slowdown first, so the 0.2 speed, 1.6 s slowdown below is not
			// refused.
			restoreSlowDown();

			GameManager.instance.visualEffects.RestoreInvertColorsIn(0);
			GameManager.instance.visualEffects.RestoreScreenTextureIn(0);

			GameManager.instance.visualEffects.showDeadTexture(2);

			GameManager.instance.bannerManager.HideAllActiveBanner();
				
			StartCoroutine(gameOver());

			StartCoroutine(slowDown(0.2f, 1.6f, 0.3f, false));
			
			cutting = false;
			key = false;
		}
		else if(routine.Value == cutInfo.CutSlowmo)
		{
			// Slow-mo power-up: if no slowdown runs, colour inversion, banner and a 9-count show,
			// and time runs at 0.6 for 10 s. The next launch is queued in both cases.
			GameManager.instance.soundManager.PlayPerfectCutFx(1);

			if(!isTimeSlow)
			{
				GameManager.instance.visualEffects.InvertScreenColorsWithColor(new Color(23/255f, 24/255f, 174/255f), 9f);
				
				GameManager.instance.bannerManager.ShowBannerWithColor(pinkColor, ">> SlowMo <<", 1, string.Empty, true, 0f, 0.4f);
				
				GameManager.instance.bigBannerManager.showCountDownFrom(9);
				
				StartCoroutine(slowDown(0.6f, 10));
			}
			
			StartCoroutine(startGameCoroutine(1, _spawnDelay));
			
			cutting = false;
			key = false;
		}
		else if(routine.Value == cutInfo.CutMultiSlicer)
		{
			// Multi-slicer power-up starts only when inactive. Its timer routine is stored so
			// gameOver can stop it early.
			if(!multiSlicer){
				GameManager.instance.soundManager.PlayPerfectCutFx(1);
				
				multiSlicer = true;
				
				GameManager.instance.bannerManager.ShowBannerWithColor(greenWaterColor, ">> Multi Slicer <<", 1, string.Empty, true, 0f, 0.4f);
				GameManager.instance.visualEffects.pulseFlashlight(pinkColor, 0.03f, 24);
				
				StartCoroutine(_restoreMultislicer = restoreMultislicer(10f));
				
				StartCoroutine(slowDown(0.7f, 0.8f));
			}
			
			StartCoroutine(startGameCoroutine(1, _spawnDelay));
			
			cutting = false;
			key = false;
		}
		else if(routine.Value == cutInfo.NoCut)
		{
			// FIX FOR THE FIRST LEVELS ONLY
			if(updateCycles > 13 )
			{
				// Reached on the fifteenth NoCut result since the last reset; until then the latch
				// stays set and Update keeps retrying. updateCycles is not reset by successful
				// cuts, so the count carries over.
				cutting = false;
				key = false;

				updateCycles = 0; //reset
			}else
				updateCycles++;
		}

		// Every outcome hides the cutters shortly after.
		StartCoroutine(restoreCuttersPosition());
	}

	/// <summary>
	/// Hides the main cutter after 0.05 s of scaled time. Cutters 2 and 3 are hidden only while the
	/// multi-slicer is active.
	/// </summary>
	private IEnumerator restoreCuttersPosition()
	{
		//restore the control particle "cutter" to his original position
		yield return new WaitForSeconds(0.05f);
		cutter1.SetActive(false);
		
		if(multiSlicer){
			cutter2.SetActive(false);
			cutter3.SetActive(false);
		}
	}

	/// <summary>
	/// Used by tutorial step 3: releases the frozen shape after `sec` seconds and hides the hint
	/// banner.
	/// </summary>
	private IEnumerator restoreBlack(float sec, Rigidbody2D rb)
	{
		//for the tutorial step 4
		yield return new WaitForSeconds(sec);
		
		rb.isKinematic = false;
		GameManager.instance.bannerManager.HideActiveBanner();
	}
	
	/// <summary>
	/// Runs each physics step. It handles tutorial freezes, misses and shapes leaving the bottom of
	/// the screen. Only the first active slot in pool order is examined, because the break at the
	/// end of its block ends the loop.
	/// </summary>
	private void checkAndDeleteSquaresNoCutted()
	{
		//check and delete if a square has come even his ubication, in other words no one cut has been performed
		for(int i = 0; i < _spriteAux.Length; i++)
		{
			if(_spriteAux[i] == null)
				continue;

			if(_spriteAux[i].activeSelf) //it has a cut beyond
			{
				//tutorial is when is activeSelf, in other words when exist a sprite in the game scene. this is the tutorial

				//the 0.3 / -0.3 offset around goPoints gives the on-screen effect

				if(tutorial)
				{
					// The window is 0.3 world units either side of the main line's height.
					if(_spriteAux[i].transform.position.y <= goPoints[0].transform.position.y + 0.3f)
					{
						if(_spriteAux[i].transform.position.y >= goPoints[0].transform.position.y - 0.3f)//debo asegurarme que se hizo un corte
						{
							if(_spriteAux[i].GetComponent<Rigidbody2D>().velocity.y < 0 )
							{
								GameManager.instance.bannerManager.HideActiveBanner();

								// Counter 1 means the first tutorial shape is falling across the
								// line: it is frozen, the tap hint shows and input opens.
								if(_spawnCounter == 1)
								{
									_spriteAux[i].GetComponent<Rigidbody2D>().isKinematic = true;

									string texto = LanguageManager.Instance.GetTextValue("tutorial.tapscreen");
									string text1 = LanguageManager.Instance.GetTextValue("tutorial.forcut");

									GameManager.instance.bannerManager.ShowBannerWithColorAndSize(grayColor, texto, 44, -1, text1, 42);
									
									canPlay = true;
								}
								else if(_spawnCounter == 2)
								{
									string texto = LanguageManager.Instance.GetTextValue("tutorial.whenshape");
									string text1 = LanguageManager.Instance.GetTextValue("tutorial.isonline");

									_spriteAux[i].GetComponent<Rigidbody2D>().isKinematic = true;

									GameManager.instance.bannerManager.ShowBannerWithColor(grayColor, texto, -1, text1, false, 0f, 0.8f);

									canPlay = true;
								}
								else if(_spawnCounter == 3)
								{
									// The step-3 shape freezes once; restoreBlack releases it
									// after 2 s.
									if(!restoreCalled)
									{
										Debug.Log("uno");

										_spriteAux[i].GetComponent<Rigidbody2D>().isKinematic = true;

										string texto = LanguageManager.Instance.GetTextValue("tutorial.blackgo");

										GameManager.instance.bannerManager.ShowBannerWithColor(grayColor, texto, -1, string.Empty, false, 0f, 0.8f);

										StartCoroutine(restoreBlack(2, _spriteAux[i].GetComponent<Rigidbody2D>()));

										restoreCalled = true;
									}
								}
								else if(_spawnCounter == 14)
								{
									// The last tutorial shape is frozen with praise shown until
									// the player cuts it.
									_spriteAux[i].GetComponent<Rigidbody2D>().isKinematic = true;
									
									string texto = LanguageManager.Instance.GetTextValue("tutorial.excellent");
									
									GameManager.instance.bannerManager.ShowBannerWithColor(greenColor, texto, -1, string.Empty, false, 0f, 0.4f);
									
									canPlay = true;
								}
								
								Debug.Log(_spawnCounter+"spaw");
							}

						}
					}

					if(_spriteAux[i].transform.position.y <= goPoints[0].transform.position.y + 0.3f)
					{
						if(_spriteAux[i].transform.position.y >= goPoints[0].transform.position.y - 0.3f)//debo asegurarme que se hizo un corte
						{
							// Shapes launched as steps 3 to 12 are frozen on the line while
							// rising, so a tap gives a power cut.
							if(_spriteAux[i].GetComponent<Rigidbody2D>().velocity.y > 0  && _spawnCounter >= 4 && _spawnCounter < 14)
							{
								_spriteAux[i].GetComponent<Rigidbody2D>().isKinematic = true;
								
								canPlay = true;
								
								Debug.Log(_spawnCounter+"spaw");
							}
						}
					}
				}

				//verificacion que una pieza no cortada este cayendo nuevamente y hacer game over

				Vector2 _vel = _spriteAux[i].GetComponent<Rigidbody2D>().velocity;
				
				// Frozen shapes do not count as misses.
				bool _iskine = _spriteAux[i].GetComponent<Rigidbody2D>().isKinematic;
				
				if(_spriteAux[i].tag != "blackbox" && _spriteAux[i].tag != "slowmoBox" && _spriteAux[i].tag != "multislicerBox")
				{
					// A regular shape that falls 2 units below the line uncut plays the miss
					// effects; checkSquare keeps them to once per fall. The life itself is taken
					// later, when the shape leaves the screen.
					if(_spriteAux[i].transform.position.y+2 <= goPoints[0].transform.position.y && !checkSquare && !_iskine && _vel.y < 0)
					{
						GameManager.instance.visualEffects.RestoreInvertColorsIn(0);
						GameManager.instance.visualEffects.RestoreScreenTextureIn(0);
						
						GameManager.instance.bannerManager.HideAllActiveBanner();
						
						GameManager.instance.soundManager.PlayNoCutFx();
						
						// The game-over sound starts here when this miss will be the last life.
						if(lives <= 1)
						{
							StartCoroutine(GameManager.instance.soundManager.PlayGameOver2());
						}
						
						_losesCounter++;
						
						checkSquare = true;
						
						iTween.ShakePosition(Camera.main.transform.gameObject, new Vector3(0.2f, 0.2f, 0), 0.3f);
					}
				}
				
				float _speedY = _spriteAux[i].GetComponent<Rigidbody2D>().velocity.y;
				
				// Below y -5 and falling, the shape is parked. An inerte shape becomes whitebox
				// again, so the life check below treats it as a regular miss.
				if(_spriteAux[i].transform.position.y <= -5 && _speedY < 0)
				{

					if(_spriteAux[i].gameObject.tag == "inertebox")
					{
						_spriteAux[i].gameObject.tag = "whitebox";
					}
					
					_spriteAux[i].gameObject.SetActive(false);
					
					if(_spriteAux[i].GetComponent<SpriteRenderer>())
						_spriteAux[i].GetComponent<SpriteRenderer>().sortingOrder = 0;
					else
						_spriteAux[i].GetComponent<MeshRenderer>().sortingOrder = 0;
					
					// In the tutorial only black shapes trigger the next launch here; regular
					// shapes are relaunched by cuts.
					if(tutorial)
					{
						if(_spriteAux[i].tag == "blackbox") //tutorial
							LivesStockCheckGameObject(ref _spriteAux[i]);
					}else{

						LivesStockCheckGameObject(ref _spriteAux[i]);
					}
					
					// Clears the miss guard for the next shape's fall.
					checkSquare = false;
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Ends the tutorial: hint banners 0.8 s apart, then the score and currency UI appear. Tutorial
	/// flag and counters are cleared and the first real shape launches.
	/// </summary>
	private IEnumerator readyGoShow()
	{
		string _ok = LanguageManager.Instance.GetTextValue("tutorial.okstart");
		
		string _ready = LanguageManager.Instance.GetTextValue("tutorial.ready");
		
		string _go = LanguageManager.Instance.GetTextValue("tutorial.go");
		
		yield return new WaitForSeconds(0.8f);
		GameManager.instance.bannerManager.HideActiveBanner();
		
		yield return new WaitForSeconds(0.8f);
		GameManager.instance.bannerManager.ShowBanner(_ok, 0.7f, string.Empty, false);
		
		yield return new WaitForSeconds(0.8f);
		GameManager.instance.bannerManager.ShowBanner(_ready, 0.7f, string.Empty, false);
		
		yield return new WaitForSeconds(0.8f);
		GameManager.instance.bannerManager.ShowBanner(_go, 0.7f, string.Empty, false);
		
		GameManager.instance.UI_Score.SetActive(true);
		GameManager.instance.UI_Currency.SetActive(true);
		
		GameManager.instance.scoreManager.enableComponent(true);
		GameManager.instance.scoreManager.setScore(0);
		
		yield return new WaitForSeconds(0.5f);
		
		tutorial = false;
		
		GameManager.instance.tutorialComplete();
		
		_spawnCounter *= 0; //restore the variables
		_spawnDelay *= 0;
		_powerCutCounter *= 0;
		_perfectCutCounter *= 0;
		
		startGame();
	}

	/// <summary>
	/// Stops input, stores the record and zeroes the run's counters and lives. After 0.85 s it
	/// resets the camera, lines and multi-slicer, shows stats and sets the menu state. One
	/// post-game screen follows, in priority order, and most paths end with ShowLogBanner.
	/// </summary>
	private IEnumerator gameOver() 
	{

		canPlay = false;

		// Saves before the counters reset, while the score is still intact.
		bool record = GameManager.instance.statsManager.saveRecord(GameManager.instance.scoreManager.getScore());

		//save statistitcs
		lives *= 0;
		_slicesNoCombosCount *= 0;
		_perfectCutCounter *= 0;
		_perfectCutStock *= 0;
		_powerCutCounter *= 0;
		_powerCutStock *= 0;
		_losesCounter *= 0;
		_blacksCounter *= 0;
		_spawnCounter *= 0;
		_tempCutsCounter *=0;
		_tempPefectCutsCounter *= 0;
		_tempPowerCutsCounter *= 0;

		// Hides the cutters as after a normal cut.
		StartCoroutine(restoreCuttersPosition());
		
		GameManager.instance.livesManager.setLive(lives);

		iTween.ShakePosition(Camera.main.transform.gameObject, new Vector3(0.5f, 0.5f, 0), 0.8f);
		
		if(record)
		{
			GameManager.instance.soundManager.PlayGameOverFx(1.3f);
		}else{
			GameManager.instance.soundManager.PlayGameOverFx();
		}

		// Lets the 0.8 s camera shake run before stopping it and putting the camera back at (0, 0,
		// -10).
		yield return new WaitForSeconds(0.85f);

		iTween.Stop(Camera.main.gameObject);

		//restore the camera position after the shake
		Camera.main.transform.position = new Vector3(0f, 0, -10);
		
		GameManager.instance.UI_Line.SetActive(false); 
		
		//restore multislicer
		if(multiSlicer){
			// Stops the stored timer so it cannot change the lines in the next run.
			StopCoroutine(_restoreMultislicer);
			multiSlicer = false;
			GameManager.instance.UI_Line1.SetActive(false);
			GameManager.instance.UI_Line2.SetActive(false);
		}
		
		GameManager.instance.bigBannerManager.cancelCountDown();
		
		GameManager.instance.statsManager.ShowStatsMenu();
		
		GameManager.instance.GameState = GameManager.State.Menu;
		
		//sistema de premios por cada x cantidad de partidas
		bool _freegift = GameManager.instance.freeGiftSys.ShowFreeGift();
		bool _videoAds = false;

		bool _interstitialsAds = GameManager.instance.adManager.interstitialsReadyToShow;
		
		bool _newObjAvailable = false;
		
		bool _shareRew = false;
		
		//score differences
		int _close = GameManager.instance.statsManager.loadlRecord() - GameManager.instance.scoreManager.getScore();
		
		//TelbeTorSquare balance
		bool _telbetorSquare = GameManager.instance.adManager.canShowTelbetorSquare() && GameManager.instance.adManager.squareIsReady;
		bool _showingTelbetorSquare = false;
		
		// A free gift takes priority and skips every later screen.
		if(_freegift)
		{
			
			GameManager.instance.statsManager.ShowLogBanner();
			
			yield break;
		}
		
		// A log banner variant is shown when fewer than 2 sessions remain before the next gift.
		if(GameManager.instance.freeGiftSys.getSessionsToGift() < 2)
		{
			GameManager.instance.statsManager.ShowLogBanner(1);
		}
		
		_videoAds = GameManager.instance.adManager.showVideoAdsScreen();
		
		if(_videoAds)
		{
			GameManager.instance.statsManager.ShowLogBanner();
			
			yield break;
		}
		
		// The square ad is shown only when no interstitial is ready; otherwise one is fetched when
		// not ready.
		if(_telbetorSquare && !_interstitialsAds && !_videoAds)
		{
			_showingTelbetorSquare = GameManager.instance.adManager.showSquare();
		}else{	
			if(!GameManager.instance.adManager.squareIsReady)
				GameManager.instance.adManager.fetchSquare();
		}
		
		if(!_showingTelbetorSquare)
		{
			// _close is the record minus this score, so reaching the record (for example record
			// 120, score 120, giving 0) offers the share reward.
			if(_close <= 0)
			{
				var routineResult = this.StartCoroutine<bool>(GameManager.instance.shareRewardmanager.ShowShareReward());
				
				yield return routineResult.coroutine;
				
				_shareRew = routineResult.Value;
				
				GameManager.instance.statsManager.ShowLogBanner();
				
				yield break;
			}else{
				// Otherwise the share reward appears 10% of the time.
				if(Random.Range(0, 1f) > 0.9f)
				{
					var routineResult = this.StartCoroutine<bool>(GameManager.instance.shareRewardmanager.ShowShareReward());
					
					yield return routineResult.coroutine;
					
					GameManager.instance.statsManager.ShowLogBanner();
					
					_shareRew = routineResult.Value;
					
					yield break;
				} 
			}
		}
		
		// Last option: the new-object screen, shown only if no square ad appeared.
		if(!_showingTelbetorSquare)
		{
			_newObjAvailable = GameManager.instance.randomUnlockManager.ShownewObjectAvailableGameOverScreen();
		}
		
		GameManager.instance.statsManager.ShowLogBanner();
	}
	
	/// <summary>
	/// Handles a shape leaving the screen. A regular shape costs a life: the next launch is queued
	/// when more than one life remains, otherwise slowdown is cleared and the game ends. Any other
	/// tag just queues the next launch.
	/// </summary>
	private void LivesStockCheckGameObject(ref GameObject go)
	{
		if (go.tag == "whitebox")
		{
			if (lives > 1)
			{
				StartCoroutine(startGameCoroutine(1, _spawnDelay));
			}
			else
			{
				restoreSlowDown();
				
				StartCoroutine(gameOver());
			}
			
			// The life is taken in both cases, so with 1 life the count reaches 0 alongside
			// gameOver.
			lives--;
			
			GameManager.instance.livesManager.setLive(lives);
			
			// A miss zeroes the perfect-cut streak.
			_perfectCutCounter *= 0;
		}else{
			StartCoroutine(startGameCoroutine(1, _spawnDelay));
		}
	}

	private void addCoinsEveryCertainCuts()
	{
		// Progress counts 0 to 9; the call that finds 9 pays 1 coin and restarts, so every 10th
		// regular cut pays.
		if(_tempCutsCounter >= _howManyRegularCuts-1)
		{
			GameManager.instance.currencyManager.addCoinsToInventory(_regularCoinsToAdd);

			_tempCutsCounter *= 0; //restore number quickly!
			
			GameManager.instance.soundManager.PlayCoinFx();

		}else
			_tempCutsCounter++;
	}

	/// <summary>
	/// Every 10th power cut pays 10 coins, with a sound and a blue pulse.
	/// </summary>
	private void addCoinsForPowerCuts()
	{
		if(_tempPowerCutsCounter >= _howManyPowerCuts-1)
		{
			GameManager.instance.currencyManager.addCoinsToInventory(_powerCoinsToAdd);

			_tempPowerCutsCounter *= 0;
			
			GameManager.instance.soundManager.PlayCoinUltraStyleFx();
			
			GameManager.instance.visualEffects.pulseInvertedColors(blueColor, 0.07f, 20);
		}else{
			_tempPowerCutsCounter++;
		}
	}

	/// <summary>
	/// Every 3rd perfect cut pays 5 coins; a broken streak restarts progress in DoTheCut.
	/// </summary>
	private void addCoinsForPerfectCuts()
	{
		if(_tempPefectCutsCounter >= _howManyPerfectCuts-1)
		{
			GameManager.instance.currencyManager.addCoinsToInventory(_perfectCoinsToAdd);
			_tempPefectCutsCounter *= 0;

			GameManager.instance.soundManager.PlayCoinUltraStyleFx();
		}else{
			_tempPefectCutsCounter++;
		}
	}

	/// <summary>
	/// Handle of the running multi-slicer timer, kept so gameOver can stop it.
	/// </summary>
	IEnumerator _restoreMultislicer;
	private IEnumerator restoreMultislicer(float _time)
	{
		yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(_time-2));

		bool _active = false;
		
		for(int i = 0 ; i < 20; i++)
		{
			if(!multiSlicer)
				yield break;
			
			// The first blink step hides the lines, and each later step flips them.
			GameManager.instance.UI_Line1.SetActive(_active);
			GameManager.instance.UI_Line2.SetActive(_active);
			
			_active = !_active;
			
			yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(0.15f));
		}
		
		GameManager.instance.UI_Line1.SetActive(false);
		GameManager.instance.UI_Line2.SetActive(false);

		multiSlicer = false;
	}
	
}
