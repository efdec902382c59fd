/*
 * Puts a collar on the character in the dressing screen and drives the shop panel for the selected
 * collar. Static fields hold the shared state: itemOrder is the collar being previewed, itemInit
 * is the equipped collar (saved under "Custom_CollarsInit"), prefab is the single spawned collar
 * and isCostumes stops the collar from being restored. Awake reads the saved choice, and Start
 * spawns it if no collar exists yet. Preview and Init swap the visible collar and refresh the
 * panel. Purchase either opens an unlock or no-coins menu (charged later by Unlock) or pays and
 * calls ItemPurchased, which saves the collar and equips it through Init.
 */
using UnityEngine;

public class DressingCollars : MonoBehaviour
{
	/// <summary>
	/// Index into every per-item array below; 0 means no collar, because Show spawns nothing for
	/// it.
	/// </summary>
	public static int itemOrder;
	public static int itemInit;
	/// <summary>
	/// Static, so all instances share one spawned collar, and Destroy can remove whatever any
	/// instance created.
	/// </summary>
	public static GameObject prefab;
	public GameObject parent;
	/// <summary>
	/// A negative price marks a free gift item, and 0 means the item is sold for priceDiamond
	/// instead.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Set by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock, so one of those must run
	/// before Unlock.
	/// </summary>
	private int priceUnlock;
	public int[] levelRequired;
	/// <summary>
	/// Nonzero values are sticker numbers; the item counts as earned once "Sticker"+n is 1 in
	/// PlayerPrefs.
	/// </summary>
	public int[] surprise;
	public float[] levelBoost;
	/// <summary>
	/// Nonzero means the item is gated by that island instead of by levelRequired.
	/// </summary>
	public int[] islandRequired;
	public static bool isCostumes;

	private void Awake()
	{
		// Runs before Start, so Start sees the saved collar and costume flag.
		DressingCollars.itemInit = PlayerPrefs.GetInt("Custom_CollarsInit");
		if (PlayerPrefs.GetInt("Custom_IsCostumesCollarsInit") == 0)
		{
			DressingCollars.isCostumes = false;
		}
		else
		{
			DressingCollars.isCostumes = true;
		}
	}

	public void Start()
	{
		// The null check stops a second collar from spawning when the static prefab already
		// exists.
		if (DressingCollars.itemInit != 0 && !DressingCollars.isCostumes && DressingCollars.prefab == null)
		{
			DressingCollars.prefab = NGUITools.AddChild(this.parent, Resources.Load("Character/Collars/Collars_" + DressingCollars.itemInit) as GameObject);
			CharacterManager.characterManager.collar.SetTexture("_MainTex", Resources.Load("Character/Collars/Textures/Collars_" + DressingCollars.itemInit, typeof(Texture2D)) as Texture2D);
		}
	}

	public void Init()
	{
		// Drops any preview and goes back to the equipped collar.
		DressingCollars.itemOrder = DressingCollars.itemInit;
		// Destroy must come first, because Show overwrites prefab without removing the old object.
		this.Destroy();
		this.Show();
	}

	public void Preview()
	{
		this.Destroy();
		this.Show();
	}

	public void Purchase()
	{
		// Items already owned (flag 1) skip all charges and are just equipped.
		if (PlayerPrefs.GetInt("Custom_Collars" + DressingCollars.itemOrder) != 1)
		{
			if (this.islandRequired[DressingCollars.itemOrder] != 0 && PlayerPrefs.GetInt("Island" + this.islandRequired[DressingCollars.itemOrder]) == 0)
			{
				this.OpenUnlockMenu();
			}
			else if (this.islandRequired[DressingCollars.itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingCollars.itemOrder])
			{
				// ItemFree only records the category and does not mark the item owned here.
				if (this.priceCoin[DressingCollars.itemOrder] < 0)
				{
					this.ItemFree();
				}
				else if (Loader.loader.coins < this.priceCoin[DressingCollars.itemOrder] && this.priceCoin[DressingCollars.itemOrder] != 0)
				{
					Custom.custom.completeCoins = true;
					this.OpenNoCoinsMenu();
				}
				else if (Loader.loader.coins >= this.priceCoin[DressingCollars.itemOrder] && this.priceCoin[DressingCollars.itemOrder] != 0)
				{
					Loader.loader.coinsSubstract = this.priceCoin[DressingCollars.itemOrder];
					Loader.loader.CoinsImmediate();
					this.ItemPurchased();
				}
				else if (Loader.loader.diamonds >= this.priceDiamond[DressingCollars.itemOrder])
				{
					Loader.loader.diamondsSubstract = this.priceDiamond[DressingCollars.itemOrder];
					Loader.loader.DiamondsImmediate();
					this.ItemPurchased();
				}
			}
			else
			{
				this.OpenUnlockMenu();
			}
		}
		else
		{
			this.ItemPurchased();
		}
	}

