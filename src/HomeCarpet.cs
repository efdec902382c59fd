/*
 * Shows and sells carpet variants for the home, one per index held in the shared static itemOrder.
 * Create spawns the saved carpet once, and Preview swaps in whatever itemOrder points at. Purchase
 * checks ownership, the island or level gate and the coin or diamond price, then either pays and
 * calls ItemPurchased or opens an unlock or no-coins menu that sets priceUnlock for Unlock.
 * ItemPurchased writes the ownership flags and the boost to PlayerPrefs and ends in Init. Init
 * re-reads the saved index and rebuilds the prefab and the shop widgets through Destroy and Show.
 */
using UnityEngine;

public class HomeCarpet : MonoBehaviour {

	/// <summary>
	/// Static, so every HomeCarpet instance reads and writes the same selected index; Preview,
	/// Purchase and the menus all act on whatever value it holds at the time.
	/// </summary>
	public static int itemOrder ;
	/// <summary>
	/// Index of the carpet saved under Custom_CarpetInit, refreshed by Init; Show compares it with
	/// itemOrder to decide between the on and off buttons.
	/// </summary>
	private int itemInit;
	public GameObject Parent;
	private GameObject Prefab;
	/// <summary>
	/// Show reads a negative coin price as free (gift icon), zero as diamond-priced and a positive
	/// value as a coin price; every array must have an entry at each index itemOrder can take.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	private int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	/// <summary>
	/// Zero means the item is gated by levelRequired; any other value names the island whose Island
	/// flag must be 1.
	/// </summary>
	public int[] islandRequired;

	/// <summary>
	/// Spawns the saved carpet only when no prefab exists yet, so repeated calls do not stack
	/// copies under Parent.
	/// </summary>
	public void Create () {
		if(Prefab == null) {
			Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Carpet/Carpet_" + PlayerPrefs.GetInt("Custom_CarpetInit")) as GameObject);
		}
	}

	/// <summary>
	/// Re-syncs itemOrder to the saved carpet, so any unbought preview is dropped and the owned one
	/// is shown again.
	/// </summary>
	public void Init () {
		itemInit = PlayerPrefs.GetInt("Custom_CarpetInit");
		itemOrder = itemInit;
		Destroy();
		Show();
	}

	/// <summary>
	/// Does not change itemOrder; the caller sets the static index first, then this rebuilds the
	/// prefab and widgets for it.
	/// </summary>
	public void Preview () {
		Destroy();
		Show();
	}

