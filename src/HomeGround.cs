/*
 * Shows and sells ground variants for the home scene, keeping per-variant ownership and the
 * equipped variant in PlayerPrefs. The static itemOrder is the variant being browsed, and itemInit
 * is the one saved as equipped. Init resets the browse index to the saved variant, while Preview
 * rebuilds for whatever itemOrder the caller has set. Purchase checks ownership, island or level
 * gating and price, then charges coins or diamonds or opens a menu that stores a diamond cost in
 * priceUnlock for a later Unlock call. ItemPurchased saves ownership and the equipped choice, then
 * calls Init so the prefab and the shared Custom panel match the new state.
 */
using UnityEngine;

public class HomeGround : MonoBehaviour
{
    /// <summary>
    /// Static, so every HomeGround instance shares one browse index. It indexes every per-variant
    /// array below, so each array needs an entry for any value it can hold.
    /// </summary>
    public static int itemOrder;
    /// <summary>
    /// Equipped variant as read from "Custom_GroundInit". Show compares it with itemOrder to choose
    /// between the on and off buttons.
    /// </summary>
    int itemInit;
    public GameObject Parent;
    /// <summary>
    /// Instance currently under Parent. Create and Show assign it, and Destroy removes it.
    /// </summary>
    GameObject Prefab;

    /// <summary>
    /// The sign picks the payment path: a negative value marks a gift variant, zero means the
    /// variant is priced in priceDiamond, and a positive value is a coin price.
    /// </summary>
    public int[] priceCoin;
    public int[] priceDiamond;
    /// <summary>
    /// Diamond cost set by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock. Until one of
    /// those menus runs, it keeps its previous value.
    /// </summary>
    int priceUnlock;
    public int[] levelRequired;
    public float[] levelBoost;
    /// <summary>
    /// Zero means the variant is gated by levelRequired. Any other value is an island number whose
    /// "Island" pref must be 1.
    /// </summary>
    public int[] islandRequired;

    /// <summary>
    /// Builds the saved variant only while no instance exists, so repeated calls add no extra
    /// copies. itemOrder is not changed.
    /// </summary>
    public void Create()
    {
        if(Prefab == null)
        {
            Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Ground/Ground_" + PlayerPrefs.GetInt("Custom_GroundInit")) as GameObject);
        }
    }

    /// <summary>
    /// Discards any previewed index and returns to the saved equipped variant before rebuilding.
    /// </summary>
    public void Init()
    {
        itemInit = PlayerPrefs.GetInt("Custom_GroundInit");

        itemOrder = itemInit;

        // Destroy runs before Show, so the old instance is removed before the new one is added
        // under Parent.
        Destroy();
        Show();
    }

    /// <summary>
    /// Rebuilds for the current itemOrder without touching the saved choice, so callers set
    /// itemOrder first.
    /// </summary>
    public void Preview()
    {
        Destroy();
        Show();
    }

