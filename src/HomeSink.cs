/*
 * Lets the player preview, buy, unlock and equip a sink from numbered slots, keeping ownership
 * flags and the equipped slot in PlayerPrefs and drawing the shop panel held by Custom.custom.
 * Init reads the saved slot, then Destroy and Show swap the instantiated prefab and refresh price,
 * requirement and on/off widgets. Purchase either records a gift, charges coins or diamonds, or
 * opens OpenUnlockMenu or OpenNoCoinsMenu, which leave a diamond price in priceUnlock for a later
 * Unlock call. Paid paths and Unlock end in ItemPurchased, which saves the slot and calls Init to
 * redraw.
 */
using UnityEngine;

public class HomeSink : MonoBehaviour
{

	/// <summary>
	/// Static, so every HomeSink instance shares it; all per-slot arrays below are indexed by it
	/// and must cover its value.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped slot copied from prefs in Init; Show compares itemOrder with it to pick the on or
	/// off button.
	/// </summary>
	int itemInit;

	public GameObject Parent;
	GameObject Prefab;

	/// <summary>
	/// Parallel per-slot tables: a negative coin price marks a gift, zero means the item is priced
	/// in diamonds, and an islandRequired of zero means the level requirement applies instead.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Set by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock; it stays 0 until one of them
	/// runs.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	public int[] islandRequired;

	// Create
	public void Create()
	{
		// Builds only when no prefab exists, from the saved slot rather than itemOrder, so
		// repeated calls don't stack copies.
		if(Prefab == null)
		{
			Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Sink/Sink_" + PlayerPrefs.GetInt("Custom_SinkInit")) as GameObject);
		}
	}

	// Init
	public void Init()
	{
		itemInit = PlayerPrefs.GetInt("Custom_SinkInit");
		itemOrder = itemInit;

		Destroy ();
		Show ();
	}

	// Preview
	public void Preview()
	{
		// Redraws the slot itemOrder holds at call time without reading prefs, so itemOrder must
		// be set first.
		Destroy ();
		Show ();
	}

