/*
 * Shows and sells lamp variants, with the same flow as HomeGround but its own PlayerPrefs keys
 * ("Custom_Lamp", "Custom_LampInit", "Notifs_Lamp") and resources under "Home/Lamp". The static
 * itemOrder holds the browsed variant, separate from HomeGround's, and itemInit holds the equipped
 * one. Purchase routes to a coin or diamond charge or to an unlock or top-up menu, and that menu
 * leaves a diamond cost in priceUnlock for Unlock. Every successful path ends in ItemPurchased,
 * which saves the choice and calls Init to rebuild the prefab and panel.
 */
using UnityEngine;

public class HomeLamp : MonoBehaviour
{
    /// <summary>
    /// Shared by all HomeLamp instances, and used as the index into every per-variant array.
    /// </summary>
    public static int itemOrder;
    /// <summary>
    /// Saved equipped lamp. Show uses it to pick the on or off button.
    /// </summary>
    int itemInit;
    public GameObject Parent;
    /// <summary>
    /// Current lamp instance under Parent, replaced by Create or Show and removed by Destroy.
    /// </summary>
    GameObject Prefab;

    /// <summary>
    /// Negative means a gift, zero means the variant is paid in priceDiamond, and a positive value
    /// is a coin price.
    /// </summary>
    public int[] priceCoin;
    public int[] priceDiamond;
    /// <summary>
    /// Filled by the unlock or top-up menu and spent by Unlock, so one of those menus must open
    /// first.
    /// </summary>
    int priceUnlock;
    public int[] levelRequired;
    public float[] levelBoost;
    /// <summary>
    /// Zero means a level gate applies. Any other value is an island number checked through the
    /// "Island" pref.
    /// </summary>
    public int[] islandRequired;

    public void Create()
    {
        // Guards against stacking a second instance when Create is called again.
        if(Prefab == null)
        {
            Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Lamp/Lamp_" + PlayerPrefs.GetInt("Custom_LampInit")) as GameObject);
        }
    }

    /// <summary>
    /// Restores the browse index to the saved lamp before rebuilding.
    /// </summary>
    public void Init()
    {
        itemInit = PlayerPrefs.GetInt("Custom_LampInit");

        itemOrder = itemInit;

        // The old instance is removed before the new one is added.
        Destroy();
        Show();
    }

    /// <summary>
    /// Rebuilds for the itemOrder the caller has already set. Nothing is saved.
    /// </summary>
    public void Preview()
    {
        Destroy();
        Show();
    }

    public void Purchase()
    {
        // Owned lamps skip payment and are equipped directly.
        if (PlayerPrefs.GetInt("Custom_Lamp" + itemOrder) != 1)
        {
            if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
            {
                OpenUnlockMenu();
            }
            else
            {
                // Island-gated lamps here already have their island unlocked, so only level-gated
                // ones compare the parsed level label with levelRequired.
                if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
                {
                    if(priceCoin[itemOrder] < 0)
                    {
                        ItemFree();
                    }
                    else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                    {
                        // Makes the next Unlock also subtract the entire coin balance.
                        Custom.custom.completeCoins = true;
                        OpenNoCoinsMenu();
                    }
                    else if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                    {
                        Loader.loader.coinsSubstract = priceCoin[itemOrder];
                        Loader.loader.CoinsImmediate();

                        ItemPurchased();
                    }else if(Loader.loader.diamonds >= priceDiamond[itemOrder])
                    {
                        // Reached only for a zero coin price. If diamonds are short, nothing
                        // happens.
                        Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
                        Loader.loader.DiamondsImmediate();

                        ItemPurchased();
                    }
                }
                else
                {
                    // The level is too low, so a diamond skip price is offered.
                    OpenUnlockMenu();
                }
            }
        }
        else
        {
            ItemPurchased();
        }
    }

