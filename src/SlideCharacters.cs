/*
 * Holds the fixed catalog of selectable characters with their unlock state, and stores unlocks and
 * the chosen character through SecurePlayerPrefs, using the GameManager password. Start reads the
 * saved active ID and builds the catalog. Every other method indexes the items array, so each
 * needs loadAllCharacters to have run first. The catalog ends with two special slots: a cocktail
 * entry unlocked with coins and a gift entry bought with money. The random pick leaves both of
 * them out. An unlock is written to storage and also set on the entry in memory.
 */
using UnityEngine;

public class SlideCharacters : MonoBehaviour {

	/// <summary>
	/// Saved character ID, read once at Start; later saves through saveActiveCharacterItem do not
	/// update this field.
	/// </summary>
	public int _activeCharacterID;
	/// <summary>
	/// Capacity of the catalog. loadAllCharacters writes indices 0 to 25 unconditionally and places
	/// the cocktail at 26 and the gift at 27 only when this equals 28, so the Inspector value has
	/// to match that count.
	/// </summary>
	public int itemsCount = 2;
	SlideCharacterItem[] items;

	void Start () {
		_activeCharacterID = getActiveCharacterID ();
		loadAllCharacters ();
	}

	public void loadAllCharacters(){	
		// Each call replaces the array with fresh entries, so references taken earlier from
		// getItemInfo keep pointing at the old objects.
		items = new SlideCharacterItem[itemsCount];
		int i = 0;
		items [i] = new SlideCharacterItem (i, "white", "", 0, "Item"+i, SlideCharacterItem.unlockType.randomSystem);
		// Item 0 is marked unlocked on every load, in storage and in memory, so the starting
		// character is always selectable and the random pick always has a candidate.
		setItemUnlock (i);
		i++;
		items [i] = new SlideCharacterItem (i, "orange", "", 20, "Item"+i, SlideCharacterItem.unlockType.fb);
		i++;
		items [i] = new SlideCharacterItem (i, "ball" , "", 20, "Item" + i, SlideCharacterItem.unlockType.twitter);
		i++;
		items [i] = new SlideCharacterItem (i, "banana", "", 500, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "green apple", "", 500, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "warehose box", "", 500, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "hot dog", "", 20, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "watermelon", "", 20, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "gold watermelon", "", 2, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;		
		items [i] = new SlideCharacterItem (i, "wood", "", 20, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;	
		items [i] = new SlideCharacterItem (i, "lemon", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "carrot", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "donut", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "pizza", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "tape", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "bread", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "ice cream", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "tomato", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "potato", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "brick", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "Jelly", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "Kala", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "8-bit block", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "candy", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "kiwi fruit", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		items [i] = new SlideCharacterItem (i, "strawberry", "", 1, "Item" + i, SlideCharacterItem.unlockType.randomSystem);
		i++;
		// Reached with i equal to 26; with itemsCount 28 the check passes and the cocktail takes
		// the second-to-last slot.
		if(i == itemsCount - 2)
		{
			items [i] = new SlideCharacterItem (i, "Cocktail", "mix all unlocked objects", 1, "Item_cocktail", SlideCharacterItem.unlockType.coins);
		}
		// The cocktail slot is unlocked on every load, like item 0.
		setItemUnlock (i);
		i++;
		// After the increment i is 27, the last slot when itemsCount is 28.
		if (i == itemsCount - 1) 
		{
			items [i] = new SlideCharacterItem (i, "buy a gift", "unlock a random character locked", 1, "Item_Gift", SlideCharacterItem.unlockType.dolar);
		}
		print ("loaded list items chasr");
	}

	public int getItemsCount(){
		return itemsCount;
	}

	public SlideCharacterItem getItemInfo(int id){
		return items [id];
	}

	public void setItemUnlock(int id){
		// Key is "ch" plus the index, so item 7 is stored under ch7 with value 1. getItemInfo is
		// used next, so the array must already be built and id must be in range.
		SecurePlayerPrefs.SetInt("ch"+id, 1, GameManager.instance.Password_player_pref);
		getItemInfo (id).unlock = true;
	}

	public void saveActiveCharacterItem(int _charID)
	{
		// Only the ID is stored; the sprite is applied separately by AssignItemsToGameSprite.
		SecurePlayerPrefs.SetInt("_ch_active", _charID, GameManager.instance.Password_player_pref);
	}

	public int getActiveCharacterID()
	{
		// Falls back to 0, the starting character, when nothing has been saved yet.
		int status_char_active = SecurePlayerPrefs.GetInt("_ch_active",GameManager.instance.Password_player_pref,0);
		return status_char_active;
	}

	/// <summary>
	/// Counts only locked items whose unlock type is randomSystem. Locked items with any other unlock
	/// type are ignored.
	/// </summary>
	public int getCountLockedChars()
	{
		// Needs loaded items; returns 0 once every randomSystem entry is unlocked.
		int lockedCount = 0;
		for (int i = 0; i < items.Length; i++) 
		{
			if(items[i].unlock == false)
			{
				if(items[i].howUnlock == SlideCharacterItem.unlockType.randomSystem)
				{
					lockedCount++;
				}
			}
		}
		return lockedCount;
	}

	public void AssignItemsToGameSprite(int itemID){
		// Hands the entry's prefab instance to the game controller for the in-game sprite; no
		// unlock check is made here.
		GameManager.instance.gameController.reAssigSprite (getItemInfo (itemID).prefabInstance);
	}

	/// <summary>
	/// Picks uniformly among unlocked characters, excluding the last two slots (cocktail and gift).
	/// Example: with 0, 3 and 5 unlocked, unlockedIds = [0,3,5,-1,...] and unlockedCount = 3.
	/// </summary>
	public int RandomCharacterSelection()
	{
		int unlockedCount = 0;
		// Unused tail slots keep -1, but they are never picked because the range below stops at
		// unlockedCount.
		int[] unlockedIds = new int[itemsCount-2];
		for (int j = 0; j < unlockedIds.Length; j++) 
		{
			unlockedIds [j] = -1;
		}
		// The bound matches unlockedIds.Length, so unlockedCount can never run past the array.
		for (int i = 0; i < itemsCount-2; i++)
		{
			if(items[i].unlock)
			{
				unlockedIds[unlockedCount] = i;
				unlockedCount++;
			}
		}
		// Random.Range on ints excludes the upper bound, so the pick is unlockedIds[0] to
		// unlockedIds[unlockedCount-1]. Item 0 being unlocked at load keeps unlockedCount at least 1.
		int randomId = unlockedIds [Random.Range (0, unlockedCount)];
		print ("random :" + randomId);
		return randomId;
	}
}
