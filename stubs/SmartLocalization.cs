// Stands in for the SmartLocalization plug-in: LanguageManager over the language files in
// src/Resources/Localization/<code>.txt (plain `key=value` lines), served by Resources.Load.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
		public SmartCultureInfo(string code) { languageCode = code; }
	}

	public class LanguageManager
	{
		public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);
		public event ChangeLanguageEventHandler OnChangeLanguage;

		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		// Created on first use, with English loaded.
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.ChangeLanguage("en");
				}
				return instance;
			}
		}

		public static bool HasInstance { get { return instance != null; } }

		// Loads the language file of that code; a code without a file keeps the loaded language.
		public void ChangeLanguage(string languageCode)
		{
			TextAsset file = Resources.Load("Localization/" + languageCode) as TextAsset;
			if (file == null)
			{
				Debug.Log("SmartLocalization: no language file for " + languageCode);
				return;
			}
			texts.Clear();
			foreach (string line in file.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r');
			}
			CurrentlyLoadedCulture = new SmartCultureInfo(languageCode);
			if (OnChangeLanguage != null)
				OnChangeLanguage(this);
		}

		// Null for a missing key.
		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}
	}
}