    /// <summary>
    /// Spends priceUnlock diamonds and equips the lamp. It also clears coins when completeCoins is
    /// set. If diamonds are short, it has no effect.
    /// </summary>
    public void Unlock()
    {
        if(Loader.loader.diamonds >= priceUnlock)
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
    /// Equips lamp 0 as the saved choice, and Show hides both the on and off buttons for it.
    /// </summary>
    public void ButtonOff()
    {
        itemOrder = 0;

        ItemPurchased();
    }

    /// <summary>
    /// An island lock goes to IDManager and Custom. A level lock computes a diamond skip price.
    /// </summary>
    public void OpenUnlockMenu()
    {
        if (islandRequired[itemOrder] != 0)
        {
            IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
            Custom.custom.ItemInit();
        }
        else
        {
            if (priceCoin[itemOrder] != 0)
            {
                // Truncated after scaling. For example, 400 coins gives 12 + 1 = 13, and 250 coins
                // gives 8.5, which becomes 8.
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1);
            }
            else
            {
                // Diamond-priced lamp: 7 diamonds gives 10.5, which becomes 10.
                priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
            }

            // Sets this menu's context tag on IDManager.checkMoney.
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

            // Copies the required-level text that Show wrote while the lamp was locked.
            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
    }

    public void OpenNoCoinsMenu()
    {
        // One diamond per 50 missing coins plus 1, truncated. For example, 300 missing coins gives
        // 7.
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
    /// Runs for every purchase, unlock, re-equip and ButtonOff. First-time bookkeeping happens only
    /// while the lamp's pref is 0.
    /// </summary>
    public void ItemPurchased()
    {
        AnimationManager.animationManager.isDecoHome = true;

        if (PlayerPrefs.GetInt("Custom_Lamp" + itemOrder) == 0)
        {
            Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
            // Adds this lamp's boost once, since the pref is set to 1 below.
            PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
            if(levelBoost[itemOrder] != 0f)
            {
                ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }

        // Saves ownership and equips the lamp before Init reloads it.
        PlayerPrefs.SetInt("Custom_Lamp" + itemOrder, 1);
        PlayerPrefs.SetInt("Custom_LampInit", itemOrder);

        PlayerPrefs.SetInt("Custom_Lamp" + itemOrder, 1);

        // Runs after Level_Boost is written.
        LevelManager.levelManager.GetBoostValue();
        Init();
    }

    /// <summary>
    /// Only sets IDManager.customName. The gift is neither charged nor marked owned here.
    /// </summary>
    void ItemFree()
    {
        IDManager.customName = "HomeLamp";
    }

    public void Destroy()
    {
        NGUITools.Destroy(Prefab);

        // Frees the destroyed lamp's resource once it is no longer referenced.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Loads the lamp at itemOrder, then sets the shared panel for an unowned lamp (price,
    /// warnings, gating, badge) or for an owned one (on or off).
    /// </summary>
    void Show()
    {
        Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Lamp/Lamp_" + itemOrder) as GameObject);

        if (PlayerPrefs.GetInt("Custom_Lamp" + itemOrder) == 0)
        {
            // Checked in order: gift, then coin shortfall, then diamond shortfall. An affordable
            // coin-priced lamp still reaches the diamond test.
            if(priceCoin[itemOrder] < 0)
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
            else if(Loader.loader.diamonds < priceDiamond[itemOrder])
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
            // When there is no boost, the menu stays up while Boost_Purchase is playing.
            if (levelBoost[itemOrder] != 0f)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
                Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder];
            }
            else if (!Custom.custom.levelBoostAnimation.isPlaying)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }

            // Shows the gift, diamond or coin label, chosen by the sign of priceCoin.
            if (priceCoin[itemOrder] < 0)
            {
                Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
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

            // Island-gated lamps use the island pref, and all others use the parsed level. The new
            // badge also needs "Notifs_Lamp" for this lamp to be 1.
            if(islandRequired[itemOrder] != 0)
            {
                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
                {
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
                }
                else
                {
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
                }

                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Lamp" + itemOrder) == 1)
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
                    // Set only while the lamp is locked, for OpenUnlockMenu to copy.
                    Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
                }

                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Lamp" + itemOrder) == 1)
                {
                    NGUITools.SetActive(Custom.custom.itemNew, true);
                }
                else
                {
                    NGUITools.SetActive(Custom.custom.itemNew, false);
                }
            }

            // Unowned lamps get no on or off control.
            NGUITools.SetActive(Custom.custom.offButton, false);
            NGUITools.SetActive(Custom.custom.onButton, false);
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
            Custom.custom.subscriptionIcon.enabled = false;
        }
        else
        {
            Custom.custom.subscriptionIcon.enabled = false;
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);

            // Owned lamp: hides the purchase, price and gating UI.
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

            // For example, with itemInit 2: browsing 2 shows on, browsing an owned 4 shows off,
            // and 0 shows neither.
            if (itemOrder == itemInit && itemOrder != 0)
            {
                NGUITools.SetActive(Custom.custom.onButton, true);
                NGUITools.SetActive(Custom.custom.offButton, false);
            }
            else if(itemOrder == 0)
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
