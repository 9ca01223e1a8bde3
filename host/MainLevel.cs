// The main level prefab that InstantiateMainLevel clones into scene 1: the GameManager object with
// its components, the InAppManager object, the screens, the cut lines, the bounds and the game
// controller, with the tags, child names and inspector fields the scripts look up. World units: the
// orthographic camera of size 5 sees x -2.8..2.8 and y -5..5 on a portrait phone.
using UnityEngine;
using static Build;

public static class MainLevel
{
	/// <summary>
	/// Builds the prefab (the host calls it in asset mode). Objects come in the order their Starts
	/// must run: the sounds and the GameManager object first, SlideCharacters before GameController.
	/// </summary>
	public static GameObject Create()
	{
		GameObject root = Obj("MainLevel");
		SceneEvents events = root.AddComponent<SceneEvents>();

		// Sounds: SoundManager finds these by tag, and the rest as siblings of click1Fx.
		GameObject sounds = Obj("Sounds", root);
		foreach (string tag in new[] { "click1Fx", "deadFx", "giftFx", "balloonRubberFx", "balloonExplodeFx", "slicingFx", "boundingFx", "perfectCutFx", "noCutFx", "gameOverFx", "bannerMove", "powerCutFx", "Coins1-Fx" })
			Sound(tag, sounds, tag);
		foreach (string name in new[] { "swooshCombo", "dingCombo", "stopFx", "Click_2", "discover", "vibrate", "NewCharAvailable" })
			Sound(name, sounds);

		GameObject gmObject = Obj("GameManager", root);
		GameObject inApp = Obj("InAppManager", root);

		// HUD: the lives (never shown by the game) and the pause screen beside them.
		GameObject hud = Obj("HUD", root);
		GameObject lives = Obj("UI_Lives", hud, -1.9f, 3.9f, "UI_Lives");
		for (int i = 1; i <= 3; i++)
			Sprite("btn", Obj("Live" + i, lives, (i - 2) * 0.4f, 0, "Live"), 0, 0);
		GameObject pause = Obj("UI_Pause", hud);
		Text("PauseTitle", pause, 0, 1f, "pause");
		GameObject resume = Button("ResumeBtn", pause, 0, -0.5f, 1.5f, 1.5f);

		GameObject score = Obj("UI_Score", root, 0, 3.8f, "UI_Score");
		Sprite("bnt", score, 0, 0);
		TextMesh scoreText = Text("ScoreText", score, 0, 0, "0", 60);

		// The coin count sits on UI_Currency itself; GameManager moves it to x = right edge - 2.8.
		GameObject currency = Obj("UI_Currency", root, 0, 4.5f, "UI_Currency");
		currency.AddComponent<TextMesh>().text = "0";
		currency.AddComponent<MeshRenderer>();
		GameObject coin = Sprite("CoinIcon", currency, 2.3f, 0);
		Sprite("CoinShine", coin, 0, 0).AddComponent<CoinReflectAnim>();

		GameObject banner = Obj("UI_Banner", root, 0, 2.2f, "UI_Banner");
		Text("text", banner, 0, 0.3f, "", 44);
		Text("subText", banner, 0, -0.3f, "", 36);
		TextMesh bigBanner = Text("BigBanner", root, 0, 1.5f, "", 120);

		// The cut lines: the points are moved to the screen edges by GameController, cutter1 shows the
		// cut. The pause button is on while the cut line is, in a game.
		GameObject pauseBtn = Button("PauseBtn", Line("Line", "P1", "P2", root, 0.5f), -2.3f, 4f, 0.6f, 0.6f, "UI_ButtonPause");
		Line("Line1", "P3", "P4", root, 2f);
		Line("Line2", "P5", "P6", root, -1f);

		// Solid bounds, thick so that boxes dropped in from above the roof (the gift machine's) pass in.
		GameObject bound = Obj("bound", root, 0, 0, "bound");
		Box(Obj("LeftBounds", bound, -2.8f, 0), 2f, 40f, false, -1f, 0);
		Box(Obj("RightBounds", bound, 2.8f, 0), 2f, 40f, false, 1f, 0);
		Box(Obj("RoofBounds", bound, 0, 5f), 20f, 4f, false, 0, 2f);

		// The main menu: MainMenuAnim slides logo, button bar and play to these local targets.
		GameObject menu = Obj("UI_MainMenu", root, 2.6756f, 0, "UI_MainMenu");
		GameObject play = Button("play", menu, -2.6756f, -9f, 1.6f, 1.6f);
		Sprite("slicedSquare2", play, -0.56f, 1f);
		Sprite("logo", menu, -2.6756f, 8f);
		GameObject bar = Obj("botoneraMenuPpal", menu, -9f, 1.49f);
		GameObject mute = Button("MuteBtn", bar, -0.9f, 0);
		Sprite("icon", mute, 0, 0);
		GameObject leaderboard = Button("LeaderboardBtn", bar, 0.1f, 0);
		GameObject noAds = Button("NoAdsBtn", bar, 1.1f, 0);
		GameObject restore = Button("RestoreBtn", bar, 2.1f, 0);
		GameObject characters = Button("CharactersBtn", menu, 4f - 2.6756f, -1.4f);
		GameObject info = Button("GcBtn", menu, -4f - 2.6756f, -1.4f);
		GameObject newObject = Button("NewObjectBtn", menu, 3.98f, -0.2f);
		ColorChanging colors = newObject.AddComponent<ColorChanging>();
		colors.ColorChangeTo = Color.yellow;
		colors.FrameDelay = 0.5f;
		colors.InitDelay = 0.5f;
		GameObject newIcon = Sprite("CharIcon", newObject, 0, 0);
		newIcon.AddComponent<ElectricShake>();
		Changing(newIcon);
		GameObject video = Button("VideoIncentBnt", menu, -8.94f, -0.2f);
		Sprite("CharIcon", video, 0, 0).AddComponent<ElectricShake>();
		menu.AddComponent<MainMenuAnim>();

		// The character menu: the catalogue, the carousel screen and the holder of its items.
		GameObject charMenu = Obj("UI_SlideCharactersMenu", root, 0, 0, "UI_SlideCharactersMenu");
		SlideCharacters catalogue = Obj("UI_SlideCharactersItems", charMenu).AddComponent<SlideCharacters>();
		catalogue.itemsCount = 28;
		GameObject slideScreen = Obj("UI_SlideMenuManager", charMenu);
		GameObject action = Sprite("ButtonAction", slideScreen, 0, -3.2f);
		Box(action, 2f, 0.9f, true);
		Text("label", Sprite("buyLabel", action, 0, 0), 0, 0, "Get");
		Sprite("likeFBLabel", action, 0, 0);
		Sprite("lockLabel", action, 0, 0);
		Sprite("selectLabel", action, 0, 0);
		Text("label", Sprite("buyWithGameCoinsLabel", action, 0, 0), 0, 0);
		Sprite("twitterLabel", action, 0, 0);
		SlideMenuManager slide = slideScreen.AddComponent<SlideMenuManager>();
		slide.sprite = Blank;
		slide.ButtonAction = action;
		slide.TextAction = Text("TextAction", slideScreen, 0, -1.2f).gameObject;
		slide.TextDescriptionAction = Text("TextDescriptionAction", slideScreen, 0, -1.8f, "", 30).gameObject;
		GameObject cocktail = Button("CocktailBtn", slideScreen, 2.1f, 3.6f);
		cocktailButton mix = cocktail.AddComponent<cocktailButton>();
		mix.toggleOn = NewSprite("toggle_on");
		mix.toggleOff = NewSprite("toggle_off");
		mix.iconOn = NewSprite("mix_on");
		mix.iconOff = NewSprite("mix_off");
		mix.iconGO = Sprite("icon", cocktail, 0, 0);
		mix.textGO = Text("MixLabel", cocktail, 0, -0.6f, "mix", 30);
		Off(Obj("UI_ItemsHolder", charMenu, 0, 0.8f));

		// The stats screen shown at game over, with its log banner (cloned logCount times).
		GameObject stats = Obj("UI_StatsMenu", root, 0, 0, "UI_StatsMenu");
		TextMesh statsTitle = Text("StatsTitle", stats, 0, 4f);
		Text("newRecord_label", stats, 0, 3.3f, "new record!").gameObject.AddComponent<NewRecordAnim>();
		Text("record_text", Obj("Record", stats, 0, 2.6f), 0, 0, "0", 60);
		GameObject log = Obj("LogBanner", stats, 0, 1.2f);
		Text("logText", log, 0.3f, 0, "", 30);
		Sprite("logIcon", log, -1.8f, 0);
		GameObject statsShare = Button("StatsShareBtn", stats, -1.2f, -2.4f);
		Sprite("icon", statsShare, 0, 0);
		GameObject statsNoAds = Button("StatsNoAdsBtn", stats, 1.2f, -2.4f);
		Sprite("icon", statsNoAds, 0, 0);
		GameObject home = Button("HomeBtn", stats, -4f, -4.2f);
		GameObject charButton = Button("CharBtn", stats, 4f, -4.2f);

		// The offers a game over may show, each with its button under the stats buttons.
		GameObject gift = Obj("UI_FreeGiftScreen", root, 0, -2.2f, "UI_FreeGiftScreen");
		Text("FreeGiftTitle", gift, 0, 0.3f, "free gift");
		GameObject giftBtn = Button("FreeGiftBtn", gift, 0, -1.2f, 1.4f, 0.8f);
		GameObject entry = Off(Obj("UI_GiftMachineEntry", root, 0, -3.4f));
		GameObject entryBtn = Button("GiftMachineBtn", entry, 0, 0, 1.4f, 0.8f);
		entryBtn.AddComponent<SoftShake>().enabled = false;
		Changing(entryBtn);
		TextMesh entryTitle = Text("GiftMachineTitle", entry, 0, 0.7f, "", 30);
		GameObject videoScreen = Obj("UI_VideoAdsScreen", root, 0, -3.4f);
		Button("VideoAdsBtn", videoScreen, 0, 0, 1.4f, 0.8f);
		Text("rewardedLabel", videoScreen, 1.1f, 0);
		Particles("papers", videoScreen);
		GameObject share = Obj("UI_ShareReward", root, 0, -2f);
		GameObject shareBack = Sprite("ShareBackground", share, 0, 0.3f);
		GameObject shot = Off(Obj("ShareShot", share, 0, 0.3f));
		shot.AddComponent<MeshFilter>().mesh = new Mesh();
		shot.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "shot" };
		TextMesh shareLabel = Text("ShareRewardLabel", share, 1.1f, -1.4f);
		GameObject shareBtn = Button("ShareRewardBtn", share, 0, -1.4f, 1.4f, 0.8f);
		GameObject squarePos = Obj("TelbetorSquarePos", root, 0, -1.6f);

