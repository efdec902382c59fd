/*
 * Runs the shop entry for the character's cheeks texture. Parallel arrays indexed by itemOrder
 * hold each item's coin price, diamond price, level, island and sticker requirements. PlayerPrefs
 * keys "Custom_Cheeks{n}" record which items are owned, and "Custom_CheeksInit" records the
 * equipped one. Awake reads the equipped index, Start applies its texture, and Init or Preview
 * clear the texture and call Show, which loads the texture and sets the shop widgets on the shared
 * Custom instance. Purchase checks ownership, then island, then level, then money, and either
 * opens a diamond unlock menu or calls ItemPurchased, which saves, equips and re-runs Init.
 */
using UnityEngine;

public class DressingCheeks : MonoBehaviour
{
	/// <summary>
	/// The item being previewed or bought. It is static, so it is shared by all instances, and
	/// every array below must have more than itemOrder entries.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// The equipped item index, where 0 means no cheeks texture; PlayerPrefs.GetInt returns 0 when
	/// the key has never been saved.
	/// </summary>
	public static int itemInit;

	/// <summary>
	/// A negative coin price marks a free gift item, 0 means the item is priced in diamonds, and a
	/// positive value is its coin price.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	public int[] levelRequired;
    /// <summary>
    /// The sticker number that gates the item, or 0 when no sticker is needed.
    /// </summary>
    public int[] surprise;
    public float[] levelBoost;
    /// <summary>
    /// 0 means the item is gated by levelRequired; any other value is an island number, and its
    /// "Island{n}" pref decides availability.
    /// </summary>
    public int[] islandRequired;

	/// <summary>
	/// Computed by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock, so Unlock charges
	/// whatever the last opened menu computed.
	/// </summary>
	private int priceUnlock;

	private void Awake()
	{
		itemInit = PlayerPrefs.GetInt("Custom_CheeksInit");
	}

    public void Start()
    {
		// Index 0 has no texture to load. Other indices load "Character/Cheeks/Cheeks_{n}" from
		// Resources.
		if(itemInit != 0)
		{
			CharacterManager.characterManager.skin.SetTexture("_Cheeks",Resources.Load("Character/Cheeks/Cheeks_" + itemInit, typeof(Texture2D)) as Texture2D);
		}
	}
	
	public void Init()
	{
		// Resets the preview to the equipped item before redrawing.
		itemOrder = itemInit;
		
		// Clearing first matters when itemOrder is 0, because Show then loads nothing and the old
		// texture would otherwise stay on the skin.
		Destroy();
		
		Show();
	}
	
	public void Preview()
	{
		Destroy();
		
		Show();
	}
	
