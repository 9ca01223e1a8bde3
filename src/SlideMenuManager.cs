/*
 * Builds a horizontally scrolling carousel of character icons from SlideCharacters and lets the
 * player pick or unlock the one centred under the camera. Start runs comenzar, which creates one
 * slideItem per catalog entry under the shared holder object. It then computes the scroll limit,
 * applies localized texts and unlock materials, and jumps to the saved character. Each frame,
 * Update drags the holder with inertia in gestures, lets checkEvents focus and snap to the icon
 * nearest the camera, and then handles taps on the action button. The item in _currentFocusedItem
 * decides which button label setButton shows and what buttonPerformAction does.
 */
using UnityEngine;
using System.Collections;

public class SlideMenuManager : MonoBehaviour {

	#region PUBLIC ATTIBUTES

	[HideInInspector]
	public int itemsCount;
	public Sprite sprite;
	[HideInInspector]
	public slideItem[] items;
	[HideInInspector]
	public float spacing;
	[HideInInspector]
	public float maxOffset;
	[HideInInspector]
	public string lastScreen;

	[HideInInspector]
	public bool calledFromStats;

	public GameObject ButtonAction;
	public GameObject TextAction;
	public GameObject TextDescriptionAction;

	#endregion

	#region PRIVATE ATTIBUTES

	private GameObject childBtnBuy;
	private GameObject childBtnLike;
	private GameObject childBtnSelect;
	private GameObject childBtnLock;
	private GameObject childBtnGameCoins;
	private GameObject childBtnTwitter;

	/// <summary>
	/// Set only at the end of comenzar, so Update does nothing until the carousel exists.
	/// </summary>
	bool canUpdate;
	bool isAniming;
	/// <summary>
	/// Set when a snap starts and cleared only by the next press, so after one snap no other snap
	/// runs until the player touches again.
	/// </summary>
	bool anchoring;

	/// <summary>
	/// Pointer position in world units from the previous drag frame; gestures measures each frame's
	/// movement from it.
	/// </summary>
	private Vector2 initPos = Vector2.zero;
	public slideItem _currentFocusedItem;

	SlideCharacters characters;
	GameObject holderGameObject;
	#endregion

	void Start () {
		holderGameObject = GameManager.instance.UI_ItemsHolder;
		comenzar ();
	}

	#region INITIALS FX

	void comenzar(){
		spacing = 1f;
		isAniming = false;

		// Child objects are found by name under ButtonAction and all hidden; setButton later shows
		// at most one of them.
		childBtnBuy = ButtonAction.transform.FindChild ("buyLabel").gameObject;
		childBtnLike = ButtonAction.transform.FindChild ("likeFBLabel").gameObject;
		childBtnLock = ButtonAction.transform.FindChild ("lockLabel").gameObject;
		childBtnSelect = ButtonAction.transform.FindChild ("selectLabel").gameObject;
		childBtnGameCoins = ButtonAction.transform.FindChild ("buyWithGameCoinsLabel").gameObject;
		childBtnTwitter = ButtonAction.transform.FindChild("twitterLabel").gameObject;

		childBtnBuy.SetActive (false);
		childBtnLike.SetActive (false);
		childBtnLock.SetActive (false);
		childBtnSelect.SetActive (false);
		childBtnGameCoins.SetActive (false);
		childBtnTwitter.SetActive (false);

		characters = GameManager.instance.slideChars;

		itemsCount = characters.getItemsCount();

		items = new slideItem[itemsCount];
		for(int i=0;i<itemsCount;i++){
			
			SlideCharacterItem it = characters.getItemInfo(i);
			
			Sprite icon;
			// A sprite-based prefab reuses its sprite. Otherwise the prefab must carry a
			// MeshRenderer whose material has a Texture2D main texture, and an icon is cut from
			// that texture.
			if(it.prefabInstance.GetComponent<SpriteRenderer>()){	// is a SpriteRenderer type?
					
					icon=it.prefabInstance.GetComponent<SpriteRenderer>().sprite;
				
				}else{
					// it is an especial type
					Material itmt = it.prefabInstance.GetComponent<MeshRenderer>().sharedMaterial as	Material;
					Texture2D text2D= itmt.mainTexture as Texture2D; 
					// The offset is a fraction of the texture: the icon is the part of it from there on.
					Rect rect = new Rect(itmt.mainTextureOffset.x*text2D.width,itmt.mainTextureOffset.y*text2D.height,text2D.width*(1-itmt.mainTextureOffset.x),text2D.height*(1-itmt.mainTextureOffset.y));
					// The pivot is the centre and 200 pixels make one world unit. For example, a
					// 256×256 texture with offset (0.5, 0) gives a rect starting at x 128, 128
					// wide and the full 256 high.
					icon = Sprite.Create(text2D,rect,new Vector2(0.5f,0.5f),200);
				}			
				
				slideItem item = new slideItem(i, icon,it.characterName, it.unlock, it.price, it.howUnlock, it.characterDescription);
				items[i]=item;
				Vector3 pos=items[i].itemGO.transform.position;
				// A new GameObject starts at the world origin, so item i lands at x = i × spacing
				// (item 3 at x 3) before being parented to the holder.
				pos.x+=(i*spacing);
				pos.y=holderGameObject.transform.position.y;
				items[i].itemGO.transform.position=pos;
				// Unfocused icons are half size; setItemOnFocus grows the centred one to full
				// size.
				items[i].itemGO.transform.localScale=new Vector3(0.5f,0.5f,1.0f);	
				items[i].itemGO.transform.parent = holderGameObject.transform;
		}
		
		// Must run before anchorCharacterSelected. setPosition clamps with maxOffset, and without
		// this value it would pin the holder at x 0.
		calculeMaxSlideOffset();
		canUpdate=true;
		contrastItems ();
		anchorCharacterSelected ();
	}