	public void Purchase () {
		// Already owned items skip all checks and go straight to ItemPurchased, which makes them
		// the active carpet.
		if(PlayerPrefs.GetInt("Custom_Carpet" + itemOrder) != 1) {
			if(islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0) {
				OpenUnlockMenu ();
			}
			else if(islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
				if(priceCoin[itemOrder] < 0) {
					ItemFree ();
				}
				else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
					Custom.custom.completeCoins = true;
					OpenNoCoinsMenu ();
				}
				else if(Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
					Loader.loader.coinsSubstract = priceCoin[itemOrder];
					Loader.loader.CoinsImmediate();
					ItemPurchased();
				}
				else if(Loader.loader.diamonds >= priceDiamond[itemOrder]) {
					Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
					Loader.loader.DiamondsImmediate();
					ItemPurchased();
				}
			}
			else {
				OpenUnlockMenu ();
			}
		}
		else {
			ItemPurchased();
		}
	}

	/// <summary>
	/// priceUnlock is whatever OpenUnlockMenu or OpenNoCoinsMenu last computed on this instance,
	/// and zero if neither has run.
	/// </summary>
	public void Unlock () {
		if(Loader.loader.diamonds >= priceUnlock) {
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();
			if(Custom.custom.completeCoins) {
				Custom.custom.completeCoins = false;
				// Finishes the no-coins path: the remaining coin balance is stored in
				// coinsSubstract before CoinsImmediate, after the diamonds for the gap were
				// charged.
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}

	/// <summary>
	/// Index 0 acts as the no-carpet choice; the first time it goes through ItemPurchased it is
	/// counted like a new purchase if its flag is still 0.
	/// </summary>
	public void ButtonOff () {
		itemOrder = 0;
		ItemPurchased();
	}

	public void OpenUnlockMenu () {
		// Island-gated items go to the island lock flow instead of a diamond unlock price.
		if(islandRequired[itemOrder] != 0) {
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
		}
		else {
			if(priceCoin[itemOrder] != 0) { 
				// A coin price of 250 gives 250 * 0.03 + 1 = 8.5, truncated to 8 diamonds.
				priceUnlock = (int) (priceCoin[itemOrder] * 0.03f + 1);
			}
			else {
				// A diamond price of 5 gives 7.5, truncated to 7 diamonds.
				priceUnlock = (int) (priceDiamond[itemOrder] * 1.5f);
			}
			
			IDManager.idManager.checkMoney = "UnlockCustom";
			
			NGUITools.SetActive(Custom.custom.unlockIsland, false);
			NGUITools.SetActive(Custom.custom.unlockLevel, true);
			
			if(Loader.loader.diamonds < priceUnlock) {
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, true);
			}
			else {
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, false);
			}
			
			// Copies the level text Show wrote into levelRequiredLabel, so it is only correct if
			// Show ran for this same item.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
		}
	}

	public void OpenNoCoinsMenu () {
		// The missing coins are charged at one diamond per 50, plus one: 1000 coins with 380 held
		// gives 620 / 50 + 1 = 13.4, truncated to 13.
		priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins)/50.0f + 1);
		
		IDManager.idManager.checkMoney = "CompleteCustom";
		
		if(Loader.loader.diamonds < priceUnlock) {
			NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
		}
		else {
			NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
		}
		
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");
	}

	public void ItemPurchased () {
	    AnimationManager.animationManager.isDecoHome = true;
		//Save
		if(PlayerPrefs.GetInt("Custom_Carpet" + itemOrder) == 0) {
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
			// Level_Boost is written as the current boost plus this item's boost; GetBoostValue is
			// called afterwards, once the saved value is in place.
			PlayerPrefs.SetFloat("Level_Boost",LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if(levelBoost[itemOrder] != 0) {
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward,
				                     AnimationOrTween.EnableCondition.EnableThenPlay,AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt("Custom_Carpet" + itemOrder, 1);
		// Saving the index makes this carpet the one Init and Create load next.
		PlayerPrefs.SetInt("Custom_CarpetInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Carpet" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue();
		Init();
	}

	/// <summary>
	/// Only sets customName; it does not mark the item owned or call ItemPurchased.
	/// </summary>
	private void ItemFree () {
		IDManager.customName = "HomeCarpet";
	}

	public void Destroy () {
		NGUITools.Destroy(Prefab);
		// Freeing unused assets after the prefab is destroyed releases the old carpet's resources
		// before Show loads the next one.
		Resources.UnloadUnusedAssets();
	}

	private void Show () {
		// Loads by index, so each index needs a matching Home/Carpet/Carpet_N resource.
		Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Carpet/Carpet_" + itemOrder) as GameObject);
		if(PlayerPrefs.GetInt("Custom_Carpet" + itemOrder) == 0) {
			//Coins & Diamonds
			if(priceCoin[itemOrder]<0) {
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
			}
			else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			else if(Loader.loader.diamonds < priceDiamond[itemOrder]) {
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, true);
				NGUITools.SetActive(Custom.custom.customGift, false);
				IDManager.idManager.checkMoney = "GemsCustom";
			}
			else {
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			
			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive(Custom.custom.purchaseButton, true);
			
			//Level Boost
			if(levelBoost[itemOrder] != 0) {
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
			} else if (!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			
			if(priceCoin[itemOrder]<0) {
				Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}
			else if(priceCoin[itemOrder] == 0) {
				Custom.custom.priceLabel.text = priceDiamond[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			else {
				Custom.custom.priceLabel.text = priceCoin[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			
			//Lock
			if(islandRequired[itemOrder] != 0) {
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1) {
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else {
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
				}
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Carpet" + itemOrder) == 1) {
					NGUITools.SetActive(Custom.custom.itemNew, true);
				}
				else {
					NGUITools.SetActive(Custom.custom.itemNew, false);
				}
			}
			else {
				// For level-gated items the required level is written to the label only while
				// locked, and the new badge needs the level reached plus the notification flag.
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else {
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Carpet" + itemOrder) == 1) {
					NGUITools.SetActive(Custom.custom.itemNew, true);
				}
				else {
					NGUITools.SetActive(Custom.custom.itemNew, false);
				}
			}
			
			NGUITools.SetActive(Custom.custom.offButton, false);
			NGUITools.SetActive(Custom.custom.onButton, false);
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.subscriptionIcon.enabled = false;
		}
		else {
			Custom.custom.subscriptionIcon.enabled = false;
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.priceLabel.enabled = false;
			NGUITools.SetActive(Custom.custom.purchaseButton, false);
			NGUITools.SetActive(Custom.custom.itemNew, false);
			Custom.custom.diamondIcon.enabled = false;
			Custom.custom.coinIcon.enabled = false;
			Custom.custom.giftIcon.enabled = false;
			NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive(Custom.custom.customNoDiamond, false);
			NGUITools.SetActive(Custom.custom.customNoCoin, false);
			NGUITools.SetActive(Custom.custom.customGift, false);
			
			if(!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			
			// Owned item: the saved, active carpet shows the on button, another owned one the off
			// button, and index 0 shows neither.
			if(itemOrder == itemInit && itemOrder != 0) {
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}
			else {
				if(itemOrder == 0) {
					NGUITools.SetActive(Custom.custom.onButton, false);
					NGUITools.SetActive(Custom.custom.offButton, false);
				}
				else {
					NGUITools.SetActive(Custom.custom.onButton, false);
					NGUITools.SetActive(Custom.custom.offButton, true);
				}
			}
		}
	}

}
