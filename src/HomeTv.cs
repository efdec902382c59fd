/*
 * Drives one customizable home slot whose variants are indexed by the shared static itemOrder.
 * Each variant's prefab is loaded from Resources at "Home/Tv/Tv_" plus the index and added under
 * Parent. Ownership ("Custom_Tv" plus index set to 1) and the chosen variant ("Custom_TvInit") are
 * kept in PlayerPrefs. Purchase routes a request to an unlock menu, a not-enough-coins menu or a
 * coin or diamond payment, and Unlock pays the diamond price those menus computed. Each successful
 * payment path ends in ItemPurchased, which saves the choice and calls Init; Init and Preview both
 * rebuild through Destroy then Show, which fills the shared Custom UI from the per-index arrays.
 */
using UnityEngine;

public class HomeTv : MonoBehaviour
{
	/// <summary>
	/// Static, so all HomeTv instances share it; it indexes every array below and must be set
	/// before Preview, Purchase or Show, while ButtonOff and Init overwrite it.
	/// </summary>
	public static int itemOrder;
	int itemInit;
	/// <summary>
	/// Diamond price computed by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock, so one of
	/// those menus must have run for the same item first.
	/// </summary>
	int priceUnlock;
	
	public GameObject Parent;
	GameObject Prefab;
	
	/// <summary>
	/// Parallel per-variant arrays, each of which must be longer than the highest itemOrder used. A
	/// negative priceCoin marks a free item, zero means the price is priceDiamond, and a positive
	/// value is a coin price; an islandRequired of 0 makes levelRequired the gate instead of an
	/// island.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	public int[] levelRequired;
	public float[] levelBoost;
	public int[] islandRequired;
	
	/// <summary>
	/// Loads the saved variant only when no instance exists, so repeated calls add no duplicate; it
	/// neither changes itemOrder nor updates the UI.
	/// </summary>
	public void Create ()
	{
		if (Prefab == null) {
			Prefab = NGUITools.AddChild (Parent, Resources.Load ("Home/Tv/Tv_" + PlayerPrefs.GetInt ("Custom_TvInit")) as GameObject);
		}
	}
	
	public void Init ()
	{
		itemInit = PlayerPrefs.GetInt ("Custom_TvInit");
		itemOrder = itemInit;
		// Destroy runs before Show, otherwise the old instance would stay under Parent beside the
		// new one.
		Destroy ();
		Show ();
	}
	
	public void Preview ()
	{
		Destroy ();
		Show ();
	}
	
