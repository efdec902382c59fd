/*
 * Runs the shop entry for home decorations. It spawns the chosen decoration prefab under Parent
 * and sets the shared Custom widgets to show its price, lock state and ownership. Each item is a
 * slot index held in the static itemOrder. That index picks an entry in every parallel array,
 * builds the PlayerPrefs keys "Custom_Deco"+index and builds the resource path. Purchase picks a
 * free, coin, diamond, no-coins or unlock path. The paying paths and Unlock all end in
 * ItemPurchased, which saves ownership and the equipped index and then calls Init, so the prefab
 * is destroyed and spawned again.
 */
using UnityEngine;

public class HomeDeco : MonoBehaviour {

	/// <summary>
	/// Shared by every HomeDeco instance. Because it is public, it can be set from outside before
	/// Preview or Purchase runs.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped index loaded from "Custom_DecoInit". Show compares itemOrder with it to tell the
	/// equipped item from one that is only owned.
	/// </summary>
	int itemInit;
	public GameObject Parent;
	GameObject Prefab;
	/// <summary>
	/// Indexed by itemOrder like the arrays below. A negative coin price marks a free item, 0 means
	/// the item sells for priceDiamond, and a positive value is a coin price.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Diamond cost set by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock, so one of them
	/// must run first.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	/// <summary>
	/// A nonzero entry names the "Island"+n pref that gates the item, and levelRequired is then
	/// ignored.
	/// </summary>
	public int[] islandRequired;
		
	/// <summary>
	/// Spawns the saved decoration only when none is held, so repeated calls don't stack copies.
	/// </summary>
	public void Create () {
		if (Prefab == null)
		{
			Prefab = NGUITools.AddChild (Parent,Resources.Load ("Home/Deco/Deco_" + PlayerPrefs.GetInt ("Custom_DecoInit")) as GameObject);
		}
	}
	
	/// <summary>
	/// Returns the view to the equipped item by loading the saved index into both itemInit and
	/// itemOrder before rebuilding.
	/// </summary>
	public void Init () {
		itemInit = PlayerPrefs.GetInt ("Custom_DecoInit");
		itemOrder = itemInit;
		Destroy ();
		Show ();
	}
		
	/// <summary>
	/// Rebuilds for the current itemOrder but leaves itemInit alone, so browsing never changes the
	/// equipped item.
	/// </summary>
	public void Preview () {
		Destroy ();
		Show ();
	}
		
	/// <summary>
	/// Owned items skip every check, and ItemPurchased just equips them again.
	/// </summary>
	public void Purchase () {
		if (PlayerPrefs.GetInt ("Custom_Deco" + itemOrder) != 1) {
			if (islandRequired [itemOrder] != 0 && PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 0) {
				OpenUnlockMenu ();
			}
			else {
				// An unlocked island bypasses the level check. int.Parse throws a FormatException
				// if the level label isn't a plain integer.
				if (islandRequired [itemOrder] != 0 || int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					// Order matters. The diamond branch is reached only when priceCoin is 0, and
					// if diamonds are short then, no branch runs.
					if (priceCoin [itemOrder] < 0) {
						ItemFree ();
					}
					else if (Loader.loader.coins < priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {
						// Read by Unlock: after the diamond top-up is paid, the whole coin balance
						// is also passed as the amount to subtract.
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
	/// Charges priceUnlock diamonds and equips the item. It does nothing when diamonds are short.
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
	/// Index 0 is the "none" choice and is equipped through the normal ItemPurchased path.
	/// </summary>
	public void ButtonOff () {
		itemOrder = 0;
		ItemPurchased ();
	}
		
	public void OpenUnlockMenu () {
		if (islandRequired [itemOrder] != 0) {
			IDManager.idManager.IslandCheckLock (Custom.custom.itemIsland);
			Custom.custom.ItemInit ();
		}
		else {
			if (priceCoin [itemOrder] != 0) {
				// About 3% of the coin price plus one, truncated: 1000 coins gives (int)31.0 = 31
				// diamonds. Diamond-only items cost 1.5 times their price, so 25 gives 37.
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
			// Copies the text Show last wrote to levelRequiredLabel, so Show must have run for
			// this item first.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString ("#,##0");
		}
	}
	
	public void OpenNoCoinsMenu () {
		// Covers the missing coins at 50 per diamond, plus one, truncated: a price of 1000 with
		// 300 coins gives (int)(14 + 1) = 15.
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
	
	public void ItemPurchased () {
		AnimationManager.animationManager.isDecoHome = true;
		// First-time effects (analytics, the "homeDesigner" counter and the boost) apply once,
		// because the key is set to 1 below.
		if (PlayerPrefs.GetInt ("Custom_Deco" + itemOrder) == 0) {
			Controller.Custom_Analytic (Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt ("homeDesigner", PlayerPrefs.GetInt ("homeDesigner") + 1);
			// The new total boost is written before GetBoostValue runs, so that call sees it.
			PlayerPrefs.SetFloat ("Level_Boost", LevelManager.levelManager.boost + levelBoost [itemOrder]);
			if (levelBoost [itemOrder] != 0) {
				ActiveAnimation.Play  (Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt ("Custom_Deco" + itemOrder, 1);
		PlayerPrefs.SetInt ("Custom_DecoInit", itemOrder);
		PlayerPrefs.SetInt ("Custom_Deco" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue ();
		Init ();
	}
	
	/// <summary>
	/// Only records this class name in IDManager.customName. The item is not marked as owned here.
	/// </summary>
	void ItemFree () {
		IDManager.customName = "HomeDeco";
	}
	
	/// <summary>
	/// Unloading after the destroy lets Unity release the assets of the removed decoration.
	/// </summary>
	public void Destroy () {
		NGUITools.Destroy (Prefab);
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Both branches set every shared widget explicitly, because HomeFood drives the same Custom
	/// widgets and may leave them in another state.
	/// </summary>
	void Show () {
		Prefab = NGUITools.AddChild (Parent, Resources.Load ("Home/Deco/Deco_" + itemOrder) as GameObject);
		if (PlayerPrefs.GetInt ("Custom_Deco" + itemOrder) == 0) {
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
			// With an island gate the lock and the "new" badge follow the island pref. Otherwise
			// they follow the level label. The badge also needs "Notifs_Deco"+index to be 1.
			if (islandRequired [itemOrder] != 0) {
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				}
				else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
				}
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1 && PlayerPrefs.GetInt ("Notifs_Deco" + itemOrder) == 1) {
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
					// Written only when the item is level-locked, and OpenUnlockMenu reuses this
					// text.
					Custom.custom.levelRequiredLabel.text = levelRequired [itemOrder].ToString ();
				}
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder] && PlayerPrefs.GetInt ("Notifs_Deco" + itemOrder) == 1) {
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
			// The equipped nonzero item shows onButton, index 0 shows neither button, and any
			// other owned item shows offButton.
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
