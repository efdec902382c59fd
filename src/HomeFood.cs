/*
 * Handles the shop entry for home food items. It follows the same pattern as the decoration
 * handler but uses the "Custom_Food"/"Notifs_Food" keys and the "Home/Food/Food_" resource path.
 * The static itemOrder selects a slot in the parallel price, level, boost and island arrays. Show
 * spawns the prefab and refreshes the shared Custom widgets. Purchase routes to a free, coin,
 * diamond, no-coins or unlock path. Any completed acquisition goes through ItemPurchased, which
 * saves the item as owned and equipped and then rebuilds the display through Init's
 * Destroy-then-Show sequence.
 */
using UnityEngine;

public class HomeFood : MonoBehaviour {

	/// <summary>
	/// Static, so every HomeFood instance sees the same shown item. It can be changed from outside
	/// before Preview.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped slot read from "Custom_FoodInit". It stays unchanged during preview so that Show
	/// can mark the equipped item.
	/// </summary>
	int itemInit;
	public GameObject Parent;
	GameObject Prefab;
	/// <summary>
	/// Parallel arrays sharing the itemOrder index. A negative coin price means free, 0 means the
	/// item is priced in diamonds, and a positive value is a coin cost.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Filled by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock, so Unlock relies on one
	/// of them running first.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	/// <summary>
	/// When nonzero, the "Island"+n pref decides access instead of levelRequired.
	/// </summary>
	public int[] islandRequired;

	/// <summary>
	/// Guarded by the null check so that calling it again keeps a single spawned food prefab.
	/// </summary>
	public void Create () {
		if (Prefab == null) {
			Prefab = NGUITools.AddChild (Parent, Resources.Load ("Home/Food/Food_" + PlayerPrefs.GetInt ("Custom_FoodInit")) as GameObject);
		}
	}

	/// <summary>
	/// Reloads the saved equipped slot into both fields, then destroys and respawns.
	/// </summary>
	public void Init () {
		itemInit = PlayerPrefs.GetInt ("Custom_FoodInit");
		itemOrder = itemInit;
		Destroy ();
		Show ();
	}

	/// <summary>
	/// Shows whatever itemOrder holds now without changing itemInit.
	/// </summary>
	public void Preview () {
		Destroy ();
		Show ();
	}

	/// <summary>
	/// An owned item just gets equipped again through ItemPurchased.
	/// </summary>
	public void Purchase () {
		if (PlayerPrefs.GetInt ("Custom_Food" + itemOrder) != 1) {
			if (islandRequired [itemOrder] != 0 && PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 0) {
				OpenUnlockMenu ();
			}
			else {
				// A satisfied island gate skips the level test. The level is parsed from label
				// text, so non-numeric text throws.
				if (islandRequired [itemOrder] != 0 || int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					// Free comes first, then coin shortage, then coin payment. Diamond payment
					// happens only for priceCoin 0, and if diamonds are short there, nothing
					// happens.
					if (priceCoin [itemOrder] < 0) {
						ItemFree ();
					}
					else if (Loader.loader.coins < priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {
						// Tells Unlock to also pass the full coin balance as the subtraction after
						// charging diamonds for the shortfall.
						Custom.custom.completeCoins = true;
						OpenNoCoinsMenu ();
					}
					else if (Loader.loader.coins >= priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {
						Loader.loader.coinsSubstract = priceCoin [itemOrder];
						Loader.loader.CoinsImmediate ();
						ItemPurchased ();
					}
					else if (Loader.loader.diamonds >= priceDiamond [itemOrder]) {
						Loader.loader.diamondsSubstract = priceDiamond [itemOrder];
						Loader.loader.DiamondsImmediate ();
						ItemPurchased ();
					}
				}
				else {
					OpenUnlockMenu ();
				}
			}
		}
		else {
			ItemPurchased ();
		}
	}

	/// <summary>
	/// Nothing happens unless diamonds cover priceUnlock.
	/// </summary>
	public void Unlock () {
		if (Loader.loader.diamonds >= priceUnlock) {
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate ();
			ItemPurchased ();
			if (Custom.custom.completeCoins == true) {
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate ();
			}
		}

	}

	/// <summary>
	/// Slot 0 stands for "no food" and is equipped like any other item.
	/// </summary>
	public void ButtonOff () {
		itemOrder = 0;
		ItemPurchased ();
	}

	public void OpenUnlockMenu () {
		// An island-gated item opens the island lock flow and gets no diamond price here.
		if (islandRequired [itemOrder] != 0) {
			IDManager.idManager.IslandCheckLock (Custom.custom.itemIsland);
			Custom.custom.ItemInit ();
		}
		else {
			if (priceCoin [itemOrder] != 0) {
				// For example, 500 coins gives (int)(15 + 1) = 16 diamonds, and a diamond-only
				// price of 10 gives 15.
				priceUnlock = (int)(priceCoin [itemOrder] * 0.03f + 1);
			}
			else {
				priceUnlock = (int)(priceDiamond [itemOrder] * 1.5f);
			}
			IDManager.idManager.checkMoney = "UnlockCustom";
			NGUITools.SetActive (Custom.custom.unlockIsland, false);
			NGUITools.SetActive (Custom.custom.unlockLevel, true);
			if (Loader.loader.diamonds < priceUnlock) {
				NGUITools.SetActive (Custom.custom.unlockNoDiamond, true);
			}
			else {
				NGUITools.SetActive (Custom.custom.unlockNoDiamond, false);
			}
			// Reuses the level text that Show wrote for a level-locked item.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString ("#,##0");
		}
	}

	public void OpenNoCoinsMenu () {
		// For example, a price of 2000 with 1000 coins gives (int)(20 + 1) = 21 diamonds.
		priceUnlock = (int)((priceCoin [itemOrder] - Loader.loader.coins) / 50f + 1);
		IDManager.idManager.checkMoney = "CompleteCustom";
		if (Loader.loader.diamonds < priceUnlock) {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, true);
		}
		else {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, false);
		}
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString ("#,##0");
	}

