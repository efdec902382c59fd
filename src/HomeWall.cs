/*
 * Handles the wall slot of the home. Variants indexed by the static itemOrder are loaded from
 * "Home/Wall/Wall_" plus the index under Parent. Ownership is stored in PlayerPrefs under
 * "Custom_Wall" plus the index, and the choice under "Custom_WallInit". Purchase, Unlock and
 * ButtonOff all end in ItemPurchased, which saves the result and calls Init. Init and Preview
 * rebuild through Destroy then Show, and Show drives the shared Custom UI from the per-index
 * arrays.
 */
using UnityEngine;

public class HomeWall : MonoBehaviour
{
	/// <summary>
	/// Shared by every HomeWall instance and used as the index into all the arrays; callers set it
	/// before Preview or Purchase.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Saved choice loaded by Init; Show displays the on button only when itemOrder matches it and
	/// is not 0.
	/// </summary>
	int itemInit;
	int priceUnlock;
	
	public GameObject Parent;
	/// <summary>
	/// Internal, so other code in the assembly can reach the live wall instance; Create leaves it
	/// alone while it is set.
	/// </summary>
	internal GameObject Prefab;
	
	/// <summary>
	/// One entry per wall variant. A priceCoin below 0 means free, 0 means pay priceDiamond, and
	/// above 0 means pay coins. levelBoost is added once to the saved boost on the first purchase,
	/// and an islandRequired of 0 switches the gate to levelRequired.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	public int[] levelRequired;
	public float[] levelBoost;
	public int[] islandRequired;
	
	public void Create ()
	{
		if (Prefab == null) {
			Prefab = NGUITools.AddChild (Parent, Resources.Load ("Home/Wall/Wall_" + PlayerPrefs.GetInt ("Custom_WallInit")) as GameObject);
		}
	}
	
	public void Init ()
	{
		itemInit = PlayerPrefs.GetInt ("Custom_WallInit");
		itemOrder = itemInit;
		// Clearing the old instance first keeps a single wall child under Parent.
		Destroy ();
		Show ();
	}
	
	public void Preview ()
	{
		// Leaves itemInit untouched, so a previewed owned wall that is not the saved choice gets
		// the off button.
		Destroy ();
		Show ();
	}
    
