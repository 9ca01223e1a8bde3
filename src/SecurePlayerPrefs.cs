using UnityEngine;
using System.Globalization;

/// <summary>
/// PlayerPrefs whose values are encrypted with a password through GameManager's EncryptManager.
/// An absent key, or a value that does not decrypt with the password, reads as the default.
/// </summary>
public static class SecurePlayerPrefs {

	public static int GetInt (string key, string password, int defaultValue) {
		int value;
		if (int.TryParse (GetString (key, null, password), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static void SetInt (string key, int value, string password) {
		SetString (key, value.ToString (CultureInfo.InvariantCulture), password);
	}

	public static string GetString (string key, string defaultValue, string password) {
		string value;
		if (PlayerPrefs.HasKey (key) && GameManager.instance.encryptManager.TryDecrypt (PlayerPrefs.GetString (key), password, out value))
			return value;
		return defaultValue;
	}

	public static void SetString (string key, string value, string password) {
		PlayerPrefs.SetString (key, GameManager.instance.encryptManager.Encrypt (value, password));
	}
}