	// Purchase
	public void Purchase()
	{
		// Owned items skip every check and are just equipped through ItemPurchased.
		if(PlayerPrefs.GetInt ("Custom_Sink" + itemOrder) != 1)
		{
			if(islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
			{
				OpenUnlockMenu ();
			}
			else
			{
				// A met island requirement skips the level test; otherwise the level is parsed
				// from the on-screen label, which throws if that text is not an integer.
				if(islandRequired[itemOrder] != 0 || int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
				{
					// Order matters: gift first, then a coin shortfall, then a coin charge; only a
					// zero coin price reaches the diamond test, and if diamonds fall short nothing
					// happens.
					if(priceCoin[itemOrder] < 0)
					{
						ItemFree ();
					}
					else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
					{
						// Tells Unlock to also take the remaining coins, since the diamonds only
						// cover the gap.
						Custom.custom.completeCoins = true;
						OpenNoCoinsMenu ();
					}
					else if(Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
					{
						Loader.loader.coinsSubstract = priceCoin[itemOrder];
						Loader.loader.CoinsImmediate ();
						ItemPurchased ();
					}
					else if(Loader.loader.diamonds >= priceDiamond[itemOrder])
					{
						Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
						Loader.loader.DiamondsImmediate ();
						ItemPurchased ();
					}
				}
				else
				{
					OpenUnlockMenu ();
				}
			}
		}
		else
		{
			ItemPurchased ();
		}
	}

	// Unlock
	public void Unlock()
	{
		// Charges whatever priceUnlock the last menu call left; with too few diamonds this does
		// nothing.
		if(Loader.loader.diamonds >= priceUnlock)
		{
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate ();
			ItemPurchased ();

			if(Custom.custom.completeCoins == true)
			{
				Custom.custom.completeCoins = false;
				// Example: price 1000 with 400 coins costs 13 diamonds, then all 400 coins.
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate ();
			}
		}
	}

	// ButtonOff
	public void ButtonOff()
	{
		// Equips slot 0 through the normal path, so 0 is saved and Show then shows neither on nor
		// off button.
		itemOrder = 0;
		ItemPurchased ();
	}

	// OpenUnlockMenu 
	public void OpenUnlockMenu()
	{
		if(islandRequired[itemOrder] != 0)
		{
			IDManager.idManager.IslandCheckLock (Custom.custom.itemIsland);
			Custom.custom.ItemInit ();
		}
		else
		{
			if(priceCoin[itemOrder] != 0)
			{
				// 3% of the coin price plus one, truncated: 1000 coins gives (int)31.0 = 31
				// diamonds.
				priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1f);
			}
			else
			{
				// 1.5 times the diamond price, truncated: 25 gives (int)37.5 = 37.
				priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
			}
			
			IDManager.idManager.checkMoney = "UnlockCustom";
			NGUITools.SetActive (Custom.custom.unlockIsland, false);
			NGUITools.SetActive (Custom.custom.unlockLevel, true);
			
			if(Loader.loader.diamonds < priceUnlock)
			{
				NGUITools.SetActive (Custom.custom.unlockNoDiamond, true);
			}
			else
			{
				NGUITools.SetActive (Custom.custom.unlockNoDiamond, false);
			}
			
			// Reuses the text Show wrote into levelRequiredLabel for this slot.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString ("#,##0");
		}	
	}

	// OpenNoCoinsMenu
	public void OpenNoCoinsMenu()
	{
		// One diamond per 50 missing coins, plus one, truncated: 1000 with 400 coins gives
		// (int)(600 / 50 + 1) = 13.
		priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins) / 50f + 1f);
		
		IDManager.idManager.checkMoney = "CompleteCustom";
		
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

	public void ItemPurchased()
	{
		AnimationManager.animationManager.isDecoHome = true;

		// Must run before the flag is set below: only a first purchase logs analytics, bumps
		// homeDesigner and adds this slot's boost to the saved Level_Boost.
		if(PlayerPrefs.GetInt ("Custom_Sink" + itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			
			PlayerPrefs.SetInt ("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if(levelBoost[itemOrder] != 0)
			{
				ActiveAnimation.Play (Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}

		// Marks owned and equipped, then LevelManager rereads the boost and Init redraws from the
		// saved slot.
		PlayerPrefs.SetInt ("Custom_Sink" + itemOrder, 1);
		PlayerPrefs.SetInt ("Custom_SinkInit", itemOrder);
		PlayerPrefs.SetInt ("Custom_Sink" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue ();
		Init ();
	}

	// ItemFree
	void ItemFree()
	{
		// Only records this component's name; it neither charges nor marks the item owned.
		IDManager.customName = "HomeSink";
	}

	// Destroy
	public void Destroy()
	{
		NGUITools.Destroy (Prefab);
		// Frees assets no longer referenced, such as the prefab just removed.
		Resources.UnloadUnusedAssets();
	}

	// Show
	void Show()
	{
		Prefab = NGUITools.AddChild (Parent, Resources.Load("Home/Sink/Sink_" + itemOrder) as GameObject);
		
		if(PlayerPrefs.GetInt ("Custom_Sink" + itemOrder) == 0)
		{
			// Badges follow the same order as Purchase: gift, coin shortfall, then diamond
			// shortfall.
			if(priceCoin[itemOrder] < 0)
			{
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, true);
			}
			else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
			{
				NGUITools.SetActive (Custom.custom.customNoCoin, true);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			}
			else if(Loader.loader.diamonds < priceDiamond[itemOrder])
			{
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, true);
				NGUITools.SetActive (Custom.custom.customGift, false);
				IDManager.idManager.checkMoney = "GemsCustom";
			}
			else
			{
				NGUITools.SetActive (Custom.custom.customNoCoin, false);
				NGUITools.SetActive (Custom.custom.customNoDiamond, false);
				NGUITools.SetActive (Custom.custom.customGift, false);
			}
			
			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive(Custom.custom.purchaseButton, true);
			
			// The boost menu is hidden only while its purchase animation is not playing, so a
			// fresh boost keeps animating.
			if(levelBoost[itemOrder] != 0)
			{
				NGUITools.SetActive (Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
			}
			else if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}
			
			// Label shows the localized gift text, the diamond price or the coin price, with
			// thousands separators.
			if(priceCoin[itemOrder] < 0)
			{
				Custom.custom.priceLabel.text = Localization.Get("Gratuit");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}
			else if(priceCoin[itemOrder] == 0)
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
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			
			// Requirement button and new badge follow the island flag when one is required, else
			// the parsed level against levelRequired.
			if(islandRequired[itemOrder] != 0)
			{
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
				{
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
				}
				
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt ("Notifs_Sink" + itemOrder) == 1)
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
				if(int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
				{
					NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive (Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				
				if(int.Parse (Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt ("Notifs_Sink" + itemOrder) == 1)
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
		}
		else
		{
			Custom.custom.subscriptionIcon.enabled = false;
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.priceLabel.enabled = false;
			NGUITools.SetActive(Custom.custom.purchaseButton, false);
			NGUITools.SetActive(Custom.custom.itemNew, false);
			
			Custom.custom.diamondIcon.enabled = false;
			Custom.custom.coinIcon.enabled = false;
			Custom.custom.giftIcon.enabled = false;
			NGUITools.SetActive (Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive (Custom.custom.customNoDiamond, false);
			NGUITools.SetActive (Custom.custom.customNoCoin, false);
			NGUITools.SetActive (Custom.custom.customGift, false);
			if(Custom.custom.levelBoostAnimation.isPlaying == false)
			{
				NGUITools.SetActive (Custom.custom.levelBoostMenu, false);
			}
			
			// Owned slots: on for the saved selection unless it is 0, nothing for slot 0, off for
			// any other owned slot being previewed.
			if(itemOrder == itemInit && itemOrder != 0)
			{
				NGUITools.SetActive (Custom.custom.onButton, true);
				NGUITools.SetActive (Custom.custom.offButton, false);
			}
			else if ( itemOrder == 0)
			{
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, false);
			}
			else
			{
				NGUITools.SetActive (Custom.custom.onButton, false);
				NGUITools.SetActive (Custom.custom.offButton, true);
			}
		}
	}
}
