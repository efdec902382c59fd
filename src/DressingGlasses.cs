/*
 * Lets the player browse, preview, buy, equip and remove glasses, built as a prefab instance under
 * `parent` plus a texture set on `CharacterManager.characterManager.glasses`. Index 0 means no
 * glasses: nothing is spawned for it, and `ButtonOff` equips it to take glasses off. The static
 * `prefab` holds the one spawned instance for all components, so `Destroy` must run before `Show`
 * builds another. A saved flag loaded into `isCostumes` stops `Start` from building glasses, and
 * any equip through `ItemPurchased` clears it. Buying follows the same coin, diamond, island and
 * level checks as the other dressing items.
 */
using UnityEngine;

public class DressingGlasses : MonoBehaviour {

	/// <summary>
	/// Static browsed index shared across instances; it indexes every per-item array, so each must
	/// cover index 0 as well.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Static equipped index from "Custom_GlassesInit"; 0, also the default for an absent key,
	/// means none.
	/// </summary>
	public static int itemInit;

	/// <summary>
	/// Loaded from "Custom_IsCostumesGlassesInit", where any nonzero value sets it; while true
	/// `Start` builds no glasses.
	/// </summary>
	public static bool isCostumes;

	/// <summary>
	/// Static, so a spawned instance survives across components and `Start` will not spawn a second
	/// one.
	/// </summary>
	public static GameObject prefab;

	/// <summary>
	/// Scene object under which `NGUITools.AddChild` places the spawned prefab.
	/// </summary>
	public GameObject parent;

	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Set by either menu method and charged by `Unlock`; one menu must open before `Unlock` is
	/// called.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	public int[] surprise;
	public float[] levelBoost;
	public int[] islandRequired;

	void Awake () {
		itemInit = PlayerPrefs.GetInt ("Custom_GlassesInit");
		if (PlayerPrefs.GetInt("Custom_IsCostumesGlassesInit") == 0) {
			isCostumes = false;
		} else {
			isCostumes = true;
		}
	}

	public void Start () {
		// Builds the equipped glasses only when none exist yet, an item other than 0 is equipped
		// and the flag is off.
		if (prefab == null && itemInit != 0 && isCostumes == false) {
			prefab = NGUITools.AddChild (parent, Resources.Load ("Character/Glasses/Glasses_" + itemInit) as GameObject);
			CharacterManager.characterManager.glasses.SetTexture ("_MainTex", Resources.Load ("Character/Glasses/Textures/Glasses_" + itemInit, typeof(Texture2D)) as Texture2D);
		}
	}

	public void Init () {
		// Restores the equipped item as the browsed one; with `itemInit` 0 this shows no glasses.
		itemOrder = itemInit;
		Destroy ();
		Show ();
	}

	public void Preview () {
		Destroy ();
		Show ();
	}

