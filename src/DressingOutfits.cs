/*
 * Drives one outfit category of a character dressing shop: it applies the saved outfit to the
 * character's materials, previews an item, runs purchase and unlock flows against coins and
 * diamonds, and refreshes the shop UI for the item in itemOrder. Awake loads the saved choice into
 * the static fields, and Start applies it unless the costumes flag is set. Purchase, Unlock and
 * ButtonOff all end in ItemPurchased, which saves the choice and calls Init, then Destroy and
 * Show. priceUnlock is computed by OpenUnlockMenu or OpenNoCoinsMenu and then spent by Unlock.
 */
using UnityEngine;

public class DressingOutfits : MonoBehaviour
{
    /// <summary>
    /// Index of the item currently being previewed or bought; every method here reads it. Index 0
    /// stands for no outfit.
    /// </summary>
    public static int itemOrder;
    /// <summary>
    /// Index of the equipped outfit as saved in PlayerPrefs; 0 means none is equipped.
    /// </summary>
    public static int itemInit;
    /// <summary>
    /// Per-item coin price indexed by item. A negative value marks a free item, and 0 means the
    /// diamond price applies instead.
    /// </summary>
    public int[] priceCoin;
    public int[] priceDiamond;
    /// <summary>
    /// Diamond cost last computed by OpenUnlockMenu or OpenNoCoinsMenu; Unlock spends it, so one of
    /// those must run first.
    /// </summary>
    int priceUnlock;
    public int[] levelRequired;
    /// <summary>
    /// Per-item sticker number; 0 means no sticker gate, otherwise the item stays locked until
    /// PlayerPrefs "Sticker"+n is 1.
    /// </summary>
    public int[] surprise;
    /// <summary>
    /// Per-item dress setting: negative hides the dress object, 0 shows it without a blend shape,
    /// and a positive value is the blend shape index set to 100.
    /// </summary>
    public int[] dress;
    public float[] levelBoost;
    /// <summary>
    /// Per-item island number; when nonzero it replaces the level check with the island's unlocked
    /// flag.
    /// </summary>
    public int[] islandRequired;
    public SkinnedMeshRenderer dressTypeGO;
    public GameObject itemGO;
    public static bool isCostumes;

    void Awake()
    {
        // A missing key returns 0, so a fresh save starts with no outfit equipped.
        itemInit = PlayerPrefs.GetInt("Custom_OutfitsInit");

        if (PlayerPrefs.GetInt("Custom_IsCostumesOutfitsInit") != 0)
        {
            isCostumes = true;
        }

        else
        {
            isCostumes = false;
        }
    }


    public void Start()
    {
        // Skipped when a costume is saved as active, so the outfit and costume textures are not
        // both applied.
        if (itemInit != 0 && isCostumes == false)
        {
            CharacterManager.characterManager.skin.SetTexture("_Outfit", Resources.Load("Character/Outfits/Outfits_" + itemInit, typeof(Texture2D)) as Texture2D);

            if (dress[itemInit] >= 0)
            {
                NGUITools.SetActive(itemGO, true);
                CharacterManager.characterManager.dress.SetTexture("_MainTex", Resources.Load("Character/Outfits/Dress/Outfits_" + itemInit, typeof(Texture2D)) as Texture2D);

                if (dress[itemInit] != 0)
                {
                    // Unlike Show, no other blend shapes are reset here, since at startup only the
                    // saved one needs setting.
                    dressTypeGO.SetBlendShapeWeight(dress[itemInit], 100f);
                }

                AnimationManager.animationManager.fat.SetBlendShapeWeight(1, 100f);
            }
        }
    }


