/*
 * Runs the lip slot of the dressing screen. It follows the same flow as the hat slot, but the lip
 * look is a texture set in the _Lip slot of the skin material instead of a spawned object.
 * itemInit (saved as Custom_LipsInit) and itemOrder are static and shared, with 0 meaning none,
 * and index the parallel price and requirement arrays. Init and Preview clear the texture and
 * redraw it with the shop widgets, while Purchase, Unlock and the two menus handle paying and end
 * in ItemPurchased.
 */
using UnityEngine;


public class DressingLips : MonoBehaviour {

/// <summary>
/// Index of the lip style being previewed or bought, shared by every method below.
/// </summary>
public static int itemOrder;
/// <summary>
/// Equipped lip index, loaded in Awake and replaced by ItemPurchased.
/// </summary>
public static int itemInit;

/// <summary>
/// Fills itemInit before Start uses it to set the saved texture.
/// </summary>
void Awake()
{
	itemInit = PlayerPrefs.GetInt("Custom_LipsInit");
}
	
	/// <summary>
	/// Below 0 marks a gift, 0 means a diamond price, above 0 is the coin price.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Set by OpenUnlockMenu or OpenNoCoinsMenu, then spent by Unlock.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	public int[] surprise;

	public float[] levelBoost;
	public int[] islandRequired;

	/// <summary>
	/// With itemInit 2 this sets Character/Lips/Lips_2 as the skin material's _Lip texture; 0
	/// leaves it unset.
	/// </summary>
	public void Start () 
	{
		if(itemInit != 0)
		{
			CharacterManager.characterManager.skin.SetTexture ("_Lip", Resources.Load ("Character/Lips/Lips_" + itemInit, typeof(Texture2D)) as Texture2D);
		}
	}

    // -------------------------------------------------------------------------
    #region ButtonLogic
    
	public void Init ()
	{
		// Puts the equipped style back on screen, dropping any preview.
		itemOrder = itemInit;
		Destroy();
		Show();
	}
	
	public void Preview ()
	{
		// Shows the current itemOrder without changing what is saved.
		Destroy();
		Show();
	}

