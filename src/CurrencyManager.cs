using UnityEngine;

/// <summary>
/// The player's coins, kept in SecurePlayerPrefs under "coins" and shown on the TextMesh of the
/// UI_Currency object.
/// </summary>
public class CurrencyManager : MonoBehaviour {

	const string coinsKey = "coins";

	void Start () {
		showCoins ();
	}

	public int getCoins () {
		return SecurePlayerPrefs.GetInt (coinsKey, GameManager.instance.Password_player_pref, 0);
	}

	public void addCoinsToInventory (int coins) {
		setCoins (getCoins () + coins);
	}

	/// <summary>
	/// Takes the coins and returns true, or returns false and takes nothing when there are fewer.
	/// </summary>
	public bool substractCoinsFromInventory (int coins) {
		int current = getCoins ();
		if (current < coins)
			return false;
		setCoins (current - coins);
		return true;
	}

	void setCoins (int coins) {
		SecurePlayerPrefs.SetInt (coinsKey, coins, GameManager.instance.Password_player_pref);
		showCoins ();
	}

	void showCoins () {
		GameManager.instance.UI_Currency.GetComponent<TextMesh> ().text = getCoins ().ToString ();
	}
}
