using UnityEngine;

//this class is supossed to manage the itemslot info and slot and purchase
//basically the components of the machine
public class SlideCharacterItem {

	/// <summary>
	/// Values are stored as ints; RandomUnlockCharacterManager treats randomSystem as the only type
	/// the gift machine may unlock.
	/// </summary>
	public enum unlockType
	{
		randomSystem = 0,
		coins = 1,
		fb = 2,
		twitter = 3,
		share = 4,
		dolar = 5
	}

	public int ID;

	public string characterName;
	public string characterDescription;

	public int price;
	public string prefabName;


	//FOR BANNER
	public unlockType howUnlock;
	public GameObject prefabInstance;

	public bool unlock;


	public SlideCharacterItem (int _id, string _chName, string _chDescription, int _price, 
	                           string _pName, unlockType _howUnlock) {
		this.ID = _id;
		this.characterName = _chName;
		this.characterDescription = _chDescription;
		this.price = _price;
		this.prefabName = _pName;
		this.howUnlock = _howUnlock;
		
		//load prefab
		this.prefabInstance = (GameObject)Resources.Load ("CharactersPrefab/" + this.prefabName);

		/*verify if is saved*/
		if (SecurePlayerPrefs.GetInt ("ch" + ID, GameManager.instance.Password_player_pref, 0) == 1) {
			this.unlock = true;
		} else {
			this.unlock = false;
		}
	}
}