	public void Purchase ()
	{
		// Owned walls (flag 1) cost nothing again and go straight to ItemPurchased.
		if (PlayerPrefs.GetInt ("Custom_Wall" + itemOrder) != 1) {
			// Unlock Check
			if (islandRequired [itemOrder] != 0 && PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 0) {
				OpenUnlockMenu ();
			}
			// Level Condition
			else {
				// When islandRequired is set, the test above has already established that the
				// island is held, so the level is ignored. int.Parse needs the level label to hold
				// a plain integer.
				if (islandRequired [itemOrder] != 0 || int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
                    // Free
                    if (priceCoin[itemOrder] < 0) {
                        ItemFree();
                    }
                    // Not Enough
                    else {
                        if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
                            // Remembered so that Unlock also spends the leftover coins after
                            // charging the top-up.
                            Custom.custom.completeCoins = true;
                            OpenNoCoinsMenu();
                        }
                        // Enough
                        else {
                            // For example, priceCoin 400 with 450 coins charges 400 coins.
                            // priceCoin 0 with priceDiamond 30 and 40 diamonds charges 30
                            // diamonds, but with 20 diamonds no branch acts and the wall stays
                            // unowned.
                            if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
                                Loader.loader.coinsSubstract = priceCoin[itemOrder];
                                Loader.loader.CoinsImmediate();
                                ItemPurchased();
                            } else {
                                if (Loader.loader.diamonds >= priceDiamond[itemOrder]) {
                                    Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
                                    Loader.loader.DiamondsImmediate();
                                    ItemPurchased();
                                }
                            }
                        }
                    }
				}
				// Unlock Condition
				else {
					OpenUnlockMenu ();
				}
			}
		} else {
			ItemPurchased ();
		}
	}
	
	/// <summary>
	/// priceUnlock comes from whichever menu ran last. When completeCoins was set, ownership is
	/// saved before the coin balance is zeroed.
	/// </summary>
	public void Unlock ()
	{
		if (Loader.loader.diamonds >= priceUnlock) {
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate ();
			ItemPurchased ();
			if (Custom.custom.completeCoins) {
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate ();
			}
		}
	}

    /// <summary>
    /// Index 0 is saved as the choice, and Show gives index 0 neither an on nor an off button.
    /// </summary>
    public void ButtonOff ()
	{
		itemOrder = 0;
		ItemPurchased ();
    }
	
	public void OpenUnlockMenu ()
	{
        if (islandRequired[itemOrder] != 0) {
            IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
            Custom.custom.ItemInit();
        }
        else {
            if (priceCoin[itemOrder] != 0) {
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1);
            }
            else {
                // A diamond-priced wall costs 1.5 times its price, truncated, so 30 gives 45 and
                // 25 gives 37; a coin-priced wall of 1000 coins gives 31.
                priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
            }
            IDManager.idManager.checkMoney = "UnlockCustom";
            NGUITools.SetActive(Custom.custom.unlockIsland , false);
            NGUITools.SetActive(Custom.custom.unlockLevel , true);
            
            // Shows the not-enough-diamonds warning when priceUnlock exceeds the balance.
            if (Loader.loader.diamonds < priceUnlock) {
                NGUITools.SetActive(Custom.custom.unlockNoDiamond , true);
            } else {
                NGUITools.SetActive(Custom.custom.unlockNoDiamond , false);
            }
            
            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
	}
	
	public void OpenNoCoinsMenu ()
	{
		// For example, needing 2000 while holding 1510: 490 / 50 = 9.8, plus 1 gives 10.8,
		// truncated to 10 diamonds.
		priceUnlock = (int)((priceCoin [itemOrder] - Loader.loader.coins) / 50f + 1);
		IDManager.idManager.checkMoney = "CompleteCustom";
		
		if (Loader.loader.diamonds < priceUnlock) {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, true);
		} else {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, false);
		}
		
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString ("#,##0");
	}
	
	public void ItemPurchased ()
	{
		AnimationManager.animationManager.isDecoHome = true;
		
        // Guarded by a flag of 0, so the analytics call, the homeDesigner counter and the boost
        // are applied once per wall.
        if (PlayerPrefs.GetInt ("Custom_Wall" + itemOrder) == 0) {
            Controller.Custom_Analytic (Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt ("homeDesigner", PlayerPrefs.GetInt ("homeDesigner") + 1);
            // Saves the current boost plus this wall's boost, so 1.5 plus 0.5 stores 2;
            // GetBoostValue is then called after the save.
            PlayerPrefs.SetFloat ("Level_Boost", LevelManager.levelManager.boost + levelBoost [itemOrder]);
            
            if (levelBoost [itemOrder] != 0) {
                ActiveAnimation.Play (Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }
		
		PlayerPrefs.SetInt ("Custom_Wall" + itemOrder, 1);
		// Saved before Init, which reads this key to restore the selection.
		PlayerPrefs.SetInt ("Custom_WallInit", itemOrder);
		PlayerPrefs.SetInt ("Custom_Wall" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue ();
		Init ();
	}

	void ItemFree ()
	{
	    IDManager.customName = "HomeWall";
	}

    public void Destroy ()
	{
		NGUITools.Destroy (Prefab);
		Resources.UnloadUnusedAssets ();
	}

    void Show ()
	{
		// Builds the wall for itemOrder, then sets the shared Custom UI for either an unowned or
		// an owned wall.
		Prefab = NGUITools.AddChild (Parent, Resources.Load ("Home/Wall/Wall_" + itemOrder) as GameObject);
		
		if (PlayerPrefs.GetInt ("Custom_Wall" + itemOrder) == 0) {
			// Not Enough
			if (priceCoin [itemOrder] < 0) {
				// Free is checked first, then a coin shortfall, then a diamond shortfall. Only the
				// diamond case records "GemsCustom" in checkMoney.
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, true);
			} else if (Loader.loader.coins < priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {
				NGUITools.SetActive (Custom.custom.customNoCoin, true);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			} else if (Loader.loader.diamonds < priceDiamond [itemOrder]) {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, true);
				NGUITools.SetActive (Custom.custom.customGift, false);
				IDManager.idManager.checkMoney = "GemsCustom";
			}
			// Enough Money
			else {
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			}
			
			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive (Custom.custom.purchaseButton, true);
			
			if (levelBoost [itemOrder] != 0) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, true);
				// Float formatting makes a boost of 0.5 show as "+0.5".
				Custom.custom.levelBoostLabel.text = "+" + levelBoost [itemOrder];
			} else if (!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}
			
			if (priceCoin [itemOrder] < 0) {
				// Free walls show the localized "Gratuit" text and the gift icon instead of a
				// number.
				Custom.custom.priceLabel.text = Localization.Get ("Gratuit", true);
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
			
			if (islandRequired [itemOrder] != 0) {
				// Input Unlock
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				} else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
				}
				
				// Input Unlock
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1 &&  PlayerPrefs.GetInt ("Notifs_Wall" + itemOrder) == 1) {
					NGUITools.SetActive (Custom.custom.itemNew, true);
				} else {
					NGUITools.SetActive (Custom.custom.itemNew, false);
				}
			} else {
				// Level Unlock
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				} else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);	
					// Only a locked wall writes its level here, for OpenUnlockMenu to copy.
					Custom.custom.levelRequiredLabel.text = levelRequired [itemOrder].ToString ();
				}
				
				// Level Unlock
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder] &&  PlayerPrefs.GetInt ("Notifs_Wall" + itemOrder) == 1) {
					NGUITools.SetActive (Custom.custom.itemNew, true);
				} else {
					NGUITools.SetActive (Custom.custom.itemNew, false);
				}
			}

			NGUITools.SetActive (Custom.custom.offButton, false);
			NGUITools.SetActive (Custom.custom.onButton, false);
			NGUITools.SetActive (Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.subscriptionIcon.enabled = false;
		} else {
			// For an owned wall, the price, purchase and requirement widgets are hidden, and the
			// boost menu waits for its animation to end.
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
			
			// After Init, itemOrder equals itemInit, so a saved non-zero wall shows on; the off
			// button appears when the two differ, as after a Preview of another owned wall.
			if (itemOrder == itemInit && itemOrder != 0) {
				NGUITools.SetActive (Custom.custom.onButton, true);
				NGUITools.SetActive (Custom.custom.offButton, false);
			} else if (itemOrder == 0) {
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, false);
			} else {
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, true);
			}
		}
	}
}
