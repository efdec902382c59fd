/*
 * Shows and sells the garden bush decoration: it loads a "Garden/Bush/Bush_" prefab for an index
 * as a child of Parent and keeps the shared shop panel in Custom.custom in step with that item.
 * itemOrder is public and static, so other code sets it, and it is the bush being looked at; the
 * "Custom_BushInit" pref is the one equipped, and Init pulls it back into itemOrder and itemInit.
 * Purchase charges coins or diamonds or opens an unlock or no-coins menu whose diamond price
 * Unlock later spends. Every completed buy goes through ItemPurchased, which writes the
 * "Custom_Bush"+index ownership pref, equips the bush and re-runs Init.
 */
using UnityEngine;

public class GardenBush : MonoBehaviour
{

	/// <summary>
	/// Shared by all GardenBush instances; it is the index into every array below, so each array
	/// needs an entry for any index shown.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped index captured by Init; Preview leaves it alone, so Show can tell the equipped bush
	/// from another owned one.
	/// </summary>
	int itemInit;

	public GameObject Parent;
	GameObject Prefab;

	public int[] priceCoin;
	public int[] priceDiamond;
	int priceUnlock;
	public int[] levelRequired;
	/// <summary>
	/// A nonzero value names an island whose "Island"+n pref must be 1; for these items
	/// levelRequired is not consulted.
	/// </summary>
	public float[] levelBoost;
	public int[] islandRequired;

	/// <summary>
	/// Only spawns when Prefab is null, so calling it again adds no second bush under Parent.
	/// </summary>
	public void Create() {
		
		if(Prefab == null) {
			
			Prefab = NGUITools.AddChild(
				Parent, 
				Resources.Load("Garden/Bush/Bush_" + PlayerPrefs.GetInt("Custom_BushInit")) as GameObject);
			
		}
		
	}

	public void Init() {

		itemInit = PlayerPrefs.GetInt("Custom_BushInit");
		itemOrder = itemInit;
		
		Destroy();
		Show();
		
	}

	public void Preview() {
		
		Destroy();
		Show();
		
	}

	public void Purchase() {
		
		// Ownership means "Custom_Bush"+index equals 1; an owned bush goes straight to
		// ItemPurchased, which equips it without charging.
		if(PlayerPrefs.GetInt("Custom_Bush" + itemOrder) != 1) {
			
			// Locked island: nothing is charged, and the island unlock flow opens.
			if(islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0) {

				OpenUnlockMenu();
				
			} else {
				
				if(islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
					
					if(priceCoin[itemOrder] < 0) {
						
						ItemFree();
						
					} else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {

						Custom.custom.completeCoins = true;
						OpenNoCoinsMenu();
						
					} else if(Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
						
						Loader.loader.coinsSubstract = priceCoin[itemOrder];
						Loader.loader.CoinsImmediate();
						ItemPurchased();
						
					} else if(Loader.loader.diamonds >= priceDiamond[itemOrder]){

						Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
						Loader.loader.DiamondsImmediate();
						ItemPurchased();

					}

				} else {
					
					OpenUnlockMenu();
					
				}
		
			}
			
		} else {

			ItemPurchased();
			
		}
						
	}

	public void Unlock() {

		if(Loader.loader.diamonds >= priceUnlock) {
			
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();
			
			if(Custom.custom.completeCoins == true) {
				
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
				
			}
			
		}
				
	}

	/// <summary>
	/// Selects index 0 and equips it through ItemPurchased; Show gives index 0 neither the on nor
	/// the off button, and the first call also runs the first-purchase bookkeeping for it.
	/// </summary>
	public void ButtonOff() {

		itemOrder = 0;
		ItemPurchased();
				
	}
	
	public void OpenUnlockMenu() {

		if(islandRequired[itemOrder] != 0) {
			
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
			
		} else {
			
			if(priceCoin[itemOrder] != 0) {
				
				// Level unlock price in diamonds: a coin price of 250 gives (int)(7.5 + 1) = 8;
				// with priceCoin 0, a diamond price of 15 gives (int)22.5 = 22.
				priceUnlock = (int)(priceCoin[itemOrder] * .03f + 1);
				
			} else {
				
				priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
				
			}
			
			IDManager.idManager.checkMoney = "UnlockCustom";
			NGUITools.SetActive(Custom.custom.unlockIsland, false);
			NGUITools.SetActive(Custom.custom.unlockLevel, true);
			
			if(Loader.loader.diamonds < priceUnlock) {
				
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, true);
				
			} else {
				
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, false);
				
			}
			
