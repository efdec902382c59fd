/*
 * Runs the buy-and-equip flow for the home bath slot, with the same pricing, unlock and redraw
 * logic as GardenTree. Each item has two models, a main one under Parent and a shower piece under
 * ParentShower, loaded from parallel resource paths with the same index. The static itemOrder
 * selects the item in every per-item array and in the Custom_Bath and Notifs_Bath PlayerPrefs
 * keys. ItemPurchased saves ownership and the equipped index, then calls Init, which reloads that
 * index and redraws both models and the shared Custom panel.
 */
using UnityEngine;

public class HomeBath : MonoBehaviour
{
	/// <summary>
	/// Shared across all HomeBath instances. It indexes priceCoin, priceDiamond, levelRequired,
	/// levelBoost and islandRequired together, so it must be valid for all of them before Preview
	/// or Purchase runs.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Holds the saved equipped index from Init. The owned branch of Show compares against it to
	/// choose the on or off button.
	/// </summary>
	private int itemInit;
	public GameObject Parent;
	/// <summary>
	/// Parent for the shower model, which is kept separately from the main model under Parent.
	/// </summary>
	public GameObject ParentShower;
	private GameObject Prefab;
	private GameObject PrefabShower;
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Written by the two menu methods and charged by Unlock, so it carries the cost of whichever
	/// menu opened last.
	/// </summary>
	private int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	public int[] islandRequired;

	/// <summary>
	/// Creates both models only when the main one is missing. Both come from Custom_BathInit, so
	/// they always match each other.
	/// </summary>
	public void Create()
	{
		if (Prefab == null)
		{
			Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Bath/Bath_" + PlayerPrefs.GetInt("Custom_BathInit")) as GameObject);
			PrefabShower = NGUITools.AddChild(ParentShower, Resources.Load("Home/Bath/Shower/Bath_" + PlayerPrefs.GetInt("Custom_BathInit")) as GameObject);
		}
	}

	/// <summary>
	/// Overwrites any previewed itemOrder with the saved equipped index before rebuilding.
	/// </summary>
	public void Init()
	{
		itemInit = PlayerPrefs.GetInt("Custom_BathInit");
		itemOrder = itemInit;
		Destroy();
		Show();
	}

	/// <summary>
	/// Redraws for the browsed itemOrder; nothing is saved.
	/// </summary>
	public void Preview()
	{
		Destroy();
		Show();
	}

