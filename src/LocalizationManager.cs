/*
 * Chooses the startup language. A code saved in SecurePlayerPrefs wins; otherwise the device's
 * system language picks one of five codes, with English for anything else, and that choice is
 * saved. It then subscribes to language changes and calls the handler once directly, so the three
 * character-name strings in _charname follow the current language from Start on.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizationManager : MonoBehaviour {

	public charName _charname;
	public string currentCultureCode;	

	void Start () {
		
		_charname = new charName();
		



		// A missing key returns the null default, which sends a first run into the system-language
		// branch.
		currentCultureCode = SecurePlayerPrefs.GetString("_currentLanguage",null,GameManager.instance.Password_player_pref);

		Debug.Log(currentCultureCode);

		if(string.IsNullOrEmpty(currentCultureCode)){

			if(Application.systemLanguage == SystemLanguage.Spanish)
			{
				LanguageManager.Instance.ChangeLanguage("es");
				currentCultureCode = "es";
			}else
				if(Application.systemLanguage == SystemLanguage.English)
			{
				LanguageManager.Instance.ChangeLanguage("en");
				currentCultureCode = "en";
			}else
				if(Application.systemLanguage == SystemLanguage.French)
			{
				LanguageManager.Instance.ChangeLanguage("fr");
				currentCultureCode = "fr";
			}else
				if(Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				LanguageManager.Instance.ChangeLanguage("zh-CHS");
				currentCultureCode = "zh-CHS";
			}else
				if(Application.systemLanguage == SystemLanguage.Portuguese)
			{
				LanguageManager.Instance.ChangeLanguage("pt");
				currentCultureCode = "pt";
			}else{

				LanguageManager.Instance.ChangeLanguage("en");
				currentCultureCode = "en";
			}
		
			// Reads back the culture actually loaded, so the stored code is what LanguageManager
			// accepted rather than only the requested one.
			currentCultureCode = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
			SecurePlayerPrefs.SetString("_currentLanguage",currentCultureCode,GameManager.instance.Password_player_pref);
		}else{
			Debug.Log("aqui:"+currentCultureCode);
			LanguageManager.Instance.ChangeLanguage(currentCultureCode);
			
		}
		LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
		// Called directly because subscribing alone does not run the handler for the language that
		// is already loaded.
		OnChangeLanguage(LanguageManager.Instance);
		
	}

	void OnDestroy()
	{
		// Make sure to unsubscribe to LanguageManager events to avoid throwing errors.
		if(LanguageManager.HasInstance)
		{
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}

	public void OnChangeLanguage(LanguageManager lm)
	{
		_charname.id1 = lm.GetTextValue("char_name_0");
		_charname.id2 = lm.GetTextValue("char_name_orange");
		_charname.id3 = lm.GetTextValue("char_name_ball");
		
	}

}