	public void Unlock()
	{
		// With too few diamonds for priceUnlock, nothing is charged or granted.
		if (Loader.loader.diamonds >= this.priceUnlock)
		{
			Loader.loader.diamondsSubstract = this.priceUnlock;
			Loader.loader.DiamondsImmediate();
			this.ItemPurchased();
			// completeCoins is set by the no-coins path in Purchase, where the diamond top-up also
			// spends all remaining coins. For example, a price of 1000 with 400 coins costs 13
			// diamonds and then zeroes the coins.
			if (Custom.custom.completeCoins)
			{
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}

	public void ButtonOff()
	{
		// Equipping index 0 removes the collar and saves "no collar" as the equipped choice.
		DressingCollars.itemOrder = 0;
		this.ItemPurchased();
	}

	public void OpenUnlockMenu()
	{
		// Island-gated items hand the unlock over to IDManager instead of pricing a diamond
		// unlock.
		if (this.islandRequired[DressingCollars.itemOrder] != 0)
		{
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
		}
		else
		{
			if (this.priceCoin[DressingCollars.itemOrder] != 0)
			{
				// Converts the coin price to diamonds, truncated: 1000 coins gives (int)(30 + 1) =
				// 31.
				this.priceUnlock = (int)(this.priceCoin[DressingCollars.itemOrder] * 0.03f + 1f);
			}
			else
			{
				// Diamond-only items cost half again to unlock early: 20 diamonds gives 30.
				this.priceUnlock = (int)(this.priceDiamond[DressingCollars.itemOrder] * 1.5f);
			}
			// Tags the pending diamond spend for IDManager before the menu opens.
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
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = this.priceUnlock.ToString("#,##0");
		}
	}

	public void OpenNoCoinsMenu()
	{
		// Charges diamonds for the missing coins at 50 coins each plus one, truncated: price 1000
		// with 400 coins gives (int)(600/50 + 1) = 13.
		this.priceUnlock = (int)((this.priceCoin[DressingCollars.itemOrder] - Loader.loader.coins) / 50f + 1f);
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
		// Only a first purchase (flag 0) logs analytics, bumps the "fashion" count and adds the
		// item's boost; re-equipping skips all three.
		if (PlayerPrefs.GetInt("Custom_Collars" + DressingCollars.itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + DressingCollars.itemOrder);
			PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);
			// Saves the summed boost, which GetBoostValue below reloads after ownership is stored.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + this.levelBoost[DressingCollars.itemOrder]);
			if (this.levelBoost[DressingCollars.itemOrder] != 0f)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		// Marks the item owned and equipped. Clearing isCostumes lets Start restore this collar
		// next time.
		PlayerPrefs.SetInt("Custom_Collars" + DressingCollars.itemOrder, 1);
		PlayerPrefs.SetInt("Custom_CollarsInit", DressingCollars.itemOrder);
		LevelManager.levelManager.GetBoostValue();
		DressingCollars.isCostumes = false;
		PlayerPrefs.SetInt("Custom_IsCostumesCollarsInit", 0);
		DressingCollars.itemInit = DressingCollars.itemOrder;
		// Init re-spawns the collar from the new itemInit and redraws the panel in its owned
		// state.
		this.Init();
		AnimationManager.animationManager.PurchaseDressing();
	}

	private void ItemFree()
	{
		// Only records the category name for IDManager and charges nothing.
		IDManager.customName = "Collars";
	}

	public void Destroy()
	{
		if (DressingCollars.prefab != null)
		{
			// Clearing the texture as well as destroying the prefab, then unloading unused assets,
			// frees the texture loaded in Show.
			NGUITools.Destroy(DressingCollars.prefab);
			DressingCollars.prefab = null;
			CharacterManager.characterManager.collar.SetTexture("_MainTex", null);
			Resources.UnloadUnusedAssets();
		}
	}

	private void Show()
	{
		if (DressingCollars.itemOrder != 0)
		{
			DressingCollars.prefab = NGUITools.AddChild(this.parent, Resources.Load("Character/Collars/Collars_" + DressingCollars.itemOrder) as GameObject);
			CharacterManager.characterManager.collar.SetTexture("_MainTex", Resources.Load("Character/Collars/Textures/Collars_" + DressingCollars.itemOrder, typeof(Texture2D)) as Texture2D);
		}
		// Unowned item: the checks pick at most one warning badge, in order gift (negative price),
		// not enough coins, then not enough diamonds.
		if (PlayerPrefs.GetInt("Custom_Collars" + DressingCollars.itemOrder) == 0)
		{
			if (this.priceCoin[DressingCollars.itemOrder] < 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
			}
			else if (Loader.loader.coins < this.priceCoin[DressingCollars.itemOrder] && this.priceCoin[DressingCollars.itemOrder] != 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			else if (Loader.loader.diamonds < this.priceDiamond[DressingCollars.itemOrder])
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
			if (this.levelBoost[DressingCollars.itemOrder] != 0f)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + this.levelBoost[DressingCollars.itemOrder];
			}
			else
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// The price label shows the localized "Gratuit" key for gifts, the diamond price when
			// priceCoin is 0, and the coin price otherwise.
			if (this.priceCoin[DressingCollars.itemOrder] < 0)
			{
				Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}
			else if (this.priceCoin[DressingCollars.itemOrder] == 0)
			{
				Custom.custom.priceLabel.text = this.priceDiamond[DressingCollars.itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			else
			{
				Custom.custom.priceLabel.text = this.priceCoin[DressingCollars.itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			// The level-required lock and the "new" badge follow the island gate when set, else
			// the level. The badge also needs the notification flag, plus the surprise sticker
			// earned or no surprise.
			if (this.islandRequired[DressingCollars.itemOrder] != 0)
			{
				if (PlayerPrefs.GetInt("Island" + this.islandRequired[DressingCollars.itemOrder]) == 1)
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
				}
				if (PlayerPrefs.GetInt("Island" + this.islandRequired[DressingCollars.itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Collars" + DressingCollars.itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingCollars.itemOrder]) == 1 || this.surprise[DressingCollars.itemOrder] == 0))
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
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingCollars.itemOrder])
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = this.levelRequired[DressingCollars.itemOrder].ToString();
				}
				if (int.Parse(Loader.loader.levelCurrentLabel.text) >= this.levelRequired[DressingCollars.itemOrder] && PlayerPrefs.GetInt("Notifs_Collars" + DressingCollars.itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingCollars.itemOrder]) == 1 || this.surprise[DressingCollars.itemOrder] == 0))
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
			// Surprise items override the price: an earned sticker makes the item free, and an
			// unearned one shows the lock icon and the mission number.
			if (this.surprise[DressingCollars.itemOrder] == 0)
			{
				NGUITools.SetActive(Custom.custom.surprise, false);
			}
			else if (PlayerPrefs.GetInt("Sticker" + this.surprise[DressingCollars.itemOrder]) == 1)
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
				Custom.custom.missionNumberLabel.text = this.surprise[DressingCollars.itemOrder].ToString();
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
			// The boost panel stays up while the purchase animation from ItemPurchased plays, so
			// the animation isn't cut off.
			if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}
			// The "on" button shows only for the equipped real collar. Index 0 or any other owned
			// collar shows "off".
			if (DressingCollars.itemOrder == DressingCollars.itemInit && DressingCollars.itemOrder != 0)
			{
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}
			else if (DressingCollars.itemOrder == 0)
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