			// levelRequiredLabel holds the level Show last wrote when the player was below it; the
			// price uses "#,##0", so 12000 reads "12,000" where the culture groups digits with
			// commas.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
			
		}
		
	}
	
	public void OpenNoCoinsMenu() {
		
		// One diamond per 50 missing coins plus one, truncated: price 500 with 120 coins gives
		// 380/50 + 1 = 8.6, so 8. Purchase calls this only when coins are below a positive price,
		// so the shortfall there is positive.
		priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins) / 50f + 1f);
		IDManager.idManager.checkMoney = "CompleteCustom";
		
		if(Loader.loader.diamonds < priceUnlock) {
			
			NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
			
		} else {
			
			NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
			
		}
		
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");
		
	}
	
	public void ItemPurchased() {

		AnimationManager.animationManager.isDecoGarden = true;
		if(PlayerPrefs.GetInt("Custom_Bush" + itemOrder) == 0) { 

			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);

			// Saved boost is LevelManager's current boost plus this bush's share, written only on
			// first purchase; GetBoostValue runs after the pref is set.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if(levelBoost[itemOrder] != 0) {
				
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation,
				                     "Boost_Purchase",
				                     AnimationOrTween.Direction.Forward, 
				                     AnimationOrTween.EnableCondition.EnableThenPlay,
				                     AnimationOrTween.DisableCondition.DisableAfterForward);
				
			}
			
		}
		
		PlayerPrefs.SetInt("Custom_Bush" + itemOrder, 1);
		PlayerPrefs.SetInt("Custom_BushInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Bush" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue();
		Init();
		
	}

	/// <summary>
	/// Free bushes only leave the category name in IDManager.customName; no pref or panel changes
	/// happen here.
	/// </summary>
	void ItemFree() {
		
		IDManager.customName = "GardenBush";
		
	}
	
	public void Destroy() {
		
		NGUITools.Destroy(Prefab);
		Resources.UnloadUnusedAssets();
		
	}

	/// <summary>
	/// Expects Destroy to have run, since the new instance overwrites Prefab. Unowned bushes get
	/// price, badges, lock and boost; owned ones get only the on/off buttons.
	/// </summary>
	void Show() {
		
		Prefab = NGUITools.AddChild(
			Parent, 
			Resources.Load("Garden/Bush/Bush_" + itemOrder) as GameObject);
		
		// Badge priority: gift for free items, then no-coins when coins are below a coin price,
		// otherwise no-diamonds when diamonds are below priceDiamond, which also sets checkMoney.
		if(PlayerPrefs.GetInt("Custom_Bush" + itemOrder) == 0) {
			
			if(priceCoin[itemOrder] < 0) {
				
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
				
			} else {
				
				if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
					
					NGUITools.SetActive(Custom.custom.customNoCoin, true);
					NGUITools.SetActive(Custom.custom.customNoDiamond, false);
					NGUITools.SetActive(Custom.custom.customGift, false);
					
				} else if(Loader.loader.diamonds < priceDiamond[itemOrder]) {
					
					NGUITools.SetActive(Custom.custom.customNoCoin, false);
					NGUITools.SetActive(Custom.custom.customNoDiamond, true);
					NGUITools.SetActive(Custom.custom.customGift, false);
					IDManager.idManager.checkMoney = "GemsCustom";
					
				} else {
					
					NGUITools.SetActive(Custom.custom.customNoCoin, false);
					NGUITools.SetActive(Custom.custom.customNoDiamond, false);
					NGUITools.SetActive(Custom.custom.customGift, false);
					
				}
				
			}
			
			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive(Custom.custom.purchaseButton, true);
			
			if(levelBoost[itemOrder] != 0) {
				
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder];
				
			} else if(!Custom.custom.levelBoostAnimation.isPlaying) {
				
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
				
			}
			
			if(priceCoin[itemOrder] < 0) {
				
				Custom.custom.priceLabel.text = Localization.Get("Gratuit");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
				
			} else if(priceCoin[itemOrder] == 0) {
				
				Custom.custom.priceLabel.text = priceDiamond[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
				
			} else {
				
				Custom.custom.priceLabel.text = priceCoin[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
				
			}
			
			// The lock button and the "new" badge both follow whether the requirement is met: the
			// island pref for island items, the parsed level otherwise. The badge also needs
			// "Notifs_Bush"+index equal to 1.
			if(islandRequired[itemOrder] != 0) {
				
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1) {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					
				}
				
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Bush" + itemOrder) == 1) {
					
					NGUITools.SetActive(Custom.custom.itemNew, true);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.itemNew, false);
					
				}
				
			} else {
				
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = (levelRequired[itemOrder]).ToString();
					
				}
				
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Bush" + itemOrder) == 1) {
					
					NGUITools.SetActive(Custom.custom.itemNew, true);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.itemNew, false);
					
				}
				
			}
			
			NGUITools.SetActive(Custom.custom.offButton, false);
			NGUITools.SetActive(Custom.custom.onButton, false);
			
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.subscriptionIcon.enabled = false;
			
		} else {
			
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
			
			// An equipped nonzero bush shows onButton, another owned bush shows offButton, and
			// index 0 shows neither.
			if(itemOrder == itemInit && itemOrder != 0) {
				
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
				
			} else if(itemOrder == 0) {
				
				NGUITools.SetActive(Custom.custom.onButton, false);
				NGUITools.SetActive(Custom.custom.offButton, false);
				
			} else {
				
				NGUITools.SetActive(Custom.custom.onButton, false);
				NGUITools.SetActive(Custom.custom.offButton, true);
				
			}
			
		}
		
	}

}
