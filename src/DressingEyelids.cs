/*
 * Manages the eyelid texture on the character's skin material, with the same buy, unlock and equip
 * flow as DressingEars but no spawned object. The static itemOrder selects the item shown and
 * itemInit the equipped one, which Awake reads from Custom_EyelidsInit; index 0 means no eyelids.
 * Show writes the texture into the skin's _Eyelid property and fills the shared Custom UI, after
 * Destroy has cleared that property. Purchase, Unlock and the two menu methods share priceUnlock,
 * and ItemPurchased saves the choice and redraws through Init.
 */
using UnityEngine;

public class DressingEyelids : MonoBehaviour
{
	/// <summary>
	/// Shared selection that indexes every per-item array below, so each array needs an entry for
	/// every index the UI can set, including 0.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped index, persisted under Custom_EyelidsInit; 0 leaves the _Eyelid slot empty.
	/// </summary>
	public static int itemInit;
	/// <summary>
	/// Diamond cost stored by the last menu opened and charged by Unlock.
	/// </summary>
	private int priceUnlock;
	/// <summary>
	/// A coin price below 0 means a gift, and exactly 0 means the diamond price applies.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	public int[] levelRequired;
	/// <summary>
	/// Sticker number that must be collected before the item is offered, 0 for none.
	/// </summary>
	public int[] surprise;
	/// <summary>
	/// A nonzero island number replaces the levelRequired check.
	/// </summary>
	public int[] islandRequired;
	/// <summary>
	/// Added once to Level_Boost, on first purchase.
	/// </summary>
	public float[] levelBoost;
	private void Awake()
	{
		// A missing key reads as 0, so no eyelids are applied.
		DressingEyelids.itemInit = PlayerPrefs.GetInt("Custom_EyelidsInit");
	}
	public void Start()
	{
		// There is nothing to spawn, so the saved texture goes straight onto the skin material.
		if (DressingEyelids.itemInit != 0)
		{
			CharacterManager.characterManager.skin.SetTexture("_Eyelid", Resources.Load("Character/Eyelids/Eyelids_" + DressingEyelids.itemInit, typeof(Texture2D)) as Texture2D);
		}
	}
	public void Init()
	{
		// Destroy clears the slot and unloads unused assets, then Show reapplies the equipped
		// texture.
		DressingEyelids.itemOrder = DressingEyelids.itemInit;
		this.Destroy();
		this.Show();
	}
	public void Preview()
	{
		// Shows the index already placed in itemOrder; nothing is saved.
		this.Destroy();
		this.Show();
	}
	public void Purchase()
	{
		// Order of checks: owned, island locked, gate passed, otherwise the level is too low.
		if (PlayerPrefs.GetInt("Custom_Eyelids" + DressingEyelids.itemOrder) == 1)
		{
			this.ItemPurchased();
		}
		else if (this.islandRequired[DressingEyelids.itemOrder] != 0 && PlayerPrefs.GetInt("Island" + this.islandRequired[DressingEyelids.itemOrder]) == 0)
		{
			this.OpenUnlockMenu();
		}
		else if (this.islandRequired[DressingEyelids.itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingEyelids.itemOrder])
		{
			if (this.priceCoin[DressingEyelids.itemOrder] < 0)
			{
				// Gift item: this branch only records Eyelids as customName.
				this.ItemFree();
			}
			else if (Loader.loader.coins < this.priceCoin[DressingEyelids.itemOrder] && this.priceCoin[DressingEyelids.itemOrder] != 0)
			{
				// Marks that the coming diamond unlock should also spend the coins held.
				Custom.custom.completeCoins = true;
				this.OpenNoCoinsMenu();
			}
			else if (Loader.loader.coins >= this.priceCoin[DressingEyelids.itemOrder] && this.priceCoin[DressingEyelids.itemOrder] != 0)
			{
				// The coins cover the price, so Loader takes the amount and the item is granted.
				Loader.loader.coinsSubstract = this.priceCoin[DressingEyelids.itemOrder];
				Loader.loader.CoinsImmediate();
				this.ItemPurchased();
			}
			else if (Loader.loader.diamonds >= this.priceDiamond[DressingEyelids.itemOrder])
			{
				Loader.loader.diamondsSubstract = this.priceDiamond[DressingEyelids.itemOrder];
				Loader.loader.DiamondsImmediate();
				this.ItemPurchased();
			}
		}
		else
		{
			this.OpenUnlockMenu();
		}
	}
	public void Unlock()
	{
		// priceUnlock comes from OpenUnlockMenu or OpenNoCoinsMenu, whichever ran last.
		if (Loader.loader.diamonds >= this.priceUnlock)
		{
			Loader.loader.diamondsSubstract = this.priceUnlock;
			Loader.loader.DiamondsImmediate();
			this.ItemPurchased();
			if (Custom.custom.completeCoins)
			{
				Custom.custom.completeCoins = false;
				// Diamonds paid the shortfall, so the coins held are spent too; clearing the flag
				// keeps this from applying to a later unlock.
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}
	public void ButtonOff()
	{
		// Saving index 0 as equipped makes Show leave _Eyelid empty.
		DressingEyelids.itemOrder = 0;
		this.ItemPurchased();
	}
	public void OpenUnlockMenu()
	{
		// Island gate: the lock check is handed to IDManager with Custom's itemIsland, then
		// Custom.ItemInit is called.
		if (this.islandRequired[DressingEyelids.itemOrder] != 0)
		{
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
		}
		else
		{
			if (this.priceCoin[DressingEyelids.itemOrder] != 0)
			{
				// Example: 450 coins gives (int)(450 * 0.03 + 1) = (int)14.5 = 14 diamonds; 10
				// diamonds gives (int)15 = 15.
				this.priceUnlock = (int)(this.priceCoin[DressingEyelids.itemOrder] * 0.03f + 1f);
			}
			else
			{
				this.priceUnlock = (int)(this.priceDiamond[DressingEyelids.itemOrder] * 1.5f);
			}
			// UnlockCustom is set here; CompleteCustom and GemsCustom come from OpenNoCoinsMenu
			// and Show.
			IDManager.idManager.checkMoney = "UnlockCustom";
			NGUITools.SetActive(Custom.custom.unlockIsland, false);
			NGUITools.SetActive(Custom.custom.unlockLevel, true);
			if (Loader.loader.diamonds < this.priceUnlock)
			{
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, true);
			}
			else
			{
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, false);
			}
			// Reuses the level text Show left in levelRequiredLabel.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = this.priceUnlock.ToString("#,##0");
		}
	}
	public void OpenNoCoinsMenu()
	{
		// Price 450 with 120 coins: (int)(330 / 50 + 1) = (int)7.6 = 7 diamonds.
		this.priceUnlock = (int)((this.priceCoin[DressingEyelids.itemOrder] - Loader.loader.coins) / 50f + 1f);
		IDManager.idManager.checkMoney = "CompleteCustom";
		if (Loader.loader.diamonds < this.priceUnlock)
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
		}
		else
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
		}
		Custom.custom.unlockMenuNoCoinsLabel.text = this.priceUnlock.ToString("#,##0");
	}
	public void ItemPurchased()
	{
		NGUITools.SetActive(Custom.custom.surprise, false);
		// The owned flag is checked here and set only below, so the analytics call, fashion count
		// and boost happen once per item.
		if (PlayerPrefs.GetInt("Custom_Eyelids" + DressingEyelids.itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + DressingEyelids.itemOrder);
			PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);
			// Saves LevelManager.boost plus this item's boost; GetBoostValue runs after all the
			// writes.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + this.levelBoost[DressingEyelids.itemOrder]);
			if (this.levelBoost[DressingEyelids.itemOrder] != 0f)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt("Custom_Eyelids" + DressingEyelids.itemOrder, 1);
		// Owning and equipping happen together: the index is saved as equipped and copied to
		// itemInit before Init redraws.
		PlayerPrefs.SetInt("Custom_EyelidsInit", DressingEyelids.itemOrder);
		LevelManager.levelManager.GetBoostValue();
		DressingEyelids.itemInit = DressingEyelids.itemOrder;
		this.Init();
		AnimationManager.animationManager.PurchaseDressing();
	}
	private void ItemFree()
	{
		IDManager.customName = "Eyelids";
	}
	private void Destroy()
	{
		// Clears and unloads only when a texture is set, so an empty slot skips the unload call.
		if (CharacterManager.characterManager.skin.GetTexture("_Eyelid") != null)
		{
			CharacterManager.characterManager.skin.SetTexture("_Eyelid", null);
			Resources.UnloadUnusedAssets();
		}
	}
	private void Show()
	{
		// Index 0 leaves the slot empty, as Destroy left it.
		if (DressingEyelids.itemOrder != 0)
		{
			CharacterManager.characterManager.skin.SetTexture("_Eyelid", Resources.Load("Character/Eyelids/Eyelids_" + DressingEyelids.itemOrder, typeof(Texture2D)) as Texture2D);
		}
		// Not owned: configures price and locks; owned items take the else branch at the end.
		if (PlayerPrefs.GetInt("Custom_Eyelids" + DressingEyelids.itemOrder) == 0)
		{
			// Notice priority: gift, then coin shortfall, then diamond shortfall, which also sets
			// checkMoney to GemsCustom.
			if (this.priceCoin[DressingEyelids.itemOrder] < 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
			}
			else if (Loader.loader.coins < this.priceCoin[DressingEyelids.itemOrder] && this.priceCoin[DressingEyelids.itemOrder] != 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			else if (Loader.loader.diamonds < this.priceDiamond[DressingEyelids.itemOrder])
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
			if (this.levelBoost[DressingEyelids.itemOrder] != 0f)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + this.levelBoost[DressingEyelids.itemOrder].ToString();
			}
			else
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// Gratuit text for a negative price, the diamond amount for 0, the coin amount
			// otherwise.
			if (this.priceCoin[DressingEyelids.itemOrder] < 0)
			{
				Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}
			else if (this.priceCoin[DressingEyelids.itemOrder] == 0)
			{
				Custom.custom.priceLabel.text = this.priceDiamond[DressingEyelids.itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			else
			{
				Custom.custom.priceLabel.text = this.priceCoin[DressingEyelids.itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			// itemNew shows only when the island gate is met, Notifs_Eyelids<index> is 1, and the
			// sticker is collected or not required.
			if (this.islandRequired[DressingEyelids.itemOrder] != 0)
			{
				if (PlayerPrefs.GetInt("Island" + this.islandRequired[DressingEyelids.itemOrder]) == 1)
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
				}
				if (PlayerPrefs.GetInt("Island" + this.islandRequired[DressingEyelids.itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Eyelids" + DressingEyelids.itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingEyelids.itemOrder]) == 1 || this.surprise[DressingEyelids.itemOrder] == 0))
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
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingEyelids.itemOrder])
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					// Stored for OpenUnlockMenu to copy into the unlock menu.
					Custom.custom.levelRequiredLabel.text = this.levelRequired[DressingEyelids.itemOrder].ToString();
				}
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingEyelids.itemOrder] && PlayerPrefs.GetInt("Notifs_Eyelids" + DressingEyelids.itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingEyelids.itemOrder]) == 1 || this.surprise[DressingEyelids.itemOrder] == 0))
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
			// Sticker gating overrides the price display: collected shows the Gratuit text,
			// uncollected shows the lock and the mission number.
			if (this.surprise[DressingEyelids.itemOrder] == 0)
			{
				NGUITools.SetActive(Custom.custom.surprise, false);
			}
			else if (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingEyelids.itemOrder]) == 1)
			{
				NGUITools.SetActive(Custom.custom.surprise, false);
				Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
			}
			else
			{
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = true;
				NGUITools.SetActive(Custom.custom.surprise, true);
				Custom.custom.missionNumberLabel.text = this.surprise[DressingEyelids.itemOrder].ToString();
				Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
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
			Custom.custom.giftIcon.enabled = false;
			NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive(Custom.custom.customNoDiamond, false);
			NGUITools.SetActive(Custom.custom.customNoCoin, false);
			NGUITools.SetActive(Custom.custom.customGift, false);
			// Not hidden while the boost animation plays, because ItemPurchased starts it and then
			// redraws through Init.
			if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// onButton appears only for the equipped nonzero item; index 0 and owned but
			// unequipped items show offButton.
			if (DressingEyelids.itemOrder == DressingEyelids.itemInit && DressingEyelids.itemOrder != 0)
			{
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}
			else if (DressingEyelids.itemOrder == 0)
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
}
