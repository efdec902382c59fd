/*
 * Runs the hat slot of the dressing screen. The static itemInit holds the equipped hat and
 * itemOrder the hat on screen; 0 means no hat, and each hat's data sits at that index in the
 * parallel public arrays. Start puts the saved hat on the character, and Init and Preview rebuild
 * the view with Destroy then Show, which also sets the shop widgets on Custom.custom. Purchase
 * checks ownership, island, level and money, then either pays and calls ItemPurchased or opens a
 * menu that sets priceUnlock for a later Unlock call.
 */
using UnityEngine;

public class DressingHats : MonoBehaviour {

/// <summary>
/// Index of the hat being previewed or bought; every price, display and save step reads it, and it
/// is static, so all instances share it.
/// </summary>
public static int itemOrder;
/// <summary>
/// Index of the equipped hat, read from Custom_HatsInit in Awake and rewritten by ItemPurchased.
/// </summary>
public static int itemInit;

//Hats
public static GameObject prefab;

/// <summary>
/// Runs before Start, so the saved index and costume flag are ready when Start decides whether to
/// put a hat on.
/// </summary>
void Awake()
{
	itemInit = PlayerPrefs.GetInt("Custom_HatsInit");

	// Any nonzero saved value counts as costume mode, which makes Start skip the hat.
	if (PlayerPrefs.GetInt("Custom_IsCostumesHatsInit") == 0)
	{
		isCostumes = false;
	}
	else
	{
		isCostumes = true;
	}
}

/// <summary>
/// Object the hat prefab is added under by Start and Show.
/// </summary>
public GameObject parent;

	/// <summary>
	/// Coin price per hat: below 0 marks a free gift, 0 means the hat is sold for diamonds, above 0
	/// is the coin cost.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Diamond cost set by OpenUnlockMenu or OpenNoCoinsMenu and spent by Unlock, so one of those
	/// must run before Unlock.
	/// </summary>
	int priceUnlock;
	/// <summary>
	/// Compared with the number parsed from the current level label; not checked when the hat has
	/// an island requirement.
	/// </summary>
	public int[] levelRequired;
	/// <summary>
	/// Sticker number tied to the hat; 0 means none, and an owned sticker shows the hat as free.
	/// </summary>
	public int[] surprise;

	/// <summary>
	/// Added to the saved Level_Boost the first time the hat is bought.
	/// </summary>
	public float[] levelBoost;
	/// <summary>
	/// Island number that must be unlocked; 0 falls back to the level check.
	/// </summary>
	public int[] islandRequired;

	/// <summary>
	/// Cleared by ItemPurchased, so buying or equipping a hat leaves costume mode.
	/// </summary>
	public static bool isCostumes;

	/// <summary>
	/// The static prefab guard stops a second instance from adding another hat; with itemInit 3 it
	/// loads Character/Hats/Hats_3 and the matching texture.
	/// </summary>
	public void Start () 
	{
		//Hats
		
		if(prefab == null & itemInit != 0 && isCostumes == false)
		{
			prefab = NGUITools.AddChild(parent, Resources.Load("Character/Hats/Hats_" + itemInit) as GameObject);
			CharacterManager.characterManager.hats.SetTexture ("_MainTex", Resources.Load ("Character/Hats/Textures/Hats_" + itemInit, typeof(Texture2D)) as Texture2D);
		}
	}

    // -------------------------------------------------------------------------
    #region ButtonLogic
    
	public void Init ()
	{
		// Copying the equipped index back makes the screen drop any preview and show what is worn.
		itemOrder = itemInit;
		// Destroy must come first: Show overwrites the static prefab reference, so an old instance
		// would otherwise be left in the scene.
		Destroy();
		Show();
	}
	
	/// <summary>
	/// Redraws whatever itemOrder currently holds without touching the equipped hat.
	/// </summary>
	public void Preview ()
	{
		Destroy();
		Show();
	}