	public void Purchase ()
	{
		// Any value other than 1 means not owned yet.
		if (PlayerPrefs.GetInt("Custom_Lips" + itemOrder) != 1)
		{
			if (islandRequired[itemOrder] != 0)
			{
				// A locked island stops the purchase here and opens the island flow.
				if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
				{
					OpenUnlockMenu();
                    return;
				}
			}

			// The level is only compared when no island is required.
			if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])	// Check if we have the level
			{
				if (priceCoin[itemOrder] < 0)
				{
					// Only sets IDManager.customName; no ownership is saved here.
					ItemFree();
				}
				else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)	// Check if we have the money
				{ 
					// Tells Unlock to zero the coins after the diamonds cover the gap.
					Custom.custom.completeCoins = true;
					OpenNoCoinsMenu();
				}
				else if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)	// Check if we have the money
				{
					Loader.loader.coinsSubstract = priceCoin[itemOrder];
					Loader.loader.CoinsImmediate();
					// Ownership is saved only after the coins are taken.
					ItemPurchased();
				}
				else if (Loader.loader.diamonds >= priceDiamond[itemOrder])	// Check if we have the money
				{					
					// A diamond price is reached only when priceCoin is 0; with too few diamonds
					// nothing happens.
					Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
					Loader.loader.DiamondsImmediate();
					ItemPurchased();
				}
			}
			else
			{
				OpenUnlockMenu();
			}
		}
		else
		{
			// Already owned: equips it again with no charge.
			ItemPurchased();
		}
	}
	public void Unlock ()
	{
		// Uses the priceUnlock set by whichever menu opened last.
		if (Loader.loader.diamonds >= priceUnlock)//check if we have money
		{

			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();
			
			// Example: price 300 with 100 coins gives (int)(200/50 + 1) = 5 diamonds, then the
			// remaining 100 coins are spent.
			if(Custom.custom.completeCoins == true)
			{
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}
	
	/// <summary>
	/// Saves index 0 as equipped, so the lip texture stays cleared.
	/// </summary>
	public void ButtonOff()
	{
		itemOrder = 0;
		ItemPurchased();
	}

	// -------------------------------------------------------------------------
	
	public void OpenUnlockMenu()
	{
		// Island locks skip the diamond price and go to the island lock flow.
		if (islandRequired[itemOrder] != 0)
		{
			IDManager.idManager.IslandCheckLock (Custom.custom.itemIsland);
			Custom.custom.ItemInit ();
			return;
		}

		if (priceCoin [itemOrder] != 0)
		{
			// Example: 400 coins gives (int)(12 + 1) = 13 diamonds.
			priceUnlock = (int)(priceCoin [itemOrder] * 0.03f + 1);
		}
		else 
		{
			// Example: 8 diamonds gives (int)12.0 = 12.
			priceUnlock = (int)(priceDiamond [itemOrder] * 1.5f );
		}
		
		IDManager.idManager.checkMoney = "UnlockCustom";
		
		NGUITools.SetActive (Custom.custom.unlockIsland, false);
		NGUITools.SetActive (Custom.custom.unlockLevel, true);
		
		if (Loader.loader.diamonds < priceUnlock)
		{
			NGUITools.SetActive (Custom.custom.unlockNoDiamond, true);
		}
		else
		{
			NGUITools.SetActive (Custom.custom.unlockNoDiamond, false);
		}
		
		// Shows the level text that Show wrote for a too-low level.
		Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
		Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
	}
	
	public void OpenNoCoinsMenu()
	{
		// Price grows by one diamond per 50 missing coins, plus one.
		priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins)/50f + 1f);
		
		IDManager.idManager.checkMoney ="CompleteCustom"; 
		
		if(Loader.loader.diamonds < priceUnlock)
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
		}
		else
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
		}
		
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");
	}
	
	// -------------------------------------------------------------------------
	
	public void ItemPurchased()
	{
		NGUITools.SetActive(Custom.custom.surprise, false);
		// Fashion count, analytics and boost are applied only on the first purchase of this index.
		if(PlayerPrefs.GetInt("Custom_Lips" + itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);
			// GetBoostValue below runs after this value is saved.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			
			if(levelBoost[itemOrder] != 0)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt("Custom_Lips" + itemOrder, 1);
		// Unlike the hat slot, no costume flag is touched here.
		PlayerPrefs.SetInt("Custom_LipsInit", itemOrder);		
		LevelManager.levelManager.GetBoostValue();
		
		// Set before Init, which copies itemInit into itemOrder.
		itemInit = itemOrder;
		Init();
		
		AnimationManager.animationManager.PurchaseDressing();
	}

	
	private void ItemFree()
	{
		IDManager.customName = "Lips";
	}

	// -------------------------------------------------------------------------
	
	private void Destroy()
	{
		// Unloads assets only when a lip texture was set.
		if(CharacterManager.characterManager.skin.GetTexture("_Lip") != null)
		{
			CharacterManager.characterManager.skin.SetTexture("_Lip", null);
			Resources.UnloadUnusedAssets();
		}
	}
	
	private void Show()
	{
		// Index 0 leaves the _Lip slot empty after Destroy.
		if (itemOrder != 0)
		{
			CharacterManager.characterManager.skin.SetTexture ("_Lip", Resources.Load ("Character/Lips/Lips_" + itemOrder, typeof(Texture2D)) as Texture2D);
		}
		
		// Unowned styles get the price and warning widgets; owned ones hide them.
		if (PlayerPrefs.GetInt("Custom_Lips" + itemOrder) == 0)
		{
			if(priceCoin[itemOrder] < 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
			}
			else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)	// Check if we don't have the money
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			else if (Loader.loader.diamonds < priceDiamond[itemOrder])	// Check if we don't have the money
			{				
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, true);
				NGUITools.SetActive(Custom.custom.customGift, false);
				IDManager.idManager.checkMoney = "GemsCustom";
			}
			else
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			
			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive(Custom.custom.purchaseButton, true);
			
			if(levelBoost[itemOrder] != 0)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
			}
			else
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			
			if(priceCoin[itemOrder] < 0)
			{
				Custom.custom.priceLabel.text = Localization.Get("Gratuit");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}
			else if (priceCoin[itemOrder] == 0)
			{
				Custom.custom.priceLabel.text = priceDiamond[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			else 
			{
				Custom.custom.priceLabel.text = priceCoin[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled =false;
				Custom.custom.lockIcon.enabled = false;
			}
			
			if (islandRequired[itemOrder] != 0)
			{
				if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
				}
				
				// The new badge also needs Notifs_Lips at 1 and the sticker owned or not required.
				if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Lips" + itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0))
				{
					NGUITools.SetActive(Custom.custom.itemNew, true);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.itemNew, false);
				}
			}
			else
			{
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					// OpenUnlockMenu later copies this text into the unlock menu.
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Lips" + itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0))
				{
					NGUITools.SetActive(Custom.custom.itemNew, true);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.itemNew, false);
				}
			}
			
			NGUITools.SetActive(Custom.custom.offButton, false);
			NGUITools.SetActive(Custom.custom.onButton, false);
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.subscriptionIcon.enabled = false;
			
			// Any sticker requirement makes the label read free; a missing sticker also shows the
			// lock icon.
			if(surprise[itemOrder] == 0)
			{
				NGUITools.SetActive(Custom.custom.surprise, false);
			}
			else if(PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1)
			{
				NGUITools.SetActive(Custom.custom.surprise, false);
				Custom.custom.priceLabel.text = Localization.Get("Gratuit");
			}
			else
			{
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled =false;
				Custom.custom.lockIcon.enabled = true;
				NGUITools.SetActive (Custom.custom.surprise, true);
				Custom.custom.missionNumberLabel.text = surprise[itemOrder].ToString();
				Custom.custom.priceLabel.text = Localization.Get("Gratuit");
			}
		}
		else
		{
			Custom.custom.subscriptionIcon.enabled = false;
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
			NGUITools.SetActive(Custom.custom.surprise, false);
			Custom.custom.lockIcon.enabled = false;
			Custom.custom.priceLabel.enabled = false;
			NGUITools.SetActive(Custom.custom.purchaseButton, false);
			NGUITools.SetActive(Custom.custom.itemNew, false);
			Custom.custom.diamondIcon.enabled = false;
			Custom.custom.coinIcon.enabled = false;
			Custom.custom.giftIcon.enabled =false;
			NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive(Custom.custom.customNoDiamond, false);
			NGUITools.SetActive(Custom.custom.customNoCoin, false);
			NGUITools.SetActive(Custom.custom.customGift, false);
			
			// Hides the boost panel only after its purchase animation has finished.
			if(!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			
			// Only the equipped, nonzero style shows the on button; others show off.
			if (itemOrder == itemInit && itemOrder != 0)
			{
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}
			else if(itemOrder == 0)
			{
				NGUITools.SetActive(Custom.custom.onButton, false);
				NGUITools.SetActive(Custom.custom.offButton, true);
			}
			else
			{
				NGUITools.SetActive(Custom.custom.onButton, false);
				NGUITools.SetActive(Custom.custom.offButton, true);
			}
		}
	}
	#endregion
}