	public void Purchase ()
	{
		// A flag of 1 means already owned: no payment is taken and ItemPurchased only makes it the
		// saved choice.
		if (PlayerPrefs.GetInt ("Custom_Tv" + itemOrder) != 1) {
			// Unlock Check
			if (islandRequired [itemOrder] != 0 && PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 0) {
				OpenUnlockMenu ();
			}
			// Level Condition
			else {
				// Island items reach this point only once their island is held, so they skip the
				// level test. Other items compare the level parsed from the on-screen label; for
				// example, a label of "12" with levelRequired 10 passes.
				if (islandRequired [itemOrder] != 0 || int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder]) {
					// Free
					if (priceCoin [itemOrder] < 0) {
						ItemFree ();
					}
					// Not Enough
					else {
						if (Loader.loader.coins < priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {
							// Tells Unlock that the coming diamond payment tops up missing coins,
							// so Unlock must then spend the remaining coin balance.
							Custom.custom.completeCoins = true;
							OpenNoCoinsMenu ();
						}
						// Enough
						else {									
							// A coin price of 0 never pays in coins. For example, priceCoin 0,
							// priceDiamond 20 and 25 diamonds charges 20 diamonds; with 15
							// diamonds no branch acts.
							if (Loader.loader.coins >= priceCoin [itemOrder] && priceCoin [itemOrder] != 0) {
								Loader.loader.coinsSubstract = priceCoin [itemOrder];
								Loader.loader.CoinsImmediate ();
								ItemPurchased ();
							} else {
								if (Loader.loader.diamonds >= priceDiamond [itemOrder]) {
									Loader.loader.diamondsSubstract = priceDiamond [itemOrder];
									Loader.loader.DiamondsImmediate ();
									ItemPurchased ();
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
	/// Charges priceUnlock diamonds and then, if the no-coins flow set completeCoins, also sets the
	/// whole coin balance as the amount to subtract. For example, a coin price of 1000 with 600
	/// coins gives priceUnlock 9, and paying 9 diamonds unlocks the item and consumes the 600
	/// coins. With too few diamonds nothing happens.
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
                // Truncated 3% of the coin price plus 1, so 500 coins gives 16 diamonds; a
                // diamond-priced item costs 1.5 times its price, so 15 gives 22.
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1);
            }
            else {
                priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
            }
            IDManager.idManager.checkMoney = "UnlockCustom";
            NGUITools.SetActive(Custom.custom.unlockIsland , false);
            NGUITools.SetActive(Custom.custom.unlockLevel , true);
            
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
		// Shortfall divided by 50, plus 1, then truncated: needing 1000 while holding 600 gives 9
		// diamonds, and a shortfall of 30 gives 1. Float division keeps the fraction until the
		// final cast.
		priceUnlock = (int)((priceCoin [itemOrder] - Loader.loader.coins) / 50f + 1);
		IDManager.idManager.checkMoney = "CompleteCustom";
		
		if (Loader.loader.diamonds < priceUnlock) {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, true);
		} else {
			NGUITools.SetActive (Custom.custom.unlockNoCoins, false);
		}
		
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString ("#,##0");
	}
	
	/// <summary>
	/// The first-time effects run only when the flag is 0, so reselecting an owned item repeats no
	/// analytics, designer count or boost.
	/// </summary>
	public void ItemPurchased ()
	{
		AnimationManager.animationManager.isDecoHome = true;
		
        if (PlayerPrefs.GetInt ("Custom_Tv" + itemOrder) == 0) {
            Controller.Custom_Analytic (Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt ("homeDesigner", PlayerPrefs.GetInt ("homeDesigner") + 1);
            PlayerPrefs.SetFloat ("Level_Boost", LevelManager.levelManager.boost + levelBoost [itemOrder]);
            
            if (levelBoost [itemOrder] != 0) {
                ActiveAnimation.Play (Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }
		
		PlayerPrefs.SetInt ("Custom_Tv" + itemOrder, 1);
		// The choice must be saved before Init, which reads it back into itemInit and itemOrder.
		PlayerPrefs.SetInt ("Custom_TvInit", itemOrder);
		PlayerPrefs.SetInt ("Custom_Tv" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue ();
		Init ();
	}

	void ItemFree ()
	{
	    IDManager.customName = "HomeTv";
	}

    public void Destroy ()
	{
		NGUITools.Destroy (Prefab);
		Resources.UnloadUnusedAssets ();
	}

    void Show ()
	{
		Prefab = NGUITools.AddChild (Parent, Resources.Load ("Home/Tv/Tv_" + itemOrder) as GameObject);
		
		if (PlayerPrefs.GetInt ("Custom_Tv" + itemOrder) == 0) {
			// Not Enough
			if (priceCoin [itemOrder] < 0) {
				// The cases are checked in order: free, short of coins for a coin price, short of
				// diamonds, then affordable. At most one of the three warnings stays on.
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
			
			// A zero-boost item hides the boost menu only once the purchase animation has stopped,
			// so the animation can finish playing.
			if (levelBoost [itemOrder] != 0) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost [itemOrder];
			} else if (!Custom.custom.levelBoostAnimation.isPlaying) {
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}
			
			if (priceCoin [itemOrder] < 0) {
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
			
			// An island value of 1 means held. The new badge needs the requirement met and a
			// Notifs flag of exactly 1, which Item.Preview changes to 2 once the badge has been
			// seen.
			if (islandRequired [itemOrder] != 0) {
				// Input Unlock
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1) {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				} else {
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
				}
				
				// Input Unlock
				if (PlayerPrefs.GetInt ("Island" + islandRequired [itemOrder]) == 1 &&  PlayerPrefs.GetInt ("Notifs_Tv" + itemOrder) == 1) {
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
					Custom.custom.levelRequiredLabel.text = levelRequired [itemOrder].ToString ();
				}
				
				// Level Unlock
				if (int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired [itemOrder] &&  PlayerPrefs.GetInt ("Notifs_Tv" + itemOrder) == 1) {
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
			
			// The on button shows for the saved non-zero choice, no button shows for index 0, and
			// the off button shows for an owned variant being previewed.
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