		// The info screen: the link rows and the language group slide in to these local targets.
		GameObject infoScreen = Obj("UI_InfoScreen", root, 0, -1.5f);
		TextMesh infoTitle = Text("InfoTitle", infoScreen, 0, 5f);
		GameObject l1 = Obj("Link1", infoScreen, -8f, 3f);
		GameObject b1 = Button("Link1Btn", l1, 1.5f, 0);
		GameObject l2 = Obj("Link2", infoScreen, 8f, 2f);
		GameObject b2 = Button("Link2Btn", l2, 2.2f, 0);
		GameObject languages = Obj("Languages", infoScreen, 0, -8f);
		string[] names = { "EnglishButton", "FrenchButton", "EspanolButton", "ChinoButton", "PortuguesButton" };
		string[] labels = { "English", "Français", "Español", "中文", "Português" };
		GameObject[] langButtons = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			langButtons[i] = Button(names[i], languages, (i - 2) * 1.1f, 0, 1f, 0.8f);
			Text("label", langButtons[i], 0, 0, labels[i], 24);
		}
		GameObject infoBack = Button("InfoBackBtn", infoScreen, 0, -2.5f);
		TextMesh version = Text("InfoVersion", infoScreen, 0, -3.2f, "", 24);
		TextMesh noAdsLabel = Text("InfoNoAds", infoScreen, 0, 4.4f, "", 24);

		// The gift machine: boxes drop from y 6 onto the gate, which turns to let them fall onto the
		// floor, in the trigger box. The walls reach up past the drop, so a box dropped against one
		// slides down it; the gate is a cross, so it holds the boxes at every quarter turn.
		GameObject machine = Obj("UI_RandomUnlockCharacter", root, 0, 0, "UI_RandomUnlockCharacter");
		TextMesh machineName = Text("MachineName", machine, 0, 4.2f);
		GameObject wallL = Sprite("L1", machine, -1.9f, 1.5f);
		Box(wallL, 0.2f, 10f, false, 0, 1.5f);
		GameObject wallR = Sprite("L2", machine, 1.9f, 1.5f);
		Box(wallR, 0.2f, 10f, false, 0, 1.5f);
		GameObject gate = Sprite("Gate", machine, 0, -0.5f);
		Box(gate, 3.6f, 0.2f, false);
		Box(gate, 0.2f, 3.6f, false);
		GameObject trigger = Obj("TriggerBox", machine, 0, -2.5f);
		Box(trigger, 3.6f, 1.2f, true);
		Box(Sprite("MachineFloor", machine, 0, -3f), 3.6f, 0.2f, false);
		GameObject giftBox = Sprite("GiftBox", machine, 0, 6f);
		giftBox.AddComponent<CircleCollider2D>().radius = 0.3f;
		giftBox.AddComponent<Rigidbody2D>().isKinematic = true;
		giftBox.AddComponent<ParentHide>();
		GameObject bright = Sprite("Bright", machine, 0, 0);
		bright.AddComponent<SimpleRotate>().enabled = false;
		GameObject gateBtn = Button("GateBtn", machine, 0, -4.2f, 1.4f, 0.8f);
		GameObject closeBtn = Button("CloseBtn", machine, -1.6f, -4.2f, 1.2f, 0.8f);
		GameObject machineShare = Button("GiftShareBtn", machine, 2.3f, 4.5f);
		GameObject papers = Off(Particles("GiftPapers", machine));
		GameObject smoke = Off(Particles("GiftSmoke", machine));
		TextMesh caption = Text("CaptionTitle", machine, 0, 3.2f, "Gift Machine");
		TextMesh description = Text("CaptionDescription", machine, 0, -1.5f, "", 30);

		// Screen effects: the colour inverter, the tinted texture and the shockwave ring.
		GameObject inverter = Off(Obj("InverterMesh", root, 0, 0));
		inverter.AddComponent<MeshFilter>().mesh = new Mesh();
		inverter.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "inverter" };
		GameObject texture = Off(Sprite("TextureMesh", root, 0, 0));
		texture.GetComponent<SpriteRenderer>().sharedMaterial = new Material { name = "texture" };
		GameObject pulse = Sprite("PulseSprite", root, 0, 0);
		GameObject explosion = Off(Particles("Explosion", root));
		GameObject allPapers = Off(Particles("Papers", root));
		Obj("Cheats", root).AddComponent<TESTFAKECOINGEN>();

		// The game controller last: its Start reads what SoundManager and SlideCharacters set up.
		GameObject controller = Obj("GameController", root, 0, 0, "GameController");
		GameObject square = Shape("Square", "whitebox");
		square.transform.parent = controller.transform;
		GameObject black = Sprite("BoxBlack", controller, 0, -7f, "blackbox");
		Box(black, 1f, 1f, false);
		Rigidbody2D blackBody = black.AddComponent<Rigidbody2D>();
		blackBody.gravityScale = Scenes.ShapeGravity;
		GameController game = controller.AddComponent<GameController>();
		game.sprite = square;
		game.deadlySprite = black;
		game.slowmoSprite = PowerUp("SlowmoBox", "slowmoBox");
		game.multiSlicerSprite = PowerUp("MultiSlicerBox", "multislicerBox");
		game.m_destroyOnYAxis = true;

		// The GameManager object: its components in the order their Awakes and Starts need.
		gmObject.AddComponent<EncryptManager>();
		gmObject.AddComponent<LivesManagerUI>();
		GameManager gm = gmObject.AddComponent<GameManager>();
		gm.inAppManagerGameObject = inApp;
		gmObject.AddComponent<LocalizationManager>();
		SoundManager sound = gmObject.AddComponent<SoundManager>();
		sound.muteButton = mute;
		sound.activeSoundSprite = NewSprite("sound_on");
		sound.deactiveSoundSprite = NewSprite("sound_off");
		gmObject.AddComponent<BannerManager>();
		gmObject.AddComponent<BigBannerManager>().bigBanner = bigBanner.gameObject;
		gmObject.AddComponent<ScoreManager>().scoreGO = scoreText.gameObject;
		StatsManager st = gmObject.AddComponent<StatsManager>();
		st.noadsBtn = statsNoAds;
		st.shareBtn = statsShare;
		st.homeBtn = home;
		st.charButton = charButton;
		st.title = statsTitle;
		st.logBannerPref = log;
		st.logCount = 2;
		st._icon0 = NewSprite("icon_coins");
		st._icon1 = NewSprite("icon_gift");
		ParticleManager pm = gmObject.AddComponent<ParticleManager>();
		pm.RedParticleSystem = Particles("RedParticleSystem");
		pm.GreenParticleSystem = Particles("GreenParticleSystem");
		pm.BlueParticleSystem = Particles("BlueParticleSystem");
		pm.WhiteParticleSystem = Particles("WhiteParticleSystem");
		pm.OrangeParticleSystem = Particles("OrangeParticleSystem");
		pm.YellowParticleSystem = Particles("YellowParticleSystem");
		pm.BlackParticlesSimple = Particles("BlackParticlesSimple");
		pm.SimplePS = Particles("SimplePS");
		pm.papers = allPapers;
		gmObject.AddComponent<CurrencyManager>();
		gmObject.AddComponent<FreeGiftSystem>();
		RandomUnlockCharacterManager ru = gmObject.AddComponent<RandomUnlockCharacterManager>();
		ru.goContainerGM = entry;
		ru.AccessToGM_btn = entryBtn;
		ru.titleOfNewObject = entryTitle;
		ru.gate = gate;
		ru.__gift = giftBox;
		ru.L1 = wallL;
		ru.L2 = wallR;
		ru.triggerBox = trigger;
		ru.machineLocalizedName = machineName;
		ru.theBright = bright;
		ru.gateBtn = gateBtn;
		ru.closeBtn = closeBtn;
		ru.shareBtn = machineShare;
		ru.papersParticles = papers;
		ru.smokeParticles = smoke;
		ru.captionTitle = caption.gameObject;
		ru.captionDescription = description.gameObject;
		VisualEffectsManager vem = gmObject.AddComponent<VisualEffectsManager>();
		vem.inverterMesh = inverter;
		vem.textureMesh = texture;
		vem.pulseSprite = pulse;
		gmObject.AddComponent<ExplosionAnimated>().explosion = explosion;
		AdsManager ads = gmObject.AddComponent<AdsManager>();
		ads.videoAdsScreen = videoScreen;
		Set(ads, "GOPositionTelbetorSquare", squarePos);
		ShareRewardManager srm = gmObject.AddComponent<ShareRewardManager>();
		srm.UI_shareRewardGO = share;
		srm.rewardedLabel = shareLabel.gameObject;
		srm.backGround = shareBack;
		srm.imageShot = shot;
		srm.sharebtn = shareBtn;
		gmObject.AddComponent<GCentreManager>();
		InfoManager im = gmObject.AddComponent<InfoManager>();
		im.mainInfoScreenGO = infoScreen;
		im.l1 = l1;
		im.b1 = b1;
		im.l2 = l2;
		im.b2 = b2;
		im.backBtn = infoBack;
		im.title = infoTitle;
		im.slicingVersion = "1.0";
		im.slicingVersionLabelGO = version.gameObject;
		im.slicingLabelNOAdsGO = noAdsLabel.gameObject;
		im.localizationGroup = languages;
		im.englishBtn = langButtons[0];
		im.frenchBtn = langButtons[1];
		im.espanolhBtn = langButtons[2];
		im.chinoBtn = langButtons[3];
		im.portuguesBtn = langButtons[4];

		inApp.AddComponent<InAppManager>().ProductsID = new[] { "com.example.slicing.inapp.buygift", "com.example.slicing.inapp.buynoads" };

		events.play = play;
		events.charactersBtn = characters;
		events.gcBtn = info;
		events.videoBtn = video;
		events.leaderboardBtn = leaderboard;
		events.noAdsBtn = noAds;
		events.restoreBtn = restore;
		events.pauseBtn = pauseBtn;
		events.resumeBtn = resume;
		events.homeBtn = home;
		events.charButton = charButton;
		events.freeGiftBtn = giftBtn;
		return root;
	}

	static GameObject Line(string tag, string p1, string p2, GameObject root, float y)
	{
		GameObject line = Sprite(tag, root, 0, y, tag);
		Obj(p1, line, -3f, 0);
		Obj(p2, line, 3f, 0);
		Particles("cutter1", line);
		return line;
	}

	static void Changing(GameObject g)
	{
		g.AddComponent<SpriteChanging>().sprites = new[] { NewSprite("frame0"), NewSprite("frame1") };
	}

	/// <summary>A power-up box: a prefab GameController clones when the random roll picks it.</summary>
	static GameObject PowerUp(string name, string tag)
	{
		GameObject g = Sprite(name, null, 0, -7f, tag);
		Box(g, 1f, 1f, false);
		g.AddComponent<Rigidbody2D>().gravityScale = Scenes.ShapeGravity;
		return g;
	}
}

