/*
 * Manages the garden barrier decoration slot: it spawns the prefab for an index under Parent and
 * drives the shop panel held by Custom.custom to preview, buy, unlock or equip that barrier. The
 * static itemOrder is the index being shown, and other code sets it before Preview or Purchase,
 * while itemInit and the "Custom_BarrierInit" pref hold the equipped index. Purchase picks a path
 * from ownership, island or level requirement and price. Paid and owned paths end in
 * ItemPurchased, which saves ownership and equip state and calls Init, and Init resets itemOrder
 * and rebuilds the prefab and panel through Destroy then Show.
 */
using UnityEngine;

public class GardenBarrier : MonoBehaviour
{

	/// <summary>
	/// Static, so all GardenBarrier instances share the shown index; it indexes every price and
	/// requirement array, and an index past any array's end throws IndexOutOfRangeException.
	/// </summary>
	public static int itemOrder;
	int itemInit;

	public GameObject Parent;
	GameObject Prefab;

	/// <summary>
	/// The sign of priceCoin picks the pricing: below zero the item is free, zero means it costs
	/// priceDiamond diamonds, above zero it costs that many coins.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Diamond cost written by OpenUnlockMenu or OpenNoCoinsMenu and spent by Unlock; it starts at
	/// 0, so one of those must run first.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	public int[] islandRequired;

	public void Create() {

		if(Prefab == null) {
			
			Prefab = NGUITools.AddChild(
				Parent, 
				Resources.Load("Garden/Barrier/Barrier_" + PlayerPrefs.GetInt("Custom_BarrierInit")) as GameObject);
			
		}
		
	}

	/// <summary>
	/// Destroy must come before Show, since Show replaces the reference in Prefab and the previous
	/// instance would otherwise stay under Parent.
	/// </summary>
	public void Init() {

		itemInit = PlayerPrefs.GetInt("Custom_BarrierInit");
		itemOrder = itemInit;
		
		Destroy();
		Show();
		
	}

	public void Preview() {
		
		Destroy();
		Show();
		
	}

	public void Purchase() {
		
		if(PlayerPrefs.GetInt("Custom_Barrier" + itemOrder) != 1) {
			
			if(islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0) {
				
				OpenUnlockMenu();
				
			} else {
				
				// Items with an island requirement get here only with the island unlocked, and
				// they skip the level test; int.Parse throws FormatException if the level label is
				// not an integer.
				if(islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
					
					if(priceCoin[itemOrder] < 0) {
						
						ItemFree();
						
					} else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
						
						// Tells Unlock to also take all remaining coins after the diamond top-up
						// is paid.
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

	/// <summary>
	/// Example after OpenNoCoinsMenu: a 1,000-coin item with 300 coins held sets priceUnlock to 15.
	/// With at least 15 diamonds, they are spent and the item is bought, and because completeCoins
	/// is set the 300 coins are removed too. With fewer diamonds nothing happens.
	/// </summary>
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
				
				// Level unlock in diamonds is 3% of the coin price plus one, truncated: 450 coins
				// gives (int)14.5 = 14; a diamond-priced item costs one and a half times its
				// price, so 20 gives 30.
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
			
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
			
		}
		
	}
	
	public void OpenNoCoinsMenu() {
		
		// One diamond per 50 missing coins plus one, truncated: price 1,000 with 300 coins gives
		// 700/50 + 1 = 15; a shortfall of 1 gives 1.02, so 1.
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
		
		// This check runs before the pref is set to 1 below, so the analytics call, the
		// homeDesigner increment and the boost are added only on the first purchase of each index.
		if(PlayerPrefs.GetInt("Custom_Barrier" + itemOrder) == 0) {

			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
			
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if(levelBoost[itemOrder] != 0) {
				
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation,
				                     "Boost_Purchase",
				                     AnimationOrTween.Direction.Forward, 
				                     AnimationOrTween.EnableCondition.EnableThenPlay,
				                     AnimationOrTween.DisableCondition.DisableAfterForward);
				
			}

		}
		
		PlayerPrefs.SetInt("Custom_Barrier" + itemOrder, 1);
		PlayerPrefs.SetInt("Custom_BarrierInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Barrier" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue();
		Init();
		
	}

	void ItemFree() {
		
		IDManager.customName = "GardenBarrier";
		
	}
	
	public void Destroy() {
		
		NGUITools.Destroy(Prefab);
		// Frees assets nothing references any more, such as the prefab just destroyed.
		Resources.UnloadUnusedAssets();
		
	}

	void Show() {
		
		Prefab = NGUITools.AddChild(
			Parent, 
			Resources.Load("Garden/Barrier/Barrier_" + itemOrder) as GameObject);
		
		if(PlayerPrefs.GetInt("Custom_Barrier" + itemOrder) == 0) {
			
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
				
			} else if (!Custom.custom.levelBoostAnimation.isPlaying) {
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
			
			if(islandRequired[itemOrder] != 0) {
				
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1) {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					
				}
				
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Barrier" + itemOrder) == 1) {
					
					NGUITools.SetActive(Custom.custom.itemNew, true);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.itemNew, false);
					
				}
				
			} else {
				
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					// OpenUnlockMenu copies this label into the unlock menu.
					Custom.custom.levelRequiredLabel.text = (levelRequired[itemOrder]).ToString();
					
				}
				
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Barrier" + itemOrder) == 1) {
					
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
			
			// Owned items: onButton for the equipped item unless it is index 0, offButton for any
			// other owned item, neither for index 0.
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