	public void Purchase ()
	{
		// A stored 1 means owned; owned hats skip to the else branch and are equipped for free.
		if (PlayerPrefs.GetInt("Custom_Hats" + itemOrder) != 1)
		{
			// An island lock is checked first and returns early, before level or money are looked
			// at.
			if (islandRequired[itemOrder] != 0)
			{
				if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
				{
					OpenUnlockMenu();
                    return;
				}
			}

			// Reaching here with an island set means the island is unlocked, so the level
			// requirement is skipped.
			if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])	// Check if we have the level
			{
				if (priceCoin[itemOrder] < 0)
				{
					// ItemFree only records a name on IDManager; nothing is saved as owned here.
					ItemFree();
				}
				else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)	// Check if we have the money
				{
					// Flags that the diamond unlock must also spend the player's remaining coins.
					Custom.custom.completeCoins = true;
					OpenNoCoinsMenu();
				}
				else if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)	// Check if we have the money
				{
					// The amount is staged on Loader.loader and applied by CoinsImmediate.
					Loader.loader.coinsSubstract = priceCoin[itemOrder];
					Loader.loader.CoinsImmediate();
					ItemPurchased();
				}
				else if (Loader.loader.diamonds >= priceDiamond[itemOrder])	// Check if we have the money
				{					
					// Only reached when priceCoin is 0; if diamonds fall short, no branch runs and
					// nothing happens.
					Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
					Loader.loader.DiamondsImmediate();
					ItemPurchased();
				}
			}
			else
			{
				// Level too low: the diamond unlock menu is offered instead.
				OpenUnlockMenu();
			}
		}
		else
		{
			// Re-equipping an owned hat costs nothing, because the first-purchase block in
			// ItemPurchased is skipped.
			ItemPurchased();
		}
	}
	/// <summary>
	/// Spends whatever priceUnlock the last menu set; with too few diamonds it does nothing.
	/// </summary>
	public void Unlock ()
	{
		if (Loader.loader.diamonds >= priceUnlock)//check if we have money
		{
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();

			// In the no-coins path the diamonds cover the shortfall, so all current coins go too:
			// priceCoin 500 with 200 coins costs 7 diamonds and leaves 0 coins.
			if(Custom.custom.completeCoins == true)
			{
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}
	
	/// <summary>
	/// Saves index 0 as equipped; Show loads nothing for 0, so the character is left without a hat.
	/// </summary>
	public void ButtonOff()
    {
		itemOrder = 0;
		ItemPurchased();
	}

	// -------------------------------------------------------------------------

	public void OpenUnlockMenu()
	{
		if (islandRequired [itemOrder] != 0)
		{
			// Island-locked hats hand off to the island lock flow instead of the diamond price
			// below.
			IDManager.idManager.IslandCheckLock (Custom.custom.itemIsland);
			Custom.custom.ItemInit ();
			return;
		}

		if (priceCoin [itemOrder] != 0) 
		{
			// Coin-priced hats unlock for about 3% plus one: 1000 coins gives (int)31 = 31
			// diamonds.
			priceUnlock = (int)(priceCoin [itemOrder] * 0.03f + 1);
		}
		else 
		{
			// Diamond-priced hats unlock at one and a half times the price: 10 gives 15.
			priceUnlock = (int)(priceDiamond [itemOrder] * 1.5f);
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
		
		// Copies the level text that Show writes only when the level is too low.
		Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
		Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
	}
	
	public void OpenNoCoinsMenu()
	{
		// One diamond per 50 missing coins, plus one, truncated: price 500 with 200 coins gives
		// (int)(6 + 1) = 7.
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
		// Only a first purchase counts toward fashion, sends analytics and adds the boost.
		if(PlayerPrefs.GetInt("Custom_Hats" + itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);
			// Saves the current boost plus this hat's boost, which GetBoostValue below then
			// reloads.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			
			if(levelBoost[itemOrder] != 0)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		// Ownership and the equipped index are saved before Init, which reads itemInit.
		PlayerPrefs.SetInt("Custom_Hats" + itemOrder, 1);
		PlayerPrefs.SetInt("Custom_HatsInit", itemOrder);
		isCostumes = false;
		PlayerPrefs.SetInt("Custom_IsCostumesHatsInit", 0);
		LevelManager.levelManager.GetBoostValue();
		
		// Must be set before Init, since Init copies itemInit back into itemOrder.
		itemInit = itemOrder;
		Init();
		
		AnimationManager.animationManager.PurchaseDressing();
	}

	private void ItemFree()
	{
		IDManager.customName = "Hats";
	}

	// -------------------------------------------------------------------------
	
	public void Destroy()
	{
		// Clears the texture and unloads unused assets only when a hat instance exists.
		if(prefab != null)
		{
			NGUITools.Destroy(prefab);
			prefab = null;
			CharacterManager.characterManager.hats.SetTexture ("_MainTex", null);
			Resources.UnloadUnusedAssets();
		}
	}
	
	private void Show()
	{
		// Index 0 loads nothing, so only the widgets are refreshed.
		if(itemOrder != 0)
		{
			prefab = NGUITools.AddChild(parent, Resources.Load("Character/Hats/Hats_" + itemOrder) as GameObject);

			CharacterManager.characterManager.hats.SetTexture ("_MainTex", Resources.Load ("Character/Hats/Textures/Hats_" + itemOrder, typeof(Texture2D)) as Texture2D);
		}

		// Runs for every index, including 0.
		Custom.custom.dressingHairs.BlendShape();

		// Not owned: the branch sets up the shop widgets; the else branch sets up the owned view.
		if (PlayerPrefs.GetInt("Custom_Hats" + itemOrder) == 0)
		{
			// At most one warning shows: gift first, then missing coins, then missing diamonds.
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
				// The missing-diamond case also tags IDManager's checkMoney.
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
			
			// Price label follows the priceCoin convention: gift text, diamond price or coin
			// price.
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

				// The new badge needs the island unlocked, the Notifs_Hats flag at 1 and either an
				// owned sticker or no sticker.
				if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Hats" + itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0))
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
					// The only place this label is written; OpenUnlockMenu copies it.
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}

				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Hats" + itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0))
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
			
			// A sticker requirement overrides the price shown: it reads free, and a lock shows
			// while the sticker is missing.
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
			
			// Leaves the boost panel up while the purchase animation is still playing.
			if(!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			
			// The on button shows only for the equipped, nonzero hat; any other owned hat, or
			// index 0, shows off.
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