    public void Init()
    {
        // Re-syncs the previewed item with the equipped one before redrawing.
        itemOrder = itemInit;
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
        // An item already owned skips every price and lock check and is simply equipped again.
        if (PlayerPrefs.GetInt("Custom_Outfits" + itemOrder) != 1)
        {
            // The island lock is checked first; while the island flag is 0 the unlock menu opens
            // whatever the price.
            if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
            {
                OpenUnlockMenu();
            }

            else
            {
                // An unlocked island requirement bypasses the level check. The player level is
                // parsed from a UI label, so a non-numeric label makes int.Parse throw.
                if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
                {
                    if (priceCoin[itemOrder] < 0)
                    {
                        ItemFree();
                    }

                    else
                    {
                        // A coin price of 0 falls through to the diamond branch below rather than
                        // counting as affordable.
                        if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                        {
                            // Marks that Unlock should also take the remaining coins once the
                            // diamond top-up is paid.
                            Custom.custom.completeCoins = true;
                            OpenNoCoinsMenu();
                        }

                        else
                        {
                            if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                            {
                                Loader.loader.coinsSubstract = priceCoin[itemOrder];
                                Loader.loader.CoinsImmediate();
                                ItemPurchased();
                            }

                            else
                            {
                                // Reached only when the coin price is 0; with too few diamonds
                                // nothing happens and no menu opens.
                                if (Loader.loader.diamonds >= priceDiamond[itemOrder])
                                {
                                    Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
                                    Loader.loader.DiamondsImmediate();
                                    ItemPurchased();
                                }
                            }
                        }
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
        // Uses priceUnlock from the last menu opened; with too few diamonds the call does nothing.
        if (Loader.loader.diamonds >= priceUnlock)
        {
            Loader.loader.diamondsSubstract = priceUnlock;
            Loader.loader.DiamondsImmediate();
            ItemPurchased();

            if (Custom.custom.completeCoins == true)
            {
                Custom.custom.completeCoins = false;
                // Subtracts all current coins, which together with the diamonds paid covers the
                // coin price that came from OpenNoCoinsMenu.
                Loader.loader.coinsSubstract = Loader.loader.coins;
                Loader.loader.CoinsImmediate();
            }
        }
    }


    public void ButtonOff()
    {
        // Item 0 is the no-outfit entry, so equipping it takes the outfit off and saves 0 as the
        // selection.
        itemOrder = 0;
        ItemPurchased();
    }


    public void OpenUnlockMenu()
    {
        if (islandRequired[itemOrder] != 0)
        {
            // For island-locked items the island lock flow takes over and no diamond price is
            // computed.
            IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
            Custom.custom.ItemInit();
        }

        else
        {
            if (priceCoin[itemOrder] != 0)
            {
                // For example, a coin price of 1000 gives 1000 * 0.03 + 1 = 31 diamonds; the cast
                // truncates, so 1250 gives 38.5 and becomes 38.
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1f);
            }

            else
            {
                // For example, a diamond price of 10 gives 15; 7 gives 10.5, truncated to 10.
                priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
            }

            // Tags the pending money check so other code knows which flow the diamond prompt
            // belongs to.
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

            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
    }


    public void OpenNoCoinsMenu()
    {
        // Prices only the missing coins at 50 per diamond plus 1, truncated: with a price of 1000
        // and 370 coins, 630 / 50 + 1 = 13.6 becomes 13.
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


    public void ItemPurchased()
    {
        NGUITools.SetActive(Custom.custom.surprise, false);

        // The first-time rewards below run once per item, because the ownership key is set to 1
        // right after.
        if (PlayerPrefs.GetInt("Custom_Outfits" + itemOrder) == 0)
        {
            Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);
            // Saves the current boost plus this item's boost; GetBoostValue later in this method
            // reads the saved total back.
            PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);

            if (levelBoost[itemOrder] != 0)
            {
                // The animation starts before Init calls Show, so Show sees it playing and leaves
                // the boost menu visible.
                ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }

        PlayerPrefs.SetInt("Custom_Outfits" + itemOrder, 1);
        PlayerPrefs.SetInt("Custom_OutfitsInit", itemOrder);
        LevelManager.levelManager.GetBoostValue();
        // Equipping an outfit clears the costume flag in memory and in PlayerPrefs, so Start
        // applies the outfit on the next launch.
        isCostumes = false;
        PlayerPrefs.SetInt("Custom_IsCostumesOutfitsInit", 0);
        itemInit = itemOrder;
        Init();
        AnimationManager.animationManager.PurchaseDressing();
    }


    void ItemFree()
    {
        // Only records the category name; the free item is not marked owned or equipped here.
        IDManager.customName = "Outfits";
    }


    public void Destroy()
    {
        // Acts only when an outfit texture is set, so calling it twice, or with no outfit
        // equipped, does nothing.
        if (CharacterManager.characterManager.skin.GetTexture("_Outfit") != null)
        {
            CharacterManager.characterManager.skin.SetTexture("_Outfit", null);
            NGUITools.SetActive(itemGO, false);
            CharacterManager.characterManager.dress.SetTexture("_MainTex", null);
            AnimationManager.animationManager.fat.SetBlendShapeWeight(1, 0);
            // Frees the unloaded outfit textures, since Show loads new ones through
            // Resources.Load.
            Resources.UnloadUnusedAssets();
        }
    }


    public void Show()
    {
        // Item 0 loads no textures, leaving the character as Destroy left it; the UI refresh below
        // still runs.
        if (itemOrder != 0)
        {
            CharacterManager.characterManager.skin.SetTexture("_Outfit", Resources.Load("Character/Outfits/Outfits_" + itemOrder, typeof(Texture2D)) as Texture2D);

            if (dress[itemOrder] >= 0)
            {
                NGUITools.SetActive(itemGO, true);
                CharacterManager.characterManager.dress.SetTexture("_MainTex", Resources.Load("Character/Outfits/Dress/Outfits_" + itemOrder, typeof(Texture2D)) as Texture2D);

                // Clears blend shapes from index 2 upward, so a previous item's shape doesn't stay
                // on top of this one; indices 0 and 1 are left as they are.
                for (int i = 2; i < dressTypeGO.sharedMesh.blendShapeCount; i++)
                {
                    dressTypeGO.SetBlendShapeWeight(i, 0);
                }

                if (dress[itemOrder] != 0)
                {
                    dressTypeGO.SetBlendShapeWeight(dress[itemOrder], 100f);
                }

                AnimationManager.animationManager.fat.SetBlendShapeWeight(1, 100f);
            }
        }

        // Everything from here on updates the shop UI: unowned items show price, lock and badge
        // states, and owned items hide them and show the on and off buttons.
        if (PlayerPrefs.GetInt("Custom_Outfits" + itemOrder) == 0)
        {
            if (priceCoin[itemOrder] < 0)
            {
                NGUITools.SetActive(Custom.custom.customNoCoin, false);
                NGUITools.SetActive(Custom.custom.customNoDiamond, false);
                NGUITools.SetActive(Custom.custom.customGift, true);
            }

            else
            {
                // A coin price of 0 skips the coin warning and falls to the diamond check.
                if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                {
                    NGUITools.SetActive(Custom.custom.customNoCoin, true);
                    NGUITools.SetActive(Custom.custom.customNoDiamond, false);
                    NGUITools.SetActive(Custom.custom.customGift, false);
                }

                else
                {
                    if (Loader.loader.diamonds < priceDiamond[itemOrder])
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
                }
            }

            Custom.custom.priceLabel.enabled = true;
            NGUITools.SetActive(Custom.custom.purchaseButton, true);

            if (levelBoost[itemOrder] != 0)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
                Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
            }

            else
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }

            // The icon and price text follow the same three cases as priceCoin: negative is free,
            // 0 is priced in diamonds, and positive is priced in coins.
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

                // The "new" badge needs the item to be reachable, its notification flag set, and
                // either no sticker gate or the sticker already earned.
                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Outfits" + itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0))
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
                    // Sets the label that OpenUnlockMenu later copies into the unlock menu.
                    Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
                }

                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Outfits" + itemOrder) == 1 && (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0))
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

            // An unearned sticker gate overrides the price icons set above with the lock icon.
            if (surprise[itemOrder] == 0)
            {
                NGUITools.SetActive(Custom.custom.surprise, false);
            }

            else
            {
                if (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1)
                {
                    NGUITools.SetActive(Custom.custom.surprise, false);
                    Custom.custom.priceLabel.text = Localization.Get("Gratuit");
                }

                else
                {
                    Custom.custom.diamondIcon.enabled = false;
                    Custom.custom.coinIcon.enabled = false;
                    Custom.custom.giftIcon.enabled = false;
                    Custom.custom.lockIcon.enabled = true;
                    NGUITools.SetActive(Custom.custom.surprise, true);
                    Custom.custom.missionNumberLabel.text = surprise[itemOrder].ToString();
                    Custom.custom.priceLabel.text = Localization.Get("Gratuit");
                }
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

            // Leaves the boost menu visible while the purchase animation started in ItemPurchased
            // is still playing.
            if (Custom.custom.levelBoostAnimation.isPlaying == false)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }

            // The on button is shown only when the previewed item is the equipped one and is not
            // item 0; every other owned case shows the off button.
            if (itemOrder == itemInit && itemOrder != 0)
            {
                NGUITools.SetActive(Custom.custom.onButton, true);
                NGUITools.SetActive(Custom.custom.offButton, false);
            }

            else if (itemOrder == 0)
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
