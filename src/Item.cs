/*
 * Sets up one entry of the customization list. On Start it sets its new badge, its black
 * locked-island tint and any auto-click, or in bonus mode it parses its category from its name and
 * raises notification flags. Preview dismisses the badge and sends the item either to the island
 * unlock screen or to Custom.Preview.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public int itemOrder;
	public int itemIsland;
	
	public UISprite itemSprite;
	public static UISprite itemSpriteUpdate;
    public GameObject itemNew;
    
    string[] getIndex = new string[2]; 
    string itemCategory;
    
	void Start ()
	{
		if (!LevelManager.levelManager.isShowBonus) {
			if (itemIsland == 0) {
				if (PlayerPrefs.GetInt ("Notifs_" + Custom.custom.itemCategory + itemOrder) == 1) {
					NGUITools.SetActive (itemNew, true);
				} else {
					NGUITools.SetActive (itemNew, false);
				}
				
				// Auto-clicks the saved choice only on island index 0 and only when no fast-access
				// item is pending; SendMessage invokes OnClick as a tap would.
				if (Controller.islandIndex == 0 && itemOrder == PlayerPrefs.GetInt ("Custom_" + Custom.custom.itemCategory + "Init") && GetComponent<UICenterOnClick> () != null && Custom.custom.fastAccessItemOrder == 0) {
					GetComponent<UICenterOnClick> ().SendMessage ("OnClick");
				}
			} else {
				// The island badge is on while the island is held and its flag is still 0.
				if (PlayerPrefs.GetInt ("Notifs_" + Custom.custom.itemCategory + "_Island" + itemIsland) == 0 && PlayerPrefs.GetInt ("Island" + itemIsland) == 1) {
					NGUITools.SetActive (itemNew, true);
				} else {
					NGUITools.SetActive (itemNew, false);
				}
				
				// Icons Black
				if (itemIsland == Controller.islandIndex && GetComponent<UICenterOnClick> () != null) {
					GetComponent<UICenterOnClick> ().SendMessage ("OnClick");
				}
				
				if (PlayerPrefs.GetInt ("Island" + itemIsland) == 0 && itemSprite != null) {
					itemSprite.color = Color.black;
				}
			}
			
			// Open Custom if fast access
			if (Custom.custom.fastAccessItemOrder != 0 && Custom.custom.fastAccessItemOrder == itemOrder) {
				Custom.custom.itemOrder = itemOrder;
				GetComponent<UICenterOnClick> ().SendMessage ("OnClick");
			}
		}
		// Bonus Stage 
		else if (LevelManager.levelManager.isShowBonus) {
            // The name must contain an underscore: "Wall_3" gives category "Wall" and index "3".
            getIndex = name.Split(char.Parse("_"));
            itemCategory = getIndex[0];
            
			if (LevelManager.levelManager.IslevelUpForAds) {
				PlayerPrefs.SetInt ("Notifs_" + itemCategory + getIndex[1], 1);
				// Notifs_Dressing rises once per category, the first time that category's flag is
				// set.
				if (PlayerPrefs.GetInt ("Notifs_" + itemCategory) == 0) {
					PlayerPrefs.SetInt ("Notifs_" + itemCategory, 1);
					PlayerPrefs.SetInt ("Notifs_Dressing", PlayerPrefs.GetInt ("Notifs_Dressing") + 1);
				}
			}
			
			Loader.loader.BonusGraphics (itemCategory);
		}                
	}
	
	public void Preview ()
	{
		// Cleared so that Start will not reopen this item.
		Custom.custom.fastAccessItemOrder = 0;
		
		if (itemNew.activeInHierarchy) {
			if (itemIsland == 0) {
				// A value of 2 marks the badge as seen, so Start's tests for 1 and for 0 both
				// leave it off.
				PlayerPrefs.SetInt ("Notifs_" + Custom.custom.itemCategory + itemOrder, 2);
			} else {
				PlayerPrefs.SetInt ("Notifs_" + Custom.custom.itemCategory + "_Island" + itemIsland, 2);
			}
			NGUITools.SetActive (itemNew, false);
		}

		// Island condition
		if (itemIsland != 0 && PlayerPrefs.GetInt ("Island" + itemIsland) == 0)
		{
			itemSpriteUpdate = itemSprite;
			Custom.custom.itemOrder = itemOrder;
			Custom.custom.itemIsland = itemIsland;
			Loader.loader.CustomUnlockIslandOpen ();
		} 
		// Normal
		else
		{
			Custom.custom.itemOrder = itemOrder;
			Custom.custom.Preview();
		}
	}
}
