using UnityEngine;

/// <summary>
/// Counts finished games in PlayerPrefs and, every gamesForGift games, shows UI_FreeGiftScreen,
/// whose button calls collectGift for a gift of giftCoins coins.
/// </summary>
public class FreeGiftSystem : MonoBehaviour {

	public int gamesForGift = 5;
	public int giftCoins = 50;

	[HideInInspector]
	public bool wasActiveLastStep;

	const string gamesKey = "_gamesToGift";

	/// <summary>
	/// Counts one finished game; when the count reaches gamesForGift it starts again and the gift
	/// screen shows.
	/// </summary>
	public bool ShowFreeGift () {
		int games = PlayerPrefs.GetInt (gamesKey, 0) + 1;
		if (games < gamesForGift) {
			PlayerPrefs.SetInt (gamesKey, games);
			return false;
		}
		PlayerPrefs.SetInt (gamesKey, 0);
		GameManager.instance.UI_FreeGiftScreen.SetActive (true);
		return true;
	}

	public int getSessionsToGift () {
		return gamesForGift - PlayerPrefs.GetInt (gamesKey, 0);
	}

	public void collectGift () {
		GameManager.instance.soundManager.PlayGiftFx ();
		GameManager.instance.particleManager.playPapers (Vector3.zero);
		GameManager.instance.currencyManager.addCoinsToInventory (giftCoins);
		GameManager.instance.UI_FreeGiftScreen.SetActive (false);
	}
}
