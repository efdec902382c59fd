/*
 * Shows and sells chair variants for the home, selected by the shared static itemOrder. Create
 * spawns the saved chair once, and Preview rebuilds the display for the current index. Purchase
 * applies the ownership, island or level and price checks, then either pays and calls
 * ItemPurchased or opens a menu that prices an unlock in diamonds for Unlock. ItemPurchased saves
 * the ownership flags, the boost and the active index to PlayerPrefs and then calls Init. Init
 * reloads the saved chair and redraws the shop widgets through Destroy and Show.
 */
using UnityEngine;

public class HomeChair : MonoBehaviour {

	/// <summary>
	/// Static and shared by all HomeChair instances; each method acts on its current value, which
	/// callers set before calling Preview or Purchase.
	/// </summary>
	public static int itemOrder ;
	/// <summary>
	/// Holds the saved Custom_ChairInit index from the last Init, so Show can tell the active chair
	/// apart from other owned ones.
	/// </summary>
	private int itemInit;
	public GameObject Parent;
	private GameObject Prefab;
	/// <summary>
	/// A negative coin price marks a free gift, zero a diamond-only price and a positive value a
	/// coin price; the arrays are indexed directly by itemOrder.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	private int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	/// <summary>
	/// A value of 0 means the item uses the level gate; otherwise the Island flag for that number
	/// must be 1.
	/// </summary>
	public int[] islandRequired;

	/// <summary>
	/// Only runs when no prefab is held, so calling it again does not add a second chair under
	/// Parent.
	/// </summary>
	public void Create () {
		if(Prefab == null) {
			Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Chair/Chair_" + PlayerPrefs.GetInt("Custom_ChairInit")) as GameObject);
		}
	}

	/// <summary>
	/// Drops any preview and returns itemOrder to the saved chair before redrawing.
	/// </summary>
	public void Init () {
		itemInit = PlayerPrefs.GetInt("Custom_ChairInit");
		itemOrder = itemInit;
		Destroy();
		Show();
	}

	/// <summary>
	/// Leaves itemOrder unchanged and just redraws for it, so the caller picks the index
	/// beforehand.
	/// </summary>
	public void Preview () {
		Destroy();
		Show();
	}

	public void Purchase () {
		// An owned chair bypasses the gates and payment and is simply made active through
		// ItemPurchased.
		if(PlayerPrefs.GetInt("Custom_Chair" + itemOrder) != 1) {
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
	/// Charges the priceUnlock left by the last menu opened on this instance, which is zero if no
	/// menu has run.
	/// </summary>
	public void Unlock () {
		if(Loader.loader.diamonds >= priceUnlock) {
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();
			if(Custom.custom.completeCoins) {
				Custom.custom.completeCoins = false;
				// Completes the coin shortfall purchase by putting the full coin balance in
				// coinsSubstract before CoinsImmediate.
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}

	/// <summary>
	/// Index 0 stands for no chair, and it goes through the same save path as a purchase.
	/// </summary>
	public void ButtonOff () {
		itemOrder = 0;
		ItemPurchased();
	}

	public void OpenUnlockMenu () {
		if(islandRequired[itemOrder] != 0) {
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
		}
		else {
			if(priceCoin[itemOrder] != 0) {
				// 250 coins gives 250 * 0.03 + 1 = 8.5, cast down to 8 diamonds.
				priceUnlock = (int) (priceCoin[itemOrder] * 0.03f + 1);
			}
			else {
				// 5 diamonds gives 5 * 1.5 = 7.5, cast down to 7.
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
			
			// Reuses the level text that Show last put in levelRequiredLabel.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
		}
	}

	public void OpenNoCoinsMenu () {
		// 1000 coins needed with 380 held: 620 / 50 + 1 = 13.4, cast down to 13 diamonds.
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
		if(PlayerPrefs.GetInt("Custom_Chair" + itemOrder) == 0) {
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
			// The new total is saved before GetBoostValue is called further down.
			PlayerPrefs.SetFloat("Level_Boost",LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if(levelBoost[itemOrder] != 0) {
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward,
				                     AnimationOrTween.EnableCondition.EnableThenPlay,AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt("Custom_Chair" + itemOrder, 1);
		PlayerPrefs.SetInt("Custom_ChairInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Chair" + itemOrder, 1);
		// Called after Level_Boost was written, so it runs once the new boost is saved.
		LevelManager.levelManager.GetBoostValue();
		Init();
	}

	/// <summary>
	/// Records the class name in customName only; ownership is not set here.
	/// </summary>
	private void ItemFree () {
		IDManager.customName = "HomeChair";
	}

	public void Destroy () {
		NGUITools.Destroy(Prefab);
		// Unloading after the destroy lets the previous chair's assets be released.
		Resources.UnloadUnusedAssets();
	}

	private void Show () {
		// Each index needs a Home/Chair/Chair_N resource.
		Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Chair/Chair_" + itemOrder) as GameObject);
		if(PlayerPrefs.GetInt("Custom_Chair" + itemOrder) == 0) {
			//Price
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
			}
			else if(!Custom.custom.levelBoostAnimation.isPlaying) {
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
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Chair" + itemOrder) == 1) {
					NGUITools.SetActive(Custom.custom.itemNew, true);
				}
				else {
					NGUITools.SetActive(Custom.custom.itemNew, false);
				}
			}
			else {
				// While the level is too low, the lock button shows and the label gets the
				// required level.
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else {
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Chair" + itemOrder) == 1) {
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
			
			// Among owned chairs the active one shows on and others show off, while index 0 shows
			// neither.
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