	public void Purchase () {
		// Owned items, including item 0 once `ButtonOff` has run, bypass pricing and only
		// re-equip.
		if (PlayerPrefs.GetInt ("Custom_Glasses" + itemOrder) != 1) {
			if (islandRequired [itemOrder] != 0 && PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 0) {
				OpenUnlockMenu ();
			} else {
				// The level is parsed from the on-screen label, skipped for island-gated items
				// whose island is already open.
				if (islandRequired [itemOrder] != 0 || int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					// A negative price is tested first since it would satisfy the later coin
					// comparisons.
					if (priceCoin [itemOrder] < 0) {

						ItemFree ();

					} else if (Loader.loader.coins < priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {

						Custom.custom.completeCoins = true;
						OpenNoCoinsMenu ();

					} else if (Loader.loader.coins >= priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {

						Loader.loader.coinsSubstract = priceCoin [itemOrder];
						Loader.loader.CoinsImmediate ();
						ItemPurchased ();

					} else if (Loader.loader.diamonds >= priceDiamond [itemOrder]) {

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
		// When the no-coins route set `completeCoins`, the player's remaining coins are also
		// subtracted after the diamond charge.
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
		// Equips index 0; `ItemPurchased` marks "Custom_Glasses0" owned, saves 0 as equipped and
		// `Show` spawns nothing.
		itemOrder = 0;
		ItemPurchased ();
	}

	public void OpenUnlockMenu () {
		if (islandRequired [itemOrder] != 0) {
			IDManager.idManager.IslandCheckLock (Custom.custom.itemIsland);
			Custom.custom.ItemInit ();
		} else {
			if (priceCoin [itemOrder] != 0) {
				// Truncated: coin price 200 costs 200*0.03+1 = 7 diamonds; diamond price 20 costs
				// 30.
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
			// Takes the level text `Show` wrote for a level-gated item, so it depends on `Show`
			// having drawn this item.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString ("#,##0");
		}
	}
	public void OpenNoCoinsMenu () {
		// Coins 50 short gives 50/50+1 = 2 diamonds; 30 short gives 1.6, truncated to 1.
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
		// First acquisition only: analytics event, "fashion" counter, and the item's boost added
		// to the saved total.
		if (PlayerPrefs.GetInt ("Custom_Glasses" + itemOrder) == 0) {
			Controller.Custom_Analytic (Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt ("fashion", PlayerPrefs.GetInt ("fashion") + 1);
			PlayerPrefs.SetFloat ("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if (levelBoost [itemOrder] != 0) {
				ActiveAnimation.Play (Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt ("Custom_Glasses" + itemOrder, 1);
		PlayerPrefs.SetInt ("Custom_GlassesInit", itemOrder);
		// Called after the boost pref is written.
		LevelManager.levelManager.GetBoostValue ();
		// Equipping any glasses, including none, clears the costume flag both in memory and in the
		// saved pref.
		isCostumes = false;
		PlayerPrefs.SetInt ("Custom_IsCostumesGlassesInit", 0);
		// Must precede `Init`, which reads `itemInit` into `itemOrder`.
		itemInit = itemOrder;
		Init ();
		AnimationManager.animationManager.PurchaseDressing ();
	}

	void ItemFree () {
		IDManager.customName = "Glasses";
	}

	public void Destroy () {
		// Does nothing when no instance exists, as after index 0 was shown.
		if (prefab != null) {
			NGUITools.Destroy (prefab);
			// Nulling the static reference lets `Start` and `Show` treat glasses as absent.
			prefab = null;
			CharacterManager.characterManager.glasses.SetTexture ("_MainTex", null);
			Resources.UnloadUnusedAssets ();
		}
	}

	void Show () {
		// Index 0 spawns nothing, but the widget setup below still runs with its array entries.
		if (itemOrder != 0) {
			prefab = NGUITools.AddChild (parent, Resources.Load ("Character/Glasses/Glasses_" + itemOrder) as GameObject);
			CharacterManager.characterManager.glasses.SetTexture ("_MainTex", Resources.Load ("Character/Glasses/Textures/Glasses_" + itemOrder, typeof(Texture2D)) as Texture2D);
		}
		if (PlayerPrefs.GetInt ("Custom_Glasses" + itemOrder) == 0) {
			// One badge at most: gift when free, missing coins, missing diamonds, or none.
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

			// The final branch covers only positive prices since negative and zero are taken
			// above.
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

				// The new badge requires the island open, "Notifs_Glasses" set to 1, and no
				// pending sticker.
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1 && PlayerPrefs.GetInt ("Notifs_Glasses" + itemOrder) == 1) {
					if (PlayerPrefs.GetInt ("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0) {
						NGUITools.SetActive (Custom.custom.itemNew, true);
					} else {
						NGUITools.SetActive (Custom.custom.itemNew, false);
					}
				} else {
					NGUITools.SetActive (Custom.custom.itemNew, false);
				}
			} else {
				// The level gate also fills the label that `OpenUnlockMenu` reuses.
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				} else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired [itemOrder].ToString ();
				}

				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder] && PlayerPrefs.GetInt ("Notifs_Glasses" + itemOrder) == 1) {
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

			if (surprise [itemOrder] == 0) {
				NGUITools.SetActive (Custom.custom.surprise, false);
			} else {
				// A collected sticker shows the item as free; an uncollected one shows the lock
				// and its mission number.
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
			// Keeps the boost panel while its purchase animation is playing.
			if (!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}

			// The on button marks equipped glasses other than 0; index 0 and any unequipped owned
			// item show the off button.
			if (itemOrder == itemInit && itemOrder != 0) {
				NGUITools.SetActive (Custom.custom.onButton, true);
				NGUITools.SetActive (Custom.custom.offButton, false);
			} else if (itemOrder == 0) {
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, true);
			} else {
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, true);
			}
		}
	}
}
