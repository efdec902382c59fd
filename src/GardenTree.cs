/*
 * Runs a buy-and-equip flow for one slot of garden tree items. Every per-item array is indexed by
 * the static itemOrder, and ownership is kept in PlayerPrefs keys built from that index. Init
 * reads the saved equipped index, removes the current model and calls Show, which instantiates the
 * model and sets the price, lock and button widgets on the shared Custom panel. Purchase checks
 * the island or level requirement, then coins or diamonds. It routes to an unlock menu, a no-coins
 * menu or ItemPurchased, which saves ownership and the equipped index and ends by calling Init
 * again.
 */
using UnityEngine;

public class GardenTree : MonoBehaviour
{
	/// <summary>
	/// Static, so every GardenTree instance shares the index being viewed. Preview, Purchase and
	/// the menus act on whatever value it holds, so it must be set first and must stay within the
	/// bounds of every per-item array.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped index as last read from Custom_TreeInit by Init. Show compares it with itemOrder to
	/// decide which button an owned item gets.
	/// </summary>
	private int itemInit;
	public GameObject Parent;
	private GameObject Prefab;
	/// <summary>
	/// A negative coin price marks a gift item. A coin price of zero means the item is priced by
	/// priceDiamond instead. A positive value is charged in coins.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Set by OpenUnlockMenu or OpenNoCoinsMenu and later charged by Unlock, so Unlock charges the
	/// right amount only after one of those menus has run for the current item.
	/// </summary>
	private int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	/// <summary>
	/// Zero means the item is gated by player level. Any other value names an island whose Island
	/// key must be 1 in PlayerPrefs.
	/// </summary>
	public int[] islandRequired;

	/// <summary>
	/// Builds the model only when none exists, and uses the saved equipped index rather than
	/// itemOrder, so repeated calls do not stack copies.
	/// </summary>
	public void Create()
	{
		if (Prefab == null)
		{
			Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Tree/Tree_" + PlayerPrefs.GetInt("Custom_TreeInit")) as GameObject);
		}
	}

	/// <summary>
	/// Resyncs itemOrder with the saved equipped item, which discards any previewed index, then
	/// rebuilds the model and the panel.
	/// </summary>
	public void Init()
	{
		itemInit = PlayerPrefs.GetInt("Custom_TreeInit");
		itemOrder = itemInit;
		Destroy();
		Show();
	}

	/// <summary>
	/// Rebuilds for the current itemOrder without writing any saved data, so a browsed item can be
	/// shown before it is bought.
	/// </summary>
	public void Preview()
	{
		Destroy();
		Show();
	}

	public void Purchase()
	{
		// An item that is already owned skips every check and is just equipped through
		// ItemPurchased.
		if (PlayerPrefs.GetInt("Custom_Tree" + itemOrder) != 1)
		{
			// A locked island wins over the level check. When an island is required and unlocked,
			// the level requirement is ignored. int.Parse throws if the level label does not hold
			// a whole number.
			if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
			{
				OpenUnlockMenu();
			}
			else if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
			{
				// The gift case only records the name through ItemFree. Nothing is charged or
				// saved here.
				if (priceCoin[itemOrder] < 0)
				{
					ItemFree();
				}
				else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
				{
					// The completeCoins flag tells Unlock that the diamond top-up should also take
					// the player's remaining coins.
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
	/// Charges priceUnlock in diamonds and grants the item, and does nothing when diamonds are
	/// short. After the no-coins menu, it also deducts every current coin and clears the flag.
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
	/// Equips index zero through the normal purchase bookkeeping. Show then hides both the on and
	/// off buttons for that index.
	/// </summary>
	public void ButtonOff()
	{
		itemOrder = 0;
		ItemPurchased();
	}

	public void OpenUnlockMenu()
	{
		// Island-gated items go to the island unlock flow and leave priceUnlock unchanged.
		if (islandRequired[itemOrder] != 0)
		{
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
			return;
		}
		// The unlock cost is 3 percent of the coin price plus one, truncated, so 250 coins gives
		// 7.5 + 1 = 8.5, which becomes 8. A diamond-priced item costs 1.5 times its price, so 7
		// diamonds gives 10.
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
		// Copies the label text that Show wrote for this item, so Show must have run for the same
		// itemOrder first.
		Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
		Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
	}

	public void OpenNoCoinsMenu()
	{
		// Diamonds cover the shortfall at 50 coins each, plus one, truncated. A 1,000-coin item
		// with 380 coins on hand gives 620 / 50 + 1 = 13.4, which becomes 13.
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
	/// Checking the owned flag before writing it means analytics, the homeDesigner counter and the
	/// boost run only the first time; re-equipping skips them.
	/// </summary>
	public void ItemPurchased()
	{
		AnimationManager.animationManager.isDecoGarden = true;
		if (PlayerPrefs.GetInt("Custom_Tree" + itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
			// Adds this item's boost to the current total and stores it before GetBoostValue is
			// called below.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if (levelBoost[itemOrder] != 0f)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt("Custom_Tree" + itemOrder, 1);
		// Init reads this key back, so after the redraw itemInit equals itemOrder and the item
		// shows as equipped.
		PlayerPrefs.SetInt("Custom_TreeInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Tree" + itemOrder, 1);
		LevelManager.levelManager.GetBoostValue();
		Init();
	}

	/// <summary>
	/// Only records the category name in IDManager.customName; the item is not marked owned here.
	/// </summary>
	private void ItemFree()
	{
		IDManager.customName = "GardenTree";
	}

	public void Destroy()
	{
		// Unloading after the destroy lets assets used by the removed model be released once
		// nothing else references them.
		NGUITools.Destroy(Prefab);
		Resources.UnloadUnusedAssets();
	}

	private void Show()
	{
		// The model is loaded by index, so a Garden/Tree/Tree_N resource is expected for every
		// index in use.
		Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Tree/Tree_" + itemOrder) as GameObject);
		if (PlayerPrefs.GetInt("Custom_Tree" + itemOrder) == 0)
		{
			// Badge priority is gift, then coin shortfall, then diamond shortfall. A coin-priced
			// item the player can afford still reaches the diamond comparison.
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
			// The "#,##0" format adds group separators, so 12500 shows as 12,500 under a culture
			// that groups with commas.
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
			// Uses the same rule as Purchase: the island flag when an island is required,
			// otherwise the player level. itemNew appears only when that requirement is met and
			// Notifs_Tree for the item is 1.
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
				if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Tree" + itemOrder) == 1)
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
					// Written only when the level is too low; this is the text OpenUnlockMenu
					// later copies.
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Tree" + itemOrder) == 1)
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
			NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive(Custom.custom.customNoDiamond, false);
			NGUITools.SetActive(Custom.custom.customNoCoin, false);
			NGUITools.SetActive(Custom.custom.customGift, false);
			if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// Among owned items, the equipped nonzero index gets the on button, index zero gets
			// neither, and any other owned item gets the off button.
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