/// <summary>
/// The button events Unity keeps in the scene, wired to the public calls the scripts hold. It sits
/// on the main level, so each clone of the level wires its own buttons.
/// </summary>
public class SceneEvents : MonoBehaviour
{
	public GameObject play, charactersBtn, gcBtn, videoBtn, leaderboardBtn, noAdsBtn, restoreBtn;
	public GameObject pauseBtn, resumeBtn, homeBtn, charButton, freeGiftBtn;

	static GameManager GM { get { return GameManager.instance; } }

	void Awake()
	{
		On(play, () => GM.RunTheLevel());
		On(charactersBtn, () => { GM.UI_MainMenu.SetActive(false); OpenCharacterMenu(); });
		On(gcBtn, () => { GM.UI_MainMenu.SetActive(false); GM.infoManager.showInfoScreen(); });
		On(videoBtn, () => GM.adManager.showRewardVideoAds());
		On(leaderboardBtn, () => GM.gCentreManager.ShowLeaderboard());
		On(noAdsBtn, () => GM.inAppManager.buyNoAds());
		On(restoreBtn, () => GM.inAppManager.restoreNoAds());
		On(pauseBtn, () => GM.setPause(true));
		On(resumeBtn, () => GM.setPause(false));
		On(homeBtn, () =>
		{
			GM.statsManager.HideStatsMenu();
			GM.adManager.dismissVideoAds();
			GM.shareRewardmanager.HideShareReward();
			GM.randomUnlockManager.hideGMScreen();
			GM.UI_FreeGiftScreen.SetActive(false);
			GM.UI_Score.SetActive(false);
			GM.UI_MainMenu.SetActive(true);
			GM.UI_MainMenu.GetComponent<MainMenuAnim>().startAnim();
		});
		On(charButton, CharacterMenuFromStats);
		On(freeGiftBtn, () => GM.freeGiftSys.collectGift());
	}