	#endregion

	#region ITEMS ATTRIBUTES

	public void contrastItems()
	{
		if (items == null) {
			return;
		}
		for (int i=0;i<items.Length;i++)
		{
			// Re-reads unlock state from SlideCharacters so that unlocks done elsewhere show up
			// here.
			items[i].unlock = GameManager.instance.slideChars.getItemInfo(i).unlock;
			// The localized name under "char_name_" plus the index replaces the label only when
			// that key returns text; otherwise the catalog name stays.
			items[i].label = SmartLocalization.LanguageManager.Instance.GetTextValue ("char_name_" + i) == null ? items [i].label : SmartLocalization.LanguageManager.Instance.GetTextValue ("char_name_" + i);
			items[i].tag = SmartLocalization.LanguageManager.Instance.GetTextValue ("char_description_" + i) == null ? items[i].tag : SmartLocalization.LanguageManager.Instance.GetTextValue("char_description_" + i);
		}
		reCheckItems ();
	}

	void reCheckItems()
	{
		for (int i = 0; i < itemsCount; i++)
		{
			SpriteRenderer spR = items [i].itemGO.GetComponent<SpriteRenderer> ();
			if (items [i].unlock) {
				// Only unlocked icons switch to the default material. Locked ones keep the
				// grayscale material from the slideItem constructor, and nothing here turns an
				// icon gray again.
				spR.sharedMaterial = (Resources.Load ("Materials/SpriteDefault", typeof(Material)) as Material);
			}
		}
	}

	#endregion

	#region GAME DESIGNER FUNCTIONS

	// Update is called once per frame
	void Update () {
		if(canUpdate){
			gestures();
			checkEvents();
			checkPerformButtonAction ();
		}
	}

	void calculeMaxSlideOffset(){
		maxOffset=items[itemsCount-1].itemGO.transform.position.x;
	}


	
	void gestures(){
		bool isFocused=false;
		float inertiaIntensity=1.5f;
		
		Vector2 currentPos;
		Vector3 newPos;
		
		if(Input.GetMouseButtonDown(0)){
			// A new press records the start point, allows snapping again and stops any running
			// snap tween so the finger takes over.
			initPos =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
			anchoring=false;
			iTween.Stop(holderGameObject);
		}
		if( Input.GetMouseButtonUp(0) ){ 
			isReleased = true;
		}
		
		if(Input.GetMouseButton(0) ){
			isFocused=true;
			isReleased=false;
		}
		
		if(isFocused){
			currentPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Movement since the previous frame in world units, not since the press, because
			// initPos is moved forward each frame.
			newPos =  currentPos-initPos;
			
			// The raw frame delta is kept for inertia; while dragging, the holder itself moves 1.5
			// times that.
			velocity = newPos.x;
			newPos = newPos*inertiaIntensity;		// multiplies the touch area with the intensity to make more efficient the change of position, current*(pow2)
			
			Vector3 currentPosition = holderGameObject.transform.position;
			currentPosition.x += newPos.x;
			
			setPosition(currentPosition);
			initPos = currentPos;
		}
		
		
		// do inertia with the last pos setted
		if( isReleased && Mathf.Abs(velocity)>0.001f ){	// for performance optimization 
			isFocused=false;
			float inertiaDecreasingIntensity=0.97f;
			Vector3 currentPosition = holderGameObject.transform.position;
			velocity = velocity*inertiaDecreasingIntensity;
			currentPosition.x += velocity;
			
			setPosition(currentPosition);
		}
	}
	
