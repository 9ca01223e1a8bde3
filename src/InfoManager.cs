/*
 * Drives an info screen. Start caches the home positions of two labels and a language button
 * group, hides the screen, wires the button press events and marks the language toggle that
 * matches the loaded culture. showInfoScreen reveals the screen and tweens those three objects
 * into place. hideInfoScreen hides it, snaps them back to the cached positions and reactivates the
 * main menu, so each reopening replays the same animation. Pressing a language button switches the
 * SmartLocalization language, saves its code in SecurePlayerPrefs under the key
 * LocalizationManager reads at startup, and re-localizes the title.
 */
using System;
using System.Collections;
using UnityEngine;

public class InfoManager : MonoBehaviour {

	public GameObject mainInfoScreenGO;
	public GameObject l1;
	public GameObject b1;
	public GameObject l2;
	public GameObject b2;
	public GameObject backBtn;
	public TextMesh title;

	/// <summary>
	/// Set in the Inspector and shown after "version: " on the optional version label in Start.
	/// </summary>
	public string slicingVersion;
	public GameObject slicingVersionLabelGO;
	public GameObject slicingLabelNOAdsGO;

	// LOCALIZATION
	[Header("Localizations")]
	public GameObject localizationGroup;
	public GameObject englishBtn;
	public GameObject frenchBtn;
	public GameObject espanolhBtn;
	public GameObject chinoBtn;
	public GameObject portuguesBtn;
	/// <summary>
	/// Home positions captured in Start before anything moves; hideInfoScreen writes them back so
	/// the next showInfoScreen tweens start from the same place.
	/// </summary>
	private Vector3 l1_initPos;
	private Vector3 l2_initPos;
	private Vector3 localGroupInitPos;
	private string isNoAdsString;
	private string currentLoadedCulture;
	
	void Start () {
		l1_initPos = l1.transform.position;
		l2_initPos = l2.transform.position;
		localGroupInitPos = localizationGroup.transform.position;
		mainInfoScreenGO.SetActive(false);
		
		// Every button uses the buttonActionNonUI press event, which hands the handler a
		// GameObject; localizationChange treats that argument as the pressed button.
		backBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += backBtnAction;

		b1.GetComponent<buttonActionNonUI>().OnPressButtonEvent += openTelbetorWeb;
		b2.GetComponent<buttonActionNonUI>().OnPressButtonEvent += openAlnevanWeb;

		// COMPONENT ASSIGNAMENT FOR localization toggles
		currentLoadedCulture = SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
		englishBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += localizationChange;
		frenchBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += localizationChange;
		espanolhBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += localizationChange;
		chinoBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += localizationChange;
		portuguesBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += localizationChange;

        Debug.Log("localization actual: " + currentLoadedCulture);

		// Cultures are matched by substring in this order, so a code such as "pt-BR" still selects
		// the Portuguese toggle; a code matching none of the five leaves every toggle as it was
		// set in the scene.
		if(currentLoadedCulture.Contains("en"))
		{
			englishBtn.GetComponent<buttonActionNonUI>().toggleOn = true;
			frenchBtn.GetComponent<buttonActionNonUI>().toggleOn = false;
			espanolhBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			chinoBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			portuguesBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		}else
		if(currentLoadedCulture.Contains("fr"))
		{
			frenchBtn.GetComponent<buttonActionNonUI>().toggleOn = true;
			englishBtn.GetComponent<buttonActionNonUI>().toggleOn= false;
			espanolhBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			chinoBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			portuguesBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		}else
		if(currentLoadedCulture.Contains("es"))
		{
			espanolhBtn.GetComponent<buttonActionNonUI>().toggleOn = true;
			frenchBtn.GetComponent<buttonActionNonUI>().toggleOn= false;
			englishBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			chinoBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			portuguesBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		}else
		if(currentLoadedCulture.Contains("zh-CHS"))
		{
			chinoBtn.GetComponent<buttonActionNonUI>().toggleOn = true;
			espanolhBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			frenchBtn.GetComponent<buttonActionNonUI>().toggleOn= false;
			englishBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			portuguesBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		}else
		if(currentLoadedCulture.Contains("pt"))
		{
			portuguesBtn.GetComponent<buttonActionNonUI>().toggleOn = true;
			espanolhBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			frenchBtn.GetComponent<buttonActionNonUI>().toggleOn= false;
			englishBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
			chinoBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		}
		

		// Show 'No-Ads' if is has been buyed
		if(GameManager.instance.adManager.PlayerHasBuyNoAds)
			isNoAdsString = "'No-Ads': Active";
		else
			isNoAdsString = string.Empty;
		
		// Both labels are optional: a missing reference only skips setting its text.
		if(slicingLabelNOAdsGO)
			slicingLabelNOAdsGO.GetComponent<TextMesh>().text = isNoAdsString;
		if(slicingVersionLabelGO)
			slicingVersionLabelGO.GetComponent<TextMesh>().text = "version: " + slicingVersion;
	}

