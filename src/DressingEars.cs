/*
 * Manages the ear accessory on the dressing screen. It previews an ear item by index, shows that
 * item's price, lock and ownership state in the shared Custom UI, and buys, unlocks or equips it.
 * The static itemOrder holds the item being shown, and itemInit holds the equipped one, which
 * Awake reads from PlayerPrefs; index 0 means no ears. Init and Preview run Destroy then Show, so
 * the spawned prefab and the ear texture are swapped together, and ItemPurchased reaches them
 * through Init. Purchase routes to an immediate buy, the no-coins menu or the unlock menu, and
 * Unlock charges the diamond price those menus stored.
 */
using UnityEngine;

public class DressingEars : MonoBehaviour
{
	/// <summary>
	/// Index of the item being previewed or acted on. It is static, so every instance and every
	/// method reads the same selection. Every per-item array is indexed by it, so each array needs
	/// an entry for every index the UI can set, including 0.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Index of the equipped ears, loaded in Awake from Custom_EarsInit and rewritten by
	/// ItemPurchased; 0 means none.
	/// </summary>
	public static int itemInit;
	/// <summary>
	/// Diamond price stored by OpenUnlockMenu or OpenNoCoinsMenu; Unlock charges whichever value
	/// was written last.
	/// </summary>
	private int priceUnlock;
	/// <summary>
	/// Static, so a single spawned ear object is tracked across instances; it is null while no ears
	/// are shown.
	/// </summary>
	public static GameObject prefab;
	/// <summary>
	/// A negative coin price marks a gift item, and a coin price of exactly 0 means the
	/// priceDiamond entry is charged instead.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	public int[] levelRequired;
	/// <summary>
	/// Sticker number gating the item, 0 for none; a nonzero entry whose Sticker&lt;n&gt; key is
	/// not 1 makes Show draw the item as locked.
	/// </summary>
	public int[] surprise;
	/// <summary>
	/// Island number gating the item, 0 for none; when it is nonzero, Purchase and Show ignore the
	/// levelRequired entry.
	/// </summary>
	public int[] islandRequired;
	/// <summary>
	/// Added to the saved Level_Boost only the first time an item is bought.
	/// </summary>
	public float[] levelBoost;
	public GameObject parent;
	private void Awake()
	{
		// Runs before Start, so itemInit is ready when Start spawns the saved ears; a missing key
		// reads as 0 and leaves the character without ears.
		itemInit = PlayerPrefs.GetInt("Custom_EarsInit");
	}
	public void Start()
	{
		// Because prefab is static, this null check stops a second instance from spawning another
		// ear object.
		if (prefab == null && itemInit != 0)
		{
			// Prefab and texture are both loaded by index from paths ending in Ears_<index>, and
			// the texture goes into the _MainTex slot of the character's ears material.
			prefab = NGUITools.AddChild(this.parent, Resources.Load("Character/Ears/Ears_" + itemInit) as GameObject);
			CharacterManager.characterManager.ears.SetTexture("_MainTex", Resources.Load("Character/Ears/Textures/Ears_" + itemInit, typeof(Texture2D)) as Texture2D);
		}
	}
	public void Init()
	{
		// Resets the preview to the equipped item. Destroy must come before Show, because Show
		// overwrites the static prefab reference and the old ear object would otherwise stay in
		// the scene.
		DressingEars.itemOrder = DressingEars.itemInit;
		this.Destroy();
		this.Show();
	}
	public void Preview()
	{
		// Redraws whatever index the caller placed in itemOrder, leaving the equipped item
		// unchanged.
		this.Destroy();
		this.Show();
	}
	public void Purchase()
	{
		// Checks run in priority order: an owned item is simply equipped again, a locked island
		// opens the unlock path, and only then are the level and prices considered.
		if (PlayerPrefs.GetInt("Custom_Ears" + DressingEars.itemOrder) == 1)
		{
			this.ItemPurchased();
		}
		else if (this.islandRequired[DressingEars.itemOrder] != 0 && PlayerPrefs.GetInt("Island" + this.islandRequired[DressingEars.itemOrder]) == 0)
		{
			this.OpenUnlockMenu();
		}
		else if (this.islandRequired[DressingEars.itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingEars.itemOrder])
		{
			if (this.priceCoin[DressingEars.itemOrder] < 0)
			{
				// Negative coin price means a gift item, and this branch only sets
				// IDManager.customName.
				this.ItemFree();
			}
			else if (Loader.loader.coins < this.priceCoin[DressingEars.itemOrder] && this.priceCoin[DressingEars.itemOrder] != 0)
			{
				// Unlock reads this flag so that a diamond top-up also spends the coins the player
				// does hold.
				Custom.custom.completeCoins = true;
				this.OpenNoCoinsMenu();
			}
			else if (Loader.loader.coins >= this.priceCoin[DressingEars.itemOrder] && this.priceCoin[DressingEars.itemOrder] != 0)
			{
				// The cost is handed to Loader through coinsSubstract and applied by
				// CoinsImmediate before the item is granted.
				Loader.loader.coinsSubstract = this.priceCoin[DressingEars.itemOrder];
				Loader.loader.CoinsImmediate();
				this.ItemPurchased();
			}
			else if (Loader.loader.diamonds >= this.priceDiamond[DressingEars.itemOrder])
			{
				Loader.loader.diamondsSubstract = this.priceDiamond[DressingEars.itemOrder];
				Loader.loader.DiamondsImmediate();
				this.ItemPurchased();
			}
		}
		else
		{
			// Level too low and no island gate, so a diamond unlock is offered.
			this.OpenUnlockMenu();
		}
	}
	public void Unlock()
	{
		// If the diamond balance is below priceUnlock, the call does nothing.
		if (Loader.loader.diamonds >= this.priceUnlock)
		{
			Loader.loader.diamondsSubstract = this.priceUnlock;
			Loader.loader.DiamondsImmediate();
			this.ItemPurchased();
			if (Custom.custom.completeCoins)
			{
				Custom.custom.completeCoins = false;
				// After diamonds covered a coin shortfall, the whole remaining coin balance is
				// charged too, and the flag is cleared so a later unlock skips this step.
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}
	public void ButtonOff()
	{
		// Index 0 stands for no ears, so ItemPurchased saves 0 as equipped and its Init removes
		// the current ears.
		DressingEars.itemOrder = 0;
		this.ItemPurchased();
	}
	public void OpenUnlockMenu()
	{
		if (this.islandRequired[DressingEars.itemOrder] != 0)
		{
			// Island-gated items go to the island lock flow instead of getting a diamond price.
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
		}
		else
		{
			if (this.priceCoin[DressingEars.itemOrder] != 0)
			{
				// Truncating casts set the price. A 1250-coin item costs (int)(1250 * 0.03 + 1) =
				// (int)38.5 = 38 diamonds, and a 25-diamond item costs (int)(25 * 1.5) = (int)37.5
				// = 37.
				this.priceUnlock = (int)(this.priceCoin[DressingEars.itemOrder] * 0.03f + 1f);
			}
			else
			{
				this.priceUnlock = (int)(this.priceDiamond[DressingEars.itemOrder] * 1.5f);
			}
			// Sets IDManager.checkMoney to UnlockCustom; OpenNoCoinsMenu and Show set
			// CompleteCustom and GemsCustom in their own cases.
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
			// Copies the level text that Show last wrote into levelRequiredLabel.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = this.priceUnlock.ToString("#,##0");
		}
	}
	public void OpenNoCoinsMenu()
	{
		// One diamond per 50 missing coins, plus one, truncated. A price of 1000 with 380 coins
		// gives (int)(620 / 50 + 1) = (int)13.4 = 13.
		this.priceUnlock = (int)((this.priceCoin[DressingEars.itemOrder] - Loader.loader.coins) / 50f + 1f);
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
		// Analytics, the fashion counter and the boost run only the first time an item is bought,
		// because the owned flag is written after this check.
		if (PlayerPrefs.GetInt("Custom_Ears" + DressingEars.itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + DressingEars.itemOrder);
			PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);
			// Saves the current boost plus this item's boost; GetBoostValue is called after all
			// the PlayerPrefs writes below.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + this.levelBoost[DressingEars.itemOrder]);
			if (this.levelBoost[DressingEars.itemOrder] != 0f)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		PlayerPrefs.SetInt("Custom_Ears" + DressingEars.itemOrder, 1);
		// Buying or reselecting an item also equips it, in PlayerPrefs and in itemInit, before
		// Init redraws.
		PlayerPrefs.SetInt("Custom_EarsInit", DressingEars.itemOrder);
		LevelManager.levelManager.GetBoostValue();
		DressingEars.itemInit = DressingEars.itemOrder;
		this.Init();
		AnimationManager.animationManager.PurchaseDressing();
	}
	private void ItemFree()
	{
		IDManager.customName = "Ears";
	}
	public void Destroy()
	{
		if (DressingEars.prefab != null)
		{
			NGUITools.Destroy(DressingEars.prefab);
			DressingEars.prefab = null;
			// Clears the ear texture together with the object, then UnloadUnusedAssets lets
			// Resources release assets that are no longer referenced.
			CharacterManager.characterManager.ears.SetTexture("_MainTex", null);
			Resources.UnloadUnusedAssets();
		}
	}
	private void Show()
	{
		// Index 0 spawns nothing.
		if (DressingEars.itemOrder != 0)
		{
			DressingEars.prefab = NGUITools.AddChild(this.parent, Resources.Load("Character/Ears/Ears_" + DressingEars.itemOrder) as GameObject);
			CharacterManager.characterManager.ears.SetTexture("_MainTex", Resources.Load("Character/Ears/Textures/Ears_" + DressingEars.itemOrder, typeof(Texture2D)) as Texture2D);
		}
		// Unowned item: sets up the price, lock and badge UI. Owned items take the else branch at
		// the end.
		if (PlayerPrefs.GetInt("Custom_Ears" + DressingEars.itemOrder) == 0)
		{
			// Notice priority: gift for a negative price, no-coins when a coin price exceeds the
			// balance, otherwise no-diamonds when the diamond price does.
			if (this.priceCoin[DressingEars.itemOrder] < 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
			}
			else if (Loader.loader.coins < this.priceCoin[DressingEars.itemOrder] && this.priceCoin[DressingEars.itemOrder] != 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			else if (Loader.loader.diamonds < this.priceDiamond[DressingEars.itemOrder])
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
			if (this.levelBoost[DressingEars.itemOrder] != 0f)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + this.levelBoost[DressingEars.itemOrder].ToString();
			}
			else
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// Negative shows the Gratuit text with the gift icon, 0 shows the diamond price, and a
			// positive value shows the coin price, all with thousands separators.
			if (this.priceCoin[DressingEars.itemOrder] < 0)
			{
				Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}
			else if (this.priceCoin[DressingEars.itemOrder] == 0)
			{
				Custom.custom.priceLabel.text = this.priceDiamond[DressingEars.itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			else
			{
				Custom.custom.priceLabel.text = this.priceCoin[DressingEars.itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			// The gate is either the island or the level, never both. The itemNew badge needs the
			// gate met, Notifs_Ears<index> equal to 1, and the sticker collected or not required.
			if (this.islandRequired[DressingEars.itemOrder] != 0)
			{
				if (PlayerPrefs.GetInt("Island" + this.islandRequired[DressingEars.itemOrder]) == 1)
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
				}
				if (PlayerPrefs.GetInt("Island" + this.islandRequired[DressingEars.itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Ears" + DressingEars.itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingEars.itemOrder]) == 1 || this.surprise[DressingEars.itemOrder] == 0))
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
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingEars.itemOrder])
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					// OpenUnlockMenu later copies this label into the unlock menu.
					Custom.custom.levelRequiredLabel.text = this.levelRequired[DressingEars.itemOrder].ToString();
				}
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingEars.itemOrder] && PlayerPrefs.GetInt("Notifs_Ears" + DressingEars.itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingEars.itemOrder]) == 1 || this.surprise[DressingEars.itemOrder] == 0))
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
			// A collected sticker turns the price into the Gratuit text. An uncollected sticker
			// swaps the currency icon for the lock and shows the sticker number as the mission.
			if (this.surprise[DressingEars.itemOrder] == 0)
			{
				NGUITools.SetActive(Custom.custom.surprise, false);
			}
			else if (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingEars.itemOrder]) == 1)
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
				Custom.custom.missionNumberLabel.text = this.surprise[DressingEars.itemOrder].ToString();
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
			// Keeps the boost panel up while its purchase animation plays, since ItemPurchased
			// starts that animation and then redraws through Init.
			if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// The on button marks the equipped nonzero item; index 0 and owned but unequipped
			// items both show the off button.
			if (DressingEars.itemOrder == DressingEars.itemInit && DressingEars.itemOrder != 0)
			{
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}
			else if (DressingEars.itemOrder == 0)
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