	float velocity;
	bool isReleased;
	void setPosition(Vector3 pos){
		bool neadAnchor=false;
		
		// Clamps so the first icon cannot pass right of x 0 and the last cannot pass left of
		// -maxOffset; with maxOffset 27, a target of -30 becomes -27.
		if(pos.x>0){
			pos.x=0;
			neadAnchor=true;
		}else if(pos.x< -maxOffset){
			pos.x = -maxOffset;
			neadAnchor=true;
		}
		holderGameObject.transform.position=pos;
	}
	
	IEnumerator restoreAniming(){
		// Clears isAniming half a second after being started as a coroutine.
		yield return new WaitForSeconds(0.5f);
		isAniming=false;
	}
	
	void checkEvents(){
		if(items != null){
			for(int i=0;i<itemsCount;i++){
				Vector2 camP= Camera.main.transform.position;
				Vector2 itemP= items[i].itemGO.transform.position;
				if( !items[i].onFocus ){
					// The focus window is half a spacing on either side of the camera's x. Icons
					// are one spacing apart, so at most one icon lies inside it.
					if( Mathf.Abs( (camP-itemP).x ) < spacing*0.5f ){
						setItemOnFocus( items[i] );
						// Skips the unfocus and snap checks for the item focused in this frame.
						continue;
					}
				}
				if( Mathf.Abs( (camP-itemP).x ) >= spacing*0.5f && items[i].onFocus ){
					unsetFocus( items[i] );
				}
				
				if( !anchoring ){
					// Started for every item each frame until a snap begins. A coroutine runs at
					// once up to its first yield, so setting anchoring there stops the rest of
					// this loop from starting more snaps.
					StartCoroutine(anchorMiddle(items[i]));
				}
			}
		}
	}

	void setItemOnFocus(slideItem item){
		print ("Focus");
		item.setFocus(true);
		// Sorting order 1 draws the focused icon above its neighbours.
		item.itemGO.GetComponent<SpriteRenderer>().sortingOrder = 1;
		iTween.Stop(item.itemGO);
		iTween.ScaleTo(item.itemGO,new Vector3(1.0f,1.0f,1.0f),0.25f);
		Vector3 itempos= new Vector3();
		itempos=item.itemGO.transform.position;
		// The focused icon drops 0.5 units and unsetFocus lifts it by the same amount, so heights
		// stay balanced across focus changes.
		itempos.y-=0.5f;
		item.itemGO.transform.position=itempos;
		// unsetFocus does not clear this, so it keeps the last focused item until another takes
		// focus.
		_currentFocusedItem = item;

		GameManager.instance.soundManager.playClick1 ();
		setLabel(item);
		setButton (item);
	}
	
	void unsetFocus(slideItem item){
		print ("UN focus");
		item.onFocus = false;
		item.itemGO.GetComponent<SpriteRenderer>().sortingOrder = 0;
		iTween.Stop(item.itemGO);
		iTween.ScaleTo(item.itemGO,new Vector3(0.5f,0.5f,1.0f),0.25f);
		Vector3 itempos= new Vector3();
		itempos=item.itemGO.transform.position;
		itempos.y+=0.5f;
		item.itemGO.transform.position=itempos;
	}
	