	/// <summary>
	/// Marks the item as owned and equipped in prefs, then Init rebuilds everything from that
	/// state.
	/// </summary>
	public void ItemPurchased () {
		AnimationManager.animationManager.isDecoHome = true;
		// Analytics, the "homeDesigner" count and the boost run only on first acquisition, since
		// the key is then set to 1.
		if (PlayerPrefs.GetInt ("Custom_Food" + itemOrder) == 0) {
			Controller.Custom_Analytic (Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt ("homeDesigner", PlayerPrefs.GetInt ("homeDesigner") + 1);
			// Adds this item's boost to the current total before GetBoostValue reads it.
			PlayerPrefs.SetFloat ("Level_Boost", LevelManager.levelManager.boost + levelBoost [itemOrder]);
			if (levelBoost [itemOrder] != 0) {
				ActiveAnimation.Play  (Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt ("Custom_Food" + itemOrder, 1);
		PlayerPrefs.SetInt ("Custom_FoodInit", itemOrder);
		PlayerPrefs.SetInt ("Custom_Food" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue ();
		Init ();
	}

	/// <summary>
	/// Only stores this class name in IDManager.customName and doesn't grant the item here.
	/// </summary>
	void ItemFree () {
		IDManager.customName = "HomeFood";
	}

	/// <summary>
	/// Frees the old food prefab and its now-unreferenced assets before Show loads the next one.
	/// </summary>
	public void Destroy () {
		NGUITools.Destroy (Prefab);
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Resets every shared widget in each branch, because HomeDeco uses the same Custom widgets.
	/// </summary>
	void Show () {
		Prefab = NGUITools.AddChild (Parent, Resources.Load ("Home/Food/Food_" + itemOrder) as GameObject);
		if (PlayerPrefs.GetInt ("Custom_Food" + itemOrder) == 0) {
			if (priceCoin [itemOrder] < 0) {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, true);
			}
			else if (Loader.loader.coins < priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {
				NGUITools.SetActive (Custom.custom.customNoCoin, true);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			}
			else if (Loader.loader.diamonds < priceDiamond [itemOrder]) {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, true);
				NGUITools.SetActive (Custom.custom.customGift, false);
				IDManager.idManager.checkMoney = "GemsCustom";
			}
			else {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			}
			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive (Custom.custom.purchaseButton, true);
			if (levelBoost [itemOrder] != 0) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost [itemOrder].ToString ();
			} else if (!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}
			if (priceCoin [itemOrder] < 0) {
				Custom.custom.priceLabel.text = Localization.Get ("Gratuit");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}
			else if (priceCoin [itemOrder] == 0) {
				Custom.custom.priceLabel.text = priceDiamond [itemOrder].ToString ("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			else {
				Custom.custom.priceLabel.text = priceCoin [itemOrder].ToString ("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}			
			// The island pref, or the level check when no island is set, drives the lock button.
			// The "new" badge also needs "Notifs_Food"+index to equal 1.
			if (islandRequired [itemOrder] != 0) {
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				}
				else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
				}
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1 && PlayerPrefs.GetInt ("Notifs_Food" + itemOrder) == 1) {
					NGUITools.SetActive (Custom.custom.itemNew, true);
				}
				else {
					NGUITools.SetActive (Custom.custom.itemNew, false);
				}
			}
			else {				
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				}
				else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired [itemOrder].ToString ();
				}
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder] && PlayerPrefs.GetInt ("Notifs_Food" + itemOrder) == 1) {
					NGUITools.SetActive (Custom.custom.itemNew, true);				
				}
				else {
					NGUITools.SetActive (Custom.custom.itemNew, false);
				}
			}
			NGUITools.SetActive (Custom.custom.offButton, false);
			NGUITools.SetActive (Custom.custom.onButton, false);
			NGUITools.SetActive (Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.subscriptionIcon.enabled = false;
		}
		else {			
			Custom.custom.subscriptionIcon.enabled = false;
			NGUITools.SetActive (Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.priceLabel.enabled = false;
			NGUITools.SetActive (Custom.custom.purchaseButton, false);
			NGUITools.SetActive (Custom.custom.itemNew, false);
			Custom.custom.diamondIcon.enabled = false;
			Custom.custom.coinIcon.enabled = false;
			Custom.custom.giftIcon.enabled = false;
			NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive (Custom.custom.customNoDiamond, false);
			NGUITools.SetActive (Custom.custom.customNoCoin, false);
			NGUITools.SetActive (Custom.custom.customGift, false);
			if (!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}
			// Only a nonzero equipped slot shows onButton, slot 0 shows neither button, and other
			// owned slots show offButton.
			if (itemOrder == itemInit && itemOrder != 0) {
				NGUITools.SetActive (Custom.custom.onButton, true);
				NGUITools.SetActive (Custom.custom.offButton, false);
			}
			else if (itemOrder == 0) {
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, false);
			}
			else {
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, true);
			}
		}
	}
}
