/*
 * Lets the player browse, preview, buy and equip eye textures for the character, driving a set of
 * shared widgets on `Custom.custom`. The static `itemOrder` is the browsed index and `itemInit`
 * the equipped one, read from PlayerPrefs in `Awake`. `Init` and `Preview` clear the texture, then
 * `Show` loads the texture for `itemOrder` and sets the widgets from ownership, price, gates and
 * sticker state. `Purchase` either charges coins or diamonds or opens an unlock or shortfall menu
 * whose diamond price `Unlock` later charges. `ItemPurchased` records ownership, equips the item
 * and redraws through `Init`.
 */
using UnityEngine;

public class DressingEyes : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares the browsed index, and it indexes every per-item array
	/// below, which must all be long enough for it.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped index, read from "Custom_EyesInit"; `GetInt` yields 0 when the key is absent, so
	/// item 0 is the default.
	/// </summary>
	int itemInit;

	/// <summary>
	/// A negative coin price marks a free item and a zero coin price means the item is sold for
	/// `priceDiamond` instead.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Written by `OpenUnlockMenu` or `OpenNoCoinsMenu` and charged by `Unlock`, so one of those
	/// must run first for the current item.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	/// <summary>
	/// Zero means no sticker gate; otherwise the value names the "Sticker"+value pref that must
	/// equal 1 before the item is offered normally.
	/// </summary>
	public int[] surprise;
	public float[] levelBoost;
	/// <summary>
	/// Zero selects the level gate in `levelRequired`; any other value gates on the "Island"+value
	/// pref and ignores the level.
	/// </summary>
	public int[] islandRequired;

	void Awake () {
		itemInit = PlayerPrefs.GetInt ("Custom_EyesInit");
	}

	public void Start () {
		// Applies the equipped texture at startup without touching any widget.
		CharacterManager.characterManager.eyes.SetTexture ("_MainTex", Resources.Load ("Character/Eyes/Eyes_" + itemInit, typeof(Texture2D)) as Texture2D);
	}

	public void Init () {
		// Resets browsing to the equipped item, so `Show` takes its owned branch and turns on the
		// equipped button.
		itemOrder = itemInit;
		Destroy ();
		Show ();
	}

	public void Preview () {
		Destroy ();
		Show ();
	}

	public void Purchase () {
		// Owned items skip every check and go straight to `ItemPurchased`, which only re-equips.
		if (PlayerPrefs.GetInt ("Custom_Eyes" + itemOrder) != 1) {
			if (islandRequired [itemOrder] != 0 && PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 0) {
				OpenUnlockMenu ();
			} else {
				// An island-gated item reaching this point has its island unlocked, so the level
				// check is skipped; the level comes from parsing a UI label and `int.Parse` throws
				// on non-numeric text.
				if (islandRequired [itemOrder] != 0 || int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					// Order matters: the free case must come first because a negative price would
					// otherwise pass the coin comparisons below.
					if (priceCoin [itemOrder] < 0) {

						ItemFree ();

					} else if (Loader.loader.coins < priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {

						// Flag read by `Unlock`, which then also takes the coins the player holds.
						Custom.custom.completeCoins = true;
						OpenNoCoinsMenu ();

					} else if (Loader.loader.coins >= priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {

						Loader.loader.coinsSubstract = priceCoin [itemOrder];
						Loader.loader.CoinsImmediate ();
						ItemPurchased ();

					} else if (Loader.loader.diamonds >= priceDiamond [itemOrder]) {

						// Reached only when the coin price is 0; if diamonds are short nothing
						// happens here.
						Loader.loader.diamondsSubstract = priceDiamond [itemOrder];
						Loader.loader.DiamondsImmediate ();
						ItemPurchased ();

					}
				} else {
					OpenUnlockMenu ();
				}
			}
		} else {
			ItemPurchased ();
		}
	}

	public void Unlock () {
		// Example of the shortfall route: price 500, coins 300 gives `priceUnlock` 5, so 5
		// diamonds are taken, the item is granted and the 300 coins are then subtracted.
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

	public void ButtonOff () {
	}
	public void OpenUnlockMenu () {
		// Island-gated items hand the lock off to `IDManager` instead of offering a diamond
		// unlock.
		if (islandRequired [itemOrder] != 0) {
			IDManager.idManager.IslandCheckLock (Custom.custom.itemIsland);
			Custom.custom.ItemInit ();
		} else {
			if (priceCoin [itemOrder] != 0) {
				// The cast truncates: coin price 1000 gives 1000*0.03+1 = 31 diamonds, and diamond
				// price 10 gives 15 below.
				priceUnlock = (int)(priceCoin [itemOrder] * 0.03f + 1);
			} else {
				priceUnlock = (int)(priceDiamond [itemOrder] * 1.5f);
			}
			IDManager.idManager.checkMoney = "UnlockCustom";
			NGUITools.SetActive (Custom.custom.unlockIsland, false);
			NGUITools.SetActive (Custom.custom.unlockLevel, true);
			if (Loader.loader.diamonds < priceUnlock) {
				NGUITools.SetActive (Custom.custom.unlockNoDiamond, true);
			} else {
				NGUITools.SetActive (Custom.custom.unlockNoDiamond, false);
			}
			// Copies the label that `Show` fills only for level-gated items, so `Show` must have
			// run for this item first.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString ("#,##0");
		}
	}
	public void OpenNoCoinsMenu () {
		// Shortfall divided by 50 plus 1, truncated: coins short by 120 gives 2.4+1 = 3.4, so 3
		// diamonds.
		priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins) / 50f + 1);

		IDManager.idManager.checkMoney = "CompleteCustom";

		if (Loader.loader.diamonds < priceUnlock) {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, true);
		} else {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, false);
		}
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString ("#,##0");
	}

	public void ItemPurchased () {
		NGUITools.SetActive (Custom.custom.surprise, false);
		// Only the first acquisition sends analytics, bumps "fashion" and adds the boost, so
		// re-equipping an owned item adds nothing.
		if (PlayerPrefs.GetInt ("Custom_Eyes" + itemOrder) == 0) {
			Controller.Custom_Analytic (Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt ("fashion", PlayerPrefs.GetInt ("fashion") + 1);
			PlayerPrefs.SetFloat ("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if (levelBoost [itemOrder] != 0) {
				ActiveAnimation.Play (Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt ("Custom_Eyes" + itemOrder, 1);
		PlayerPrefs.SetInt ("Custom_EyesInit", itemOrder);
		// Runs after "Level_Boost" is written so `LevelManager` sees the new total.
		LevelManager.levelManager.GetBoostValue ();
		// Updated before `Init`, which copies `itemInit` back into `itemOrder` and redraws.
		itemInit = itemOrder;
		Init ();
		AnimationManager.animationManager.PurchaseDressing ();
	}

	void ItemFree () {
		// Only records the category name; ownership is not written here.
		IDManager.customName = "Eyes";
	}

	void Destroy () {
		CharacterManager.characterManager.eyes.SetTexture ("_MainTex", null);
		// Clearing the material reference first lets the previous texture count as unused and be
		// unloaded.
		Resources.UnloadUnusedAssets ();
	}

	void Show () {
		CharacterManager.characterManager.eyes.SetTexture ("_MainTex", Resources.Load ("Character/Eyes/Eyes_" + itemOrder, typeof(Texture2D)) as Texture2D);
		if (PlayerPrefs.GetInt ("Custom_Eyes" + itemOrder) == 0) {
			// Status badge, first match wins: gift if free, missing coins, missing diamonds, else
			// none.
			if (priceCoin[itemOrder] < 0) {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, true);
			} else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
				NGUITools.SetActive (Custom.custom.customNoCoin, true);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			} else if (Loader.loader.diamonds < priceDiamond[itemOrder]) {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, true);
				NGUITools.SetActive (Custom.custom.customGift, false);
				IDManager.idManager.checkMoney = "GemsCustom";
			} else {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			}

			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive (Custom.custom.purchaseButton, true);

			if (levelBoost [itemOrder] != 0) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost [itemOrder].ToString ();
			} else {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}

			// The last branch only sees prices above 0 because the two earlier cases take
			// negatives and zero.
			if (priceCoin [itemOrder] < 0) {
				Custom.custom.priceLabel.text = Localization.Get ("Gratuit", true);
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			} else if (priceCoin [itemOrder] == 0) {
				Custom.custom.priceLabel.text = priceDiamond [itemOrder].ToString ("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			} else if (priceCoin [itemOrder] >= 0) {
				Custom.custom.priceLabel.text = priceCoin [itemOrder].ToString ("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}

			if (islandRequired [itemOrder] != 0) {
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				} else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
				}

				// The new badge needs the gate passed, the "Notifs_Eyes" flag set, and either no
				// sticker or its sticker collected.
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1 && PlayerPrefs.GetInt ("Notifs_Eyes" + itemOrder) == 1) {
					if (PlayerPrefs.GetInt ("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0) {
						NGUITools.SetActive (Custom.custom.itemNew, true);
					} else {
						NGUITools.SetActive (Custom.custom.itemNew, false);
					}
				} else {
					NGUITools.SetActive (Custom.custom.itemNew, false);
				}
			} else {
				// Also writes the required level into the label that `OpenUnlockMenu` copies.
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				} else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired [itemOrder].ToString ();
				}

				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder] && PlayerPrefs.GetInt ("Notifs_Eyes" + itemOrder) == 1) {
					if (PlayerPrefs.GetInt ("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0) {
						NGUITools.SetActive (Custom.custom.itemNew, true);
					} else {
						NGUITools.SetActive (Custom.custom.itemNew, false);
					}
				} else {
					NGUITools.SetActive (Custom.custom.itemNew, false);
				}
			}

			NGUITools.SetActive (Custom.custom.offButton, false);
			NGUITools.SetActive (Custom.custom.onButton, false);
			NGUITools.SetActive (Custom.custom.subscriptionRequiredButton, false);

			Custom.custom.subscriptionIcon.enabled = false;

			// An uncollected sticker overrides the price display with a lock icon and the mission
			// number.
			if (surprise [itemOrder] == 0) {
				NGUITools.SetActive (Custom.custom.surprise, false);
			} else {
				if (PlayerPrefs.GetInt ("Sticker" + surprise[itemOrder]) == 1) {
					NGUITools.SetActive (Custom.custom.surprise, false);
					Custom.custom.priceLabel.text = Localization.Get ("Gratuit", true);
				} else {
					Custom.custom.diamondIcon.enabled = false;
					Custom.custom.coinIcon.enabled = false;
					Custom.custom.giftIcon.enabled = false;

					Custom.custom.lockIcon.enabled = true;
					NGUITools.SetActive (Custom.custom.surprise, true);
					Custom.custom.missionNumberLabel.text = surprise [itemOrder].ToString ();
					Custom.custom.priceLabel.text = Localization.Get ("Gratuit", true);
				}
			}
		} else {
			Custom.custom.subscriptionIcon.enabled = false;
			NGUITools.SetActive (Custom.custom.subscriptionRequiredButton, false);
			NGUITools.SetActive (Custom.custom.surprise, false);
			Custom.custom.lockIcon.enabled = false;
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
			// Leaves the boost panel up while the purchase animation started in `ItemPurchased` is
			// still playing.
			if (!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}

			// Owned items show on when equipped and off otherwise.
			if (itemOrder == itemInit) {
				NGUITools.SetActive (Custom.custom.onButton, true);
				NGUITools.SetActive (Custom.custom.offButton, false);
			} else {
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, true);
			}
		}
	}
}