	static void On(GameObject button, System.Action action)
	{
		button.GetComponent<buttonActionNonUI>().OnPressButtonEvent += g => action();
	}

	static void OpenCharacterMenu()
	{
		GM.UI_SlideMenuScreen.SetActive(true);
		GM.UI_ItemsHolder.SetActive(true);
		GM.slideMenuManager.contrastItems();
		GM.slideMenuManager.anchorCharacterSelected();
	}

	/// <summary>
	/// Hides the stats screen and the offer showing, noting it in its wasActiveLastStep, so that
	/// SlideMenuManager.backFromStatsScreen brings both back when the menu closes.
	/// </summary>
	static void CharacterMenuFromStats()
	{
		GM.statsManager.OnlyHide();
		GM.freeGiftSys.wasActiveLastStep = GM.UI_FreeGiftScreen.activeSelf;
		GM.UI_FreeGiftScreen.SetActive(false);
		GM.shareRewardmanager.wasActiveLastStep = GM.shareRewardmanager.UI_shareRewardGO.activeSelf;
		GM.shareRewardmanager.HideShareReward();
		GM.adManager.wasActiveLastStep = GM.adManager.videoAdsScreen.activeSelf;
		GM.adManager.hideVideoAdsScreen();
		GM.randomUnlockManager.wasActiveLastStep = GM.randomUnlockManager.goContainerGM.activeSelf;
		GM.randomUnlockManager.hideGMScreen();
		GM.UI_Score.SetActive(false);
		GM.slideMenuManager.calledFromStats = true;
		OpenCharacterMenu();
	}
}