	public void showInfoScreen(){
		
		mainInfoScreenGO.SetActive(true);
		
		// When GetTextValue returns null the title falls back to "About".
		title.text = SmartLocalization.LanguageManager.Instance.
			GetTextValue("info.title") ?? "About";
		
		// One Hashtable is filled for l1, then cleared and refilled for each later object. Each
		// tween runs 1 second in local space after its own random delay of 0.3 to 0.5 seconds, so
		// the three objects arrive slightly out of step.
		Hashtable parTitle = new Hashtable();
		parTitle.Add("time",1.0f);
		parTitle.Add("delay",UnityEngine.Random.Range(0.3f, 0.5f));
		parTitle.Add("x",-0.68f);
		parTitle.Add("islocal",true);
		// l1 is activated before its tween and slides to local x -0.68; l2 below goes to -1.401,
		// and only x changes for both.
		l1.SetActive(true);
		iTween.MoveTo(l1,parTitle);
		
		parTitle.Clear();
		parTitle.Add("time",1.0f);
		parTitle.Add("delay",UnityEngine.Random.Range(0.3f, 0.5f));
		parTitle.Add("x",-1.401f);
		parTitle.Add("islocal",true);
		l2.SetActive(true);
		iTween.MoveTo(l2,parTitle);
		
		parTitle.Clear();
		parTitle.Add("time",1.0f);
		parTitle.Add("delay",UnityEngine.Random.Range(0.3f, 0.5f));
		parTitle.Add("y",0);
		parTitle.Add("islocal",true);
		// The language group slides on the vertical axis only, ending at local y 0.
		localizationGroup.SetActive(true);
		iTween.MoveTo(localizationGroup,parTitle);
		
		
		
	}


	/// <summary>
	/// Shared by all five language buttons. It plays a click, turns every toggle off and then only
	/// the pressed one on, and maps the button's GameObject name to a culture code. A name outside
	/// the five leaves the language unchanged, although the toggle still moves.
	/// </summary>
	private void localizationChange(GameObject _btn)
	{
		buttonActionNonUI _btnAction = _btn.GetComponent<buttonActionNonUI>();
		TextMesh _textMesh = _btn.transform.FindChild("label").GetComponent<TextMesh>();
		bool active = _btnAction.toggleOn;
		GameManager.instance.soundManager.playClick2();
		
		englishBtn.GetComponent<buttonActionNonUI>().toggleOn = false;
		frenchBtn.GetComponent<buttonActionNonUI>().toggleOn = false;
		espanolhBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		chinoBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		portuguesBtn.GetComponent<buttonActionNonUI>().toggleOn=false;
		_btnAction.toggleOn = true;
		
		if(_btnAction.gameObject.name == "EnglishButton"){
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
		}
		else if(_btnAction.gameObject.name == "FrenchButton")
		{
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("fr");
		}
		else if(_btnAction.gameObject.name == "EspanolButton")
		{
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("es");
		}
		else if(_btnAction.gameObject.name == "ChinoButton")
		{
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("zh-CHS");
		}
		else if(_btnAction.gameObject.name == "PortuguesButton")
		{
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("pt");
		}
		
		// Saves the culture LanguageManager actually loaded, not the requested code, under the key
		// LocalizationManager.Start reads, so the choice survives a restart.
		SecurePlayerPrefs.SetString("_currentLanguage", SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode, GameManager.instance.Password_player_pref);
		
		// The title is otherwise set only in showInfoScreen, so it is refreshed here for a change
		// made while the screen is open.
		title.text = SmartLocalization.LanguageManager.Instance.
			GetTextValue("info.title") ?? "About";
	}
	/// <summary>
	/// Undoes showInfoScreen: the cached world positions replace wherever the tweens left the three
	/// objects.
	/// </summary>
	public void hideInfoScreen(){
		mainInfoScreenGO.SetActive(false);
		l1.transform.position = l1_initPos;
		l2.transform.position = l2_initPos;
		localizationGroup.transform.position = localGroupInitPos;
		GameManager.instance.UI_MainMenu.SetActive(true);
	}
	
	private void backBtnAction(GameObject g){
		hideInfoScreen();		
	}
	
	private void openTelbetorWeb(GameObject g){
		Application.OpenURL("fb://profile/100000000000001");
	}
	private void openAlnevanWeb(GameObject g){
		Application.OpenURL("http://www.studio.example");
	}
}