	public void Purchase()
	{
		// For an owned item, Purchase simply re-equips it.
		if (PlayerPrefs.GetInt("Custom_Bath" + itemOrder) != 1)
		{
			// An unmet island requirement opens the island flow. A met island requirement bypasses
			// levelRequired. A level too low falls to the else branch below.
			if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
			{
				OpenUnlockMenu();
			}
			else if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
			{
				// A negative coin price is the gift case. ItemFree only records the name, so
				// nothing is marked owned on this path.
				if (priceCoin[itemOrder] < 0)
				{
					ItemFree();
				}
				else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
				{
					// Raised so that a later Unlock also spends every remaining coin.
					Custom.custom.completeCoins = true;
					OpenNoCoinsMenu();
				}
				else if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
				{
					Loader.loader.coinsSubstract = priceCoin[itemOrder];
					Loader.loader.CoinsImmediate();
					ItemPurchased();
				}
				else if (Loader.loader.diamonds >= priceDiamond[itemOrder])
				{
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
			ItemPurchased();
		}
	}

	/// <summary>
	/// Grants the item only if diamonds cover priceUnlock. When completeCoins is set, the remaining
	/// coins are deducted afterward and the flag is cleared.
	/// </summary>
	public void Unlock()
	{
		if (Loader.loader.diamonds >= priceUnlock)
		{
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();
			if (Custom.custom.completeCoins)
			{
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}

	/// <summary>
	/// Equips index zero using the same bookkeeping as a purchase, so index zero is recorded as
	/// owned.
	/// </summary>
	public void ButtonOff()
	{
		itemOrder = 0;
		ItemPurchased();
	}

	public void OpenUnlockMenu()
	{
		// Island-gated items hand off to IDManager and reinitialize the Custom panel without
		// computing a diamond price.
		if (islandRequired[itemOrder] != 0)
		{
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
			return;
		}
		// For example, a 250-coin item costs (int)(7.5 + 1) = 8 diamonds to unlock, and a
		// 7-diamond item costs (int)10.5 = 10.
		if (priceCoin[itemOrder] != 0)
		{
			priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1f);
		}
		else
		{
			priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
		}
		IDManager.idManager.checkMoney = "UnlockCustom";
		NGUITools.SetActive(Custom.custom.unlockIsland, false);
		NGUITools.SetActive(Custom.custom.unlockLevel, true);
		if (Loader.loader.diamonds < priceUnlock)
		{
			NGUITools.SetActive(Custom.custom.unlockNoDiamond, true);
		}
		else
		{
			NGUITools.SetActive(Custom.custom.unlockNoDiamond, false);
		}
		// Relies on Show having set levelRequiredLabel for this same item.
		Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
		Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
	}

	public void OpenNoCoinsMenu()
	{
		// A 1,000-coin item with 380 coins on hand needs (int)(620 / 50 + 1) = (int)13.4 = 13
		// diamonds to complete.
		priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins) / 50f + 1f);
		IDManager.idManager.checkMoney = "CompleteCustom";
		if (Loader.loader.diamonds < priceUnlock)
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
		}
		else
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
		}
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");
	}

	/// <summary>
	/// Sets isDecoHome where GardenTree sets isDecoGarden. The first-time block runs only while
	/// Custom_Bath for this index is still 0.
	/// </summary>
	public void ItemPurchased()
	{
		AnimationManager.animationManager.isDecoHome = true;
		if (PlayerPrefs.GetInt("Custom_Bath" + itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
			// The new boost total is stored before GetBoostValue is called below.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if (levelBoost[itemOrder] != 0f)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt("Custom_Bath" + itemOrder, 1);
		// Storing the index here makes Init pick this item as equipped.
		PlayerPrefs.SetInt("Custom_BathInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Bath" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue();
		Init();
	}

	private void ItemFree()
	{
		IDManager.customName = "HomeBath";
	}

	/// <summary>
	/// Removes both the main and shower models before unloading unused assets, so neither copy
	/// survives a redraw.
	/// </summary>
	public void Destroy()
	{
		NGUITools.Destroy(Prefab);
		NGUITools.Destroy(PrefabShower);
		Resources.UnloadUnusedAssets();
	}

	private void Show()
	{
		// Both models are loaded from the same index, so Home/Bath/Bath_N and
		// Home/Bath/Shower/Bath_N are expected as a pair.
		Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Bath/Bath_" + itemOrder) as GameObject);
		PrefabShower = NGUITools.AddChild(ParentShower, Resources.Load("Home/Bath/Shower/Bath_" + itemOrder) as GameObject);
		if (PlayerPrefs.GetInt("Custom_Bath" + itemOrder) == 0)
		{
			// The gift badge is checked first, then a coin shortfall, then a diamond shortfall;
			// only the diamond shortfall sets checkMoney to GemsCustom.
			if (priceCoin[itemOrder] < 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
			}
			else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			else if (Loader.loader.diamonds < priceDiamond[itemOrder])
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
			if (levelBoost[itemOrder] != 0f)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder];
			}
			else if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// Negative prices show the localized Gratuit text with a gift icon. Zero shows the
			// diamond price, and positive shows the coin price.
			if (priceCoin[itemOrder] < 0)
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
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			// When an island is required, only its Island flag decides the requirement button;
			// levelRequiredLabel is left unchanged in that case.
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
				if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Bath" + itemOrder) == 1)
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
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				// The new marker needs both the level requirement and a Notifs_Bath value of 1.
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Bath" + itemOrder) == 1)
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
			// An owned item hides every shop widget and keeps only the on or off toggle below.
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
			if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// The equipped nonzero item shows on, index zero shows neither, and other owned items
			// show off.
			if (itemOrder == itemInit && itemOrder != 0)
			{
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}
			else if (itemOrder == 0)
			{
				NGUITools.SetActive(Custom.custom.onButton, false);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}
			else
			{
				NGUITools.SetActive(Custom.custom.onButton, false);
				NGUITools.SetActive(Custom.custom.offButton, true);
			}
		}
	}
}