	public void Purchase()
	{
		// An owned item skips every check and goes straight to ItemPurchased, which equips it.
		if(PlayerPrefs.GetInt("Custom_Cheeks" + itemOrder) != 1)
		{
            // The island gate comes first, so a locked island opens the unlock menu whatever the
            // level or balance.
            if(islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
            {
                OpenUnlockMenu();
            }
            else
            {
                // Island items skip the level check once their island is unlocked. The level comes
                // from the label text, and int.Parse throws if that text is not an integer.
                if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
                {
                    // A gift item only sets IDManager.customName here and does not mark the item
                    // owned.
                    if (priceCoin[itemOrder] < 0)
                    {
                        ItemFree();
                    }
                    else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                    {
                        // Read by Unlock: when diamonds complete a coin shortfall, Unlock then
                        // spends all the player's remaining coins.
                        Custom.custom.completeCoins = true;

                        OpenNoCoinsMenu();
                    }
                    else if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                    {
                        // This coin branch needs a non-zero coin price. Items priced at 0 coins
                        // fall through to the diamond branch, and if diamonds are short as well,
                        // nothing happens.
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
		}
		else
		{
			ItemPurchased();
		}
	}
	
	public void Unlock()
	{
		// Does nothing when diamonds are short of the price the last menu computed.
		if(Loader.loader.diamonds >= priceUnlock)
		{
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();

            ItemPurchased();

            if (Custom.custom.completeCoins)
            {
                Custom.custom.completeCoins = false;

                // Spends every coin, because the diamonds covered only the gap. Example: price 500
                // and 200 coins give 7 diamonds, and then the 200 coins are deducted too.
                Loader.loader.coinsSubstract = Loader.loader.coins;
                Loader.loader.CoinsImmediate();
            }
        }
    }
	
	public void ButtonOff()
	{
		// Item 0 stands for no cheeks, so turning the item off goes through the purchase path and
		// equips index 0.
		itemOrder = 0;
		ItemPurchased();
	}

	public void OpenUnlockMenu()
	{
		if(islandRequired[itemOrder] != 0)
		{
			// Island-gated items pass Custom.custom.itemIsland, not islandRequired, to the island
			// unlock check.
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);

            Custom.custom.ItemInit();
        }
        else
        {
            if (priceCoin[itemOrder] != 0)
            {
                // Coin items cost 3% of their coin price plus one, truncated: 1000 coins gives
                // (int)31 = 31 diamonds. Diamond items cost 1.5 times: 20 gives 30.
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1);
            }
            else
            {
                priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
            }
            // Tags which confirm action this menu belongs to; OpenNoCoinsMenu uses
            // "CompleteCustom" and Show uses "GemsCustom".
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

            // Copies the required level that Show wrote into levelRequiredLabel when the player's
            // level was too low.
            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
	}

	public void OpenNoCoinsMenu()
	{
		// The diamond cost is one per 50 missing coins plus one, truncated: price 500 with 200
		// coins gives (int)(300 / 50f + 1) = 7.
		priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins) / 50f + 1);
		IDManager.idManager.checkMoney = "CompleteCustom";

		if(Loader.loader.diamonds < priceUnlock)
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins,true);
		}
		else
		{
			NGUITools.SetActive(Custom.custom.unlockNoCoins,false);
		}
		
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");
	}
	
	public void ItemPurchased()
	{
		NGUITools.SetActive(Custom.custom.surprise,false);
		// The analytics event, the "fashion" counter and the level boost run only the first time
		// an item is owned.
		if(PlayerPrefs.GetInt("Custom_Cheeks" + itemOrder) == 0)
		{
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);

            // Saves the current boost plus this item's boost; GetBoostValue below re-reads it
            // after the prefs are written.
            PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if(levelBoost[itemOrder] != 0)
			{
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation,"Boost_Purchase",AnimationOrTween.Direction.Forward,AnimationOrTween.EnableCondition.EnableThenPlay,AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		// Ownership and the equipped index are written on every call, including for items that
		// were already owned.
		PlayerPrefs.SetInt("Custom_Cheeks" + itemOrder,1);
		
		PlayerPrefs.SetInt("Custom_CheeksInit", itemOrder);
		LevelManager.levelManager.GetBoostValue();

		// Must precede Init, which copies itemInit back into itemOrder before redrawing.
		itemInit = itemOrder;
		
		Init();

        AnimationManager.animationManager.PurchaseDressing();
    }
	
	private void ItemFree()
	{
		IDManager.customName = "Cheeks";
	}
	
	private void Destroy()
	{
		// Unloading only when a texture was set lets Unity release the Texture2D that the skin no
		// longer references.
		if(CharacterManager.characterManager.skin.GetTexture("_Cheeks") != null)
		{
			CharacterManager.characterManager.skin.SetTexture("_Cheeks",null);
			Resources.UnloadUnusedAssets();
		}
	}

	private void Show()
	{
		if(itemOrder != 0)
		{
			CharacterManager.characterManager.skin.SetTexture("_Cheeks",Resources.Load("Character/Cheeks/Cheeks_" + itemOrder, typeof(Texture2D)) as Texture2D);
		}

		// An unowned item shows purchase widgets; the else branch shows the on/off buttons of an
		// owned item.
		if(PlayerPrefs.GetInt("Custom_Cheeks" + itemOrder) == 0)
		{	
			// At most one warning is shown: gift, not enough coins, or not enough diamonds.
			if(priceCoin[itemOrder] < 0)
			{
				NGUITools.SetActive(Custom.custom.customNoCoin,false);
                NGUITools.SetActive(Custom.custom.customNoDiamond,false);
                NGUITools.SetActive(Custom.custom.customGift,true);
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
                // Reached only when coins do not block the purchase and diamonds fall short of the
                // diamond price.
                IDManager.idManager.checkMoney = "GemsCustom";
            }
            else
            {
                NGUITools.SetActive(Custom.custom.customNoCoin, false);
                NGUITools.SetActive(Custom.custom.customNoDiamond, false);
                NGUITools.SetActive(Custom.custom.customGift, false);
            }

            Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive(Custom.custom.purchaseButton,true);
			
			if(levelBoost[itemOrder] != 0)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu,true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
			}
			else
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu,false);
			}
			
			// Negative shows the localized free text, 0 shows the diamond price with its icon, and
			// a positive value shows the coin price.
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
                Custom.custom.giftIcon.enabled = false;
                Custom.custom.lockIcon.enabled = false;
            }

			// The "new" marker needs the item to be available, its "Notifs_Cheeks{n}" flag to be
			// 1, and its sticker to be collected or absent.
			if(islandRequired[itemOrder] != 0)
			{
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton,false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton,true);
				}
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Cheeks" + itemOrder) == 1)
				{
					if(PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0)
					{
						NGUITools.SetActive(Custom.custom.itemNew,true);
					}
					else
					{
						NGUITools.SetActive(Custom.custom.itemNew,false);
					}
				}
				else
				{
					NGUITools.SetActive(Custom.custom.itemNew,false);
				}
			}
			else
			{
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton,false);
				}
				else
				{
					NGUITools.SetActive(Custom.custom.levelRequiredButton,true);
					// OpenUnlockMenu later copies this label into the unlock menu.
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Cheeks" + itemOrder) == 1)
				{
					if(PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0)
					{
						NGUITools.SetActive(Custom.custom.itemNew,true);
					}
					else
					{
						NGUITools.SetActive(Custom.custom.itemNew,false);
					}
				}
				else
				{
					NGUITools.SetActive(Custom.custom.itemNew,false);
				}
			}

			NGUITools.SetActive(Custom.custom.offButton,false);
			NGUITools.SetActive(Custom.custom.onButton,false);
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton,false);
            Custom.custom.subscriptionIcon.enabled = false;


            // An uncollected sticker replaces the price icons with the lock icon and the mission
            // number; either way the price reads free.
            if (surprise[itemOrder] == 0)
			{
				NGUITools.SetActive(Custom.custom.surprise,false);
			}
			else
			{
				if(PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1)
				{
					NGUITools.SetActive(Custom.custom.surprise,false);
					Custom.custom.priceLabel.text = Localization.Get("Gratuit");
				}
				else
				{
                    Custom.custom.diamondIcon.enabled = false;
                    Custom.custom.coinIcon.enabled = false;
                    Custom.custom.giftIcon.enabled = false;
                    Custom.custom.lockIcon.enabled = true;
                    NGUITools.SetActive(Custom.custom.surprise,true);
					Custom.custom.missionNumberLabel.text = surprise[itemOrder].ToString();
					Custom.custom.priceLabel.text = Localization.Get("Gratuit");
				}
			}
		}
		else
		{
            Custom.custom.subscriptionIcon.enabled = false;
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton,false);
            NGUITools.SetActive(Custom.custom.surprise,false);
            Custom.custom.lockIcon.enabled = false;
            Custom.custom.priceLabel.enabled = false;
			NGUITools.SetActive(Custom.custom.purchaseButton,false);
			NGUITools.SetActive(Custom.custom.itemNew,false);

            Custom.custom.diamondIcon.enabled = false;
            Custom.custom.coinIcon.enabled = false;
            Custom.custom.giftIcon.enabled = false;

            NGUITools.SetActive(Custom.custom.levelRequiredButton,false);
            NGUITools.SetActive(Custom.custom.customNoDiamond,false);
            NGUITools.SetActive(Custom.custom.customNoCoin,false);
            NGUITools.SetActive(Custom.custom.customGift, false);

            // Keeps the boost menu visible while the purchase animation started in ItemPurchased
            // is still playing.
            if (!Custom.custom.levelBoostAnimation.isPlaying)
			{
				NGUITools.SetActive(Custom.custom.levelBoostMenu,false);
			}

			// The on button marks the equipped item; index 0 and owned but unequipped items both
			// show the off button.
			if(itemOrder == itemInit && itemOrder != 0)
			{
				NGUITools.SetActive(Custom.custom.onButton,true);
				NGUITools.SetActive(Custom.custom.offButton,false);
			}
			else if(itemOrder == 0)
			{
				NGUITools.SetActive(Custom.custom.onButton,false);
				NGUITools.SetActive(Custom.custom.offButton,true);
			}
			else
			{
				NGUITools.SetActive(Custom.custom.onButton,false);
				NGUITools.SetActive(Custom.custom.offButton,true);
			}
		}
	}
}