	IEnumerator anchorMiddle(slideItem item){
		int amount = item.ID;
		Vector3 p = holderGameObject.transform.position;
		// The target x puts item ID under the camera; item 4 with spacing 1 needs the holder at
		// -4.
		p.x = (-spacing*amount);
		// Snaps only for the focused item, and only once the finger is up and inertia has slowed
		// below 0.04.
		if( !anchoring && item.onFocus && isReleased && Mathf.Abs(velocity)<0.04f ){
			if(holderGameObject.transform.position.x != p.x){
				anchoring = true;
				iTween.MoveTo(holderGameObject,p,0.4f);
				// Zeroing velocity ends the inertia glide so it does not fight the tween.
				velocity*=0;
				print ("anchoring");
			}
		}
		yield return null;
	}
	#endregion

	#region LOGIC BUTTON

	void checkPerformButtonAction(){
		BoxCollider2D bcol = ButtonAction.GetComponent<BoxCollider2D>();

		// A press inside the button's collider shrinks it to 90% as feedback.
		if( bcol.OverlapPoint( Camera.main.ScreenToWorldPoint(Input.mousePosition) ) && Input.GetMouseButtonDown(0) ){
			ButtonAction.transform.localScale = new Vector3(0.9f,0.9f,1.0f);
		}

		// A release inside the collider triggers the action.
		if( bcol.OverlapPoint( Camera.main.ScreenToWorldPoint(Input.mousePosition) ) && Input.GetMouseButtonUp(0) ){
			
				ButtonAction.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				buttonPerformAction();
			
		}
		// Any release, or the pointer leaving the collider, restores full size.
		if( Input.GetMouseButtonUp(0) || !bcol.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)) ){
			ButtonAction.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		}
	}

	void buttonPerformAction(){
		print (_currentFocusedItem.ID);
		if (_currentFocusedItem.unlock) 
		{
			// Index 26 is the cocktail slot built in SlideCharacters.loadAllCharacters. It
			// switches mixing on and shows item 0's sprite, while its own ID is still saved as the
			// active character below.
			if(_currentFocusedItem.ID == 26 /*mix character*/)
			{
				GameManager.instance.gameController.mixFrutal = true;
				SecurePlayerPrefs.SetInt("_mixFrutal", 1, GameManager.instance.Password_player_pref);
				characters.AssignItemsToGameSprite(0);
			}
			else
			{
				// Choosing any other unlocked item turns mixing off, both in the controller and in
				// storage.
				GameManager.instance.gameController.mixFrutal = false;
				SecurePlayerPrefs.SetInt("_mixFrutal", 0, GameManager.instance.Password_player_pref);
				characters.AssignItemsToGameSprite (_currentFocusedItem.ID);
			}
			characters.saveActiveCharacterItem (_currentFocusedItem.ID);
			print ("saving Active char " + _currentFocusedItem.ID);
			print ("getActive " + characters.getActiveCharacterID ());
			this.Quit ();
			GameManager.instance.soundManager.playClick1 ();
		} 
		else 
		{
			if (_currentFocusedItem.howUnlock == SlideCharacterItem.unlockType.fb) 
			{
				if(GameManager.instance.IsAppInstalled ("com.facebook.katana")){
					Application.OpenURL("fb://page/100000000000001");
				}else{
					Application.OpenURL ("http://facebook.com/100000000000001");
				}
				// The unlock waits 1.5 seconds and targets the fixed ID 1, the fb entry in the
				// catalog, whatever is focused when the delay ends.
				StartCoroutine (unlockCharacterSelectedDelay (1.5f, 1));
			}
			else if (_currentFocusedItem.howUnlock == SlideCharacterItem.unlockType.twitter) 
			{
				if(GameManager.instance.IsAppInstalled ("com.twitter.android")){
					Application.OpenURL("twitter://user?user_id=1000000001");
				}else{
					Application.OpenURL ("https://twitter.com/examplestudiogames");
				}
				// The same for ID 2, the twitter entry.
				StartCoroutine (unlockCharacterSelectedDelay (1.5f, 2));
			}
			else if (_currentFocusedItem.howUnlock == SlideCharacterItem.unlockType.coins) 
			{
				// Unlocks only when the coin removal reports success, so a short balance leaves
				// the item locked.
				if(GameManager.instance.currencyManager.substractCoinsFromInventory (_currentFocusedItem.price))
				{
					unlockCharacterSelected();
				}
			}else if(_currentFocusedItem.howUnlock == SlideCharacterItem.unlockType.dolar){
				// The purchase is handed to the in-app manager; nothing here unlocks the item.
				GameManager.instance.inAppManager.buyEnterGiftMachine();
			}
			else
			{
				// Items unlocked by the random system cannot be bought here, so the button only
				// plays the stop sound; share items also end here.
				GameManager.instance.soundManager.PlayStopFx ();
			}
		}
	}

	void Quit()
	{
		if (calledFromStats)
		{
			// Cleared first so that a later Quit goes back to the main menu by default.
			calledFromStats = false;
			backFromStatsScreen ();
		}
		else 
		{
			GameManager.instance.UI_MainMenu.SetActive (true);
			GameManager.instance.UI_MainMenu.GetComponent<MainMenuAnim> ().startAnim ();
			GameManager.instance.UI_MainMenu.GetComponent<MainMenuAnim> ().ActivateNewObjButton ();
			GameManager.instance.UI_MainMenu.GetComponent<MainMenuAnim> ().ActivateVideoButton ();
			GameManager.instance.UI_SlideMenuScreen.SetActive (false);
			GameManager.instance.UI_ItemsHolder.SetActive (false);
		}
	}

	#region myPrivateMethods
	public void backFromStatsScreen(){
					GameManager.instance.UI_SlideMenuScreen.SetActive (false);
					GameManager.instance.UI_ItemsHolder.SetActive (false);
					GameManager.instance.UI_Score.SetActive (true);
		GameManager.instance.statsManager.onlyShow ();
		// Each overlay that was open before the player came here is shown again and its flag
		// cleared. Several can come back together, in this order.
		if (GameManager.instance.freeGiftSys.wasActiveLastStep) {
			GameManager.instance.freeGiftSys.wasActiveLastStep = false;
			GameManager.instance.UI_FreeGiftScreen.SetActive(true);
		}
		if (GameManager.instance.shareRewardmanager.wasActiveLastStep) {
			GameManager.instance.shareRewardmanager.wasActiveLastStep = false;
			GameManager.instance.shareRewardmanager.OnlyShowShareReward();
			print("was a share reward");
		}

		if(GameManager.instance.adManager.wasActiveLastStep){
			GameManager.instance.adManager.OnlyShowVideoAdsScreen();
			print("was a ads");
			GameManager.instance.adManager.wasActiveLastStep = false;
		}
		if (GameManager.instance.randomUnlockManager.wasActiveLastStep) {
			GameManager.instance.randomUnlockManager.ShownewObjectAvailableGameOverScreen();
			GameManager.instance.randomUnlockManager.wasActiveLastStep = false;
			print("was a new objs");
		}
		
					GameManager.instance.soundManager.playClick1 ();
					GameManager.instance.visualEffects.showFlashlight (Color.black, 1.0f);		
					// Clears the record of the screen the menu was opened from.
					GameManager.instance.slideMenuManager.lastScreen = string.Empty;
	}
	#endregion



	IEnumerator unlockCharacterSelectedDelay(float delay, int _ID)
	{
		yield return new WaitForSeconds (delay);
		// Uses the ID captured when the coroutine was started, not the item focused now.
		unlockCharacterByID(_ID);
	}

	void unlockCharacterSelected()
	{
		characters.setItemUnlock (_currentFocusedItem.ID);
		// Rebuilds the catalog after saving the unlock, so SlideCharacters hands out fresh
		// entries. The slideItem copy is updated by hand on the next line.
		characters.loadAllCharacters ();
		_currentFocusedItem.unlock = true;
		reCheckItems ();
		// Applies the new character's sprite in the game but does not save it as the active
		// character.
		GameManager.instance.gameController.reAssigSprite (characters.getItemInfo (_currentFocusedItem.ID).prefabInstance);
		GameManager.instance.soundManager.PlayCoinFx ();
		setButton (_currentFocusedItem);
		GameManager.instance.bannerManager.ShowBannerWithColor (new Color (0.0f, 223.0f / 255.0f, 212.0f / 255.0f), _currentFocusedItem.label + " unlock", 2.0f);
	}

	void unlockCharacterByID(int __ID)
	{
		characters.setItemUnlock (__ID);
		characters.loadAllCharacters ();
		// Works on the carousel entry for __ID rather than on the focused item, and passes that
		// entry to setButton below.
		slideItem item_new = items[__ID];
		item_new.unlock = true;
		reCheckItems ();
		GameManager.instance.gameController.reAssigSprite (characters.getItemInfo (__ID).prefabInstance);
		GameManager.instance.soundManager.PlayCoinFx ();
		setButton (item_new);
		GameManager.instance.bannerManager.ShowBannerWithColor (new Color (0.0f, 223.0f / 255.0f, 212.0f / 255.0f), item_new.label + " unlock", 2.0f);
	}

	public void anchorCharacterSelected()
	{
		if (items == null) {
			return;
		}
		// Places the holder without animation so the saved character starts centred. A saved ID of
		// 5 puts the holder at x -5, and setPosition then clamps it.
		int current = GameManager.instance.slideChars.getActiveCharacterID ();
		print (current + "    current");
		Vector3 pp = holderGameObject.transform.position;
		pp.x = (-spacing*current);
		setPosition (pp);
	}

	void setButton(slideItem item){
		// All six labels are hidden first, so at most one stays visible.
		childBtnBuy.SetActive(false);
		childBtnLike.SetActive(false);
		childBtnLock.SetActive(false);
		childBtnSelect.SetActive(false);
		childBtnGameCoins.SetActive(false);
		childBtnTwitter.SetActive (false);

		if (item.unlock) {
			childBtnSelect.SetActive(true);		
		} else 
		{
			if (item.howUnlock == SlideCharacterItem.unlockType.randomSystem) 
			{
				childBtnLock.SetActive(true);
			}
			else if (item.howUnlock == SlideCharacterItem.unlockType.dolar) 
			{
				childBtnBuy.SetActive(true);	
				// Uses the localized text under "giftmachine.get" when present, else "Get".
				childBtnBuy.transform.FindChild("label").gameObject.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue ("giftmachine.get")==null ? "Get" : SmartLocalization.LanguageManager.Instance.GetTextValue ("giftmachine.get");
			}
			else if (item.howUnlock == SlideCharacterItem.unlockType.fb) 
			{				
				childBtnLike.SetActive(true);
			}
			else if (item.howUnlock == SlideCharacterItem.unlockType.twitter) 
			{
				childBtnTwitter.SetActive(true);
			}
			else if (item.howUnlock == SlideCharacterItem.unlockType.coins) 
			{
				childBtnGameCoins.SetActive (true);
				// Coin items show their price on the button.
				childBtnGameCoins.transform.FindChild("label").gameObject.GetComponent<TextMesh>().text = item.price.ToString ();		
			}
			else if (item.howUnlock == SlideCharacterItem.unlockType.share) 
			{
				
			}
		}		
	}

	void setLabel(slideItem item)
	{
		TextAction.GetComponent<TextMesh>().text = item.label;
		TextDescriptionAction.GetComponent<TextMesh>().text = item.tag;
	}
	#endregion

	#region public classes
	
	
	/// <summary>
	/// Carousel entry that copies one catalog entry's display data and adds its on-screen object
	/// and focus state. contrastItems and the unlock methods keep its unlock flag in step.
	/// </summary>
	public class slideItem
	{
		public GameObject itemGO;
		public Sprite icon;
		public string label;
		public bool unlock;
		public int price;
		public SlideCharacterItem.unlockType howUnlock;
		public string tag;
		public bool onFocus;
		public int ID;

		public slideItem(int _id, Sprite _icon, string _label, bool _unlock, int _price, SlideCharacterItem.unlockType _howUnlock, string _tag="", bool _onFocus=false){
			this.icon=_icon;
			this.label=_label;
			this.unlock=_unlock;
			this.price=_price;
			this.howUnlock = _howUnlock;
			this.tag=_tag;
			this.onFocus=_onFocus;	// it says if this item is centered
			this.ID = _id;
			this.itemGO = new GameObject("slideItem_"+_id);
			SpriteRenderer spr =this.itemGO.AddComponent<SpriteRenderer>();
			// Locked items get the grayscale material from Resources. Unlocked ones keep the new
			// SpriteRenderer's default material until reCheckItems swaps it.
			if(this.unlock == false){
				spr.sharedMaterial = (Resources.Load("Materials/SpriteWithGrayScale",typeof(Material)) as Material);
			}
			spr.sprite=icon;	
		}
		
		public void setFocus(bool f){
			this.onFocus=f;
		}
	}
	
	#endregion
}