    public void Purchase()
    {
        // A variant whose pref is 1 is already owned, so it skips payment and is equipped at once.
        if (PlayerPrefs.GetInt("Custom_Ground" + itemOrder) != 1)
        {
            if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
            {
                OpenUnlockMenu();
            }
            else
            {
                // An island-gated variant that reaches this point has its island unlocked, so the
                // level check is skipped. Otherwise the level is parsed from the label text, and
                // int.Parse throws if that text is not a number.
                if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
                {
                    if(priceCoin[itemOrder] < 0)
                    {
                        ItemFree();
                    }
                    else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                    {
                        // Flags that the next Unlock, after charging diamonds, should also take
                        // the whole coin balance.
                        Custom.custom.completeCoins = true;
                        OpenNoCoinsMenu();
                    }
                    else if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                    {
                        Loader.loader.coinsSubstract = priceCoin[itemOrder];
                        Loader.loader.CoinsImmediate();

                        ItemPurchased();
                    }
                    else if(Loader.loader.diamonds >= priceDiamond[itemOrder])
                    {
                        // This branch is reached only when priceCoin is 0, because negative and
                        // positive prices are handled above. With too few diamonds, Purchase does
                        // nothing.
                        Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
                        Loader.loader.DiamondsImmediate();

                        ItemPurchased();
                    }
                }
                else
                {
                    // The level is too low, so the menu prices the unlock in diamonds.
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
    /// Charges priceUnlock diamonds and equips the variant. If completeCoins was set by the
    /// shortfall path, the current coin balance is subtracted in full. With too few diamonds
    /// nothing changes, and the flag stays set.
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
    /// Equips variant 0 and saves it as the equipped choice. Show then hides both the on and off
    /// buttons.
    /// </summary>
    public void ButtonOff()
    {
        itemOrder = 0;

        ItemPurchased();
    }

    /// <summary>
    /// Island-gated variants hand over to IDManager and Custom. All others get a diamond price for
    /// skipping the level gate.
    /// </summary>
    public void OpenUnlockMenu()
    {
        if(islandRequired[itemOrder] != 0)
        {
            IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
            Custom.custom.ItemInit();
        }
        else
        {
            if(priceCoin[itemOrder] != 0)
            {
                // The cast truncates. For example, 250 coins gives 250 × 0.03 + 1 = 8.5, which
                // becomes 8 diamonds.
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1);
            }
            else
            {
                // Diamond-priced variant: 5 diamonds gives 7.5, which truncates to 7.
                priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
            }

            // Marks the menu context in IDManager.checkMoney. OpenNoCoinsMenu and Show set other
            // tags.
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

            // Copies the required level that Show writes when a level-gated variant is still
            // locked.
            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
    }

    public void OpenNoCoinsMenu()
    {
        // Costs one diamond per 50 missing coins, plus 1, truncated. For example, a price of 1000
        // with 880 coins gives 120 / 50 + 1 = 3.4, which becomes 3.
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
    /// Shared end of every successful path, and also of ButtonOff. The bookkeeping block runs only
    /// while the variant's pref is still 0.
    /// </summary>
    public void ItemPurchased()
    {
        AnimationManager.animationManager.isDecoHome = true;

        if(PlayerPrefs.GetInt("Custom_Ground" + itemOrder) == 0)
        {
            Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
            // Adds this variant's boost to the current total. Because the block runs once per
            // variant, each variant's boost is counted once.
            PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
            if(levelBoost[itemOrder] != 0f)
            {
                ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }

        // Marks the variant owned and saves it as equipped, so the Init call below loads it.
        PlayerPrefs.SetInt("Custom_Ground" + itemOrder, 1);
        PlayerPrefs.SetInt("Custom_GroundInit", itemOrder);

        PlayerPrefs.SetInt("Custom_Ground" + itemOrder, 1);

        // Called after Level_Boost is written, so the LevelManager value follows the new total.
        LevelManager.levelManager.GetBoostValue();
        Init();
    }

    /// <summary>
    /// Gift variants are neither charged nor marked owned here. This method only sets
    /// IDManager.customName.
    /// </summary>
    void ItemFree()
    {
        IDManager.customName = "HomeGround";
    }

    public void Destroy()
    {
        NGUITools.Destroy(Prefab);

        // Lets the resource just destroyed be released once nothing else references it.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Instantiates the variant at itemOrder, then configures the shared Custom panel. An unowned
    /// variant gets price, warnings, gating and badge. An owned one gets the on and off state.
    /// </summary>
    void Show()
    {
        Prefab = NGUITools.AddChild(Parent, Resources.Load("Home/Ground/Ground_" + itemOrder) as GameObject);

        if (PlayerPrefs.GetInt("Custom_Ground" + itemOrder) == 0)
        {
            // Warnings are checked in this order: gift, then coin shortfall, then diamond
            // shortfall. A coin-priced variant the player can afford still reaches the diamond
            // test, so the outcome depends on its priceDiamond entry.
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
            // With no boost, the menu is hidden only when Boost_Purchase is not playing, so the
            // animation started by ItemPurchased is not cut off.
            if(levelBoost[itemOrder] != 0f)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
                Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder];
            }
            else if (!Custom.custom.levelBoostAnimation.isPlaying)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }

            // The label and icon follow the same sign rule as priceCoin.
            if (priceCoin[itemOrder] < 0)
            {
                Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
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

            // The required-level button and the new badge follow the island pref for island-gated
            // variants and the parsed level for all others. The badge also needs "Notifs_Ground"
            // for this variant to be 1.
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

                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Ground" + itemOrder) == 1)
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
                    // Written only while the variant is locked. OpenUnlockMenu copies it into the
                    // unlock menu.
                    Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
                }

                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Ground" + itemOrder) == 1)
                {
                    NGUITools.SetActive(Custom.custom.itemNew, true);
                }
                else
                {
                    NGUITools.SetActive(Custom.custom.itemNew, false);
                }
            }

            // Unowned variants cannot be equipped, so the on and off controls are hidden.
            NGUITools.SetActive(Custom.custom.offButton, false);
            NGUITools.SetActive(Custom.custom.onButton, false);
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
            Custom.custom.subscriptionIcon.enabled = false;
        }
        else
        {
            Custom.custom.subscriptionIcon.enabled = false;
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);

            // Owned variant: hides all purchase, price and gating UI.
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

            // For example, with itemInit 3: browsing 3 shows on, browsing an owned 5 shows off,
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
