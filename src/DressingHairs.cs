/*
 * Equips, previews and sells hair models for a character customization screen, keeping the choice
 * in PlayerPrefs and in static fields that every instance of this component shares. Awake rebuilds
 * the equipped hair from saved keys, and Start fits its blend shapes to the current hat or
 * costume. UI buttons call Preview, Purchase, Unlock or ButtonOff after setting itemOrder, and
 * each path ends in Destroy then Show. Show both instantiates the model and sets the shop panel on
 * the Custom singleton, choosing price icons, lock, level or island gate, and the "new" badge. The
 * per-item arrays are all indexed by itemOrder, so they must be the same length and cover every
 * index a button can set.
 */
using UnityEngine;

public class DressingHairs : MonoBehaviour
{
    /// <summary>
    /// Index of the hair being previewed or acted on, shared by all instances; 0 means no hair, and
    /// every per-item array is read at this index.
    /// </summary>
    public static int itemOrder;

    /// <summary>
    /// Index of the equipped hair as saved under "Custom_HairsInit"; PlayerPrefs returns 0 when the
    /// key is absent, so a fresh save starts with no hair.
    /// </summary>
    public static int itemInit;

    /// <summary>
    /// Static, so the spawned model outlives any single instance; Awake and Destroy test it for
    /// null to avoid spawning a second copy or destroying nothing.
    /// </summary>
    public static GameObject prefab;

    /// <summary>
    /// Skinned renderer found under the spawned model; the BlendShape methods assume it is set
    /// whenever prefab is not null.
    /// </summary>
    public static SkinnedMeshRenderer prefabBS;

    public GameObject parent;

    /// <summary>
    /// A negative entry marks a gift item, zero means the item is priced in priceDiamond, and a
    /// positive entry is a coin price.
    /// </summary>
    public int[] priceCoin;

    public int[] priceDiamond;

    /// <summary>
    /// Set by OpenUnlockMenu or OpenNoCoinsMenu and spent by Unlock, so one of those menus must run
    /// before Unlock.
    /// </summary>
    private int priceUnlock;

    public int[] levelRequired;

    public int[] surprise;

    /// <summary>
    /// Maps a hat index to the blend shape to set fully on the hair; -1 means every shape stays at
    /// zero.
    /// </summary>
    public int[] blendShapes;

    /// <summary>
    /// Same mapping as blendShapes, but keyed by costume index.
    /// </summary>
    public int[] blendShapesCostumes;

    public float[] levelBoost;

    /// <summary>
    /// A nonzero entry names an island whose "Island"+N key must be 1; it replaces the level
    /// requirement entirely.
    /// </summary>
    public int[] islandRequired;

    /// <summary>
    /// True when the saved look comes from a costume; Awake then skips spawning the hair model.
    /// </summary>
    public static bool isCostumes = false;

    private void Awake()
    {
        itemInit = PlayerPrefs.GetInt("Custom_HairsInit");

        // A missing key reads as 0, which counts as not a costume.
        if (PlayerPrefs.GetInt("Custom_IsCostumesHairsInit") == 0)
        {
            isCostumes = false;
        }
        else
        {
            isCostumes = true;
        }

        // The null test matters because prefab is static: another instance, or an earlier Awake,
        // may already have spawned the model.
        if (prefab == null && itemInit != 0 && !isCostumes)
        {
            prefab = NGUITools.AddChild(parent, Resources.Load("Character/Hairs/Hairs_" + itemInit) as GameObject);

            // The method name is built from the saved color number, so a stored 7 calls Color7; a
            // stored 0 reaches Color0.
            Invoke("Color" + PlayerPrefs.GetInt("Custom_HairsColorInit"), 0f);

            prefabBS = prefab.GetComponentInChildren<SkinnedMeshRenderer>();
        }
    }

    private void Start()
    {
        // Reads the hat component's costume flag, not this class's own isCostumes, to pick which
        // blend shape table applies.
        if (DressingHats.isCostumes)
        {
            BlendShapeCostumeInit();
        }
        else
        {
            BlendShapeInit();
        }
    }

    /// <summary>
    /// Stores 1 and loads Color_1, so it acts exactly like Color1; a saved color of 0 is turned
    /// into 1 the first time it runs.
    /// </summary>
    public void Color0()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 1);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_1", typeof(Texture2D)) as Texture2D);
    }

    /// <summary>
    /// Each ColorN from here on stores N as the saved color and puts texture Color_N on the shared
    /// hair material's _MainTex.
    /// </summary>
    public void Color1()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 1);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_1", typeof(Texture2D)) as Texture2D);
    }

    public void Color2()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 2);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_2", typeof(Texture2D)) as Texture2D);
    }

    public void Color3()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 3);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_3", typeof(Texture2D)) as Texture2D);
    }

    public void Color4()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 4);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_4", typeof(Texture2D)) as Texture2D);
    }

    public void Color5()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 5);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_5", typeof(Texture2D)) as Texture2D);
    }

    public void Color6()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 6);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_6", typeof(Texture2D)) as Texture2D);
    }

    public void Color7()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 7);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_7", typeof(Texture2D)) as Texture2D);
    }

    public void Color8()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 8);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_8", typeof(Texture2D)) as Texture2D);
    }

    public void Color9()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 9);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_9", typeof(Texture2D)) as Texture2D);
    }

    public void Color10()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 10);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_10", typeof(Texture2D)) as Texture2D);
    }

    public void Color11()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 11);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_11", typeof(Texture2D)) as Texture2D);
    }

    public void Color12()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 12);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_12", typeof(Texture2D)) as Texture2D);
    }

    public void Color13()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 13);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_13", typeof(Texture2D)) as Texture2D);
    }

    public void Color14()
    {
        PlayerPrefs.SetInt("Custom_HairsColorInit", 14);

        CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Color_14", typeof(Texture2D)) as Texture2D);
    }

    /// <summary>
    /// Returns the display to the equipped hair, dropping any preview, by copying itemInit into
    /// itemOrder before rebuilding.
    /// </summary>
    public void Init()
    {
        itemOrder = itemInit;

        Destroy();

        Show();
    }

    /// <summary>
    /// Rebuilds for whatever itemOrder the caller set, without touching what is saved.
    /// </summary>
    public void Preview()
    {
        Destroy();

        Show();
    }

    /// <summary>
    /// Already owned items skip every check and are equipped at once; otherwise the island gate,
    /// then the level gate, then the price kind decide the outcome.
    /// </summary>
    public void Purchase()
    {
        if (PlayerPrefs.GetInt("Custom_Hairs" + itemOrder) != 1)
        {
            if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0)
            {
                OpenUnlockMenu();
            }
            else if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
            {
                // Gift items only set IDManager.customName here; nothing in this class marks them
                // owned on this path.
                if (priceCoin[itemOrder] < 0)
                {
                    ItemFree();
                }
                else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0)
                {
                    // This flag tells Unlock to spend all remaining coins if the diamond top-up is
                    // then bought.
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
    /// Spends the priceUnlock computed by the most recently opened menu; with too few diamonds
    /// nothing happens.
    /// </summary>
    public void Unlock()
    {
        if (Loader.loader.diamonds >= priceUnlock)
        {
            Loader.loader.diamondsSubstract = priceUnlock;
            Loader.loader.DiamondsImmediate();

            ItemPurchased();

            // After the no-coins top-up the item is granted, and the player's whole coin balance
            // is subtracted as the coin part of the price.
            if (Custom.custom.completeCoins)
            {
                Custom.custom.completeCoins = false;

                Loader.loader.coinsSubstract = Loader.loader.coins;
                Loader.loader.CoinsImmediate();
            }
        }
    }

    /// <summary>
    /// Index 0 stands for no hair: ItemPurchased saves 0 as equipped, and Show then spawns no
    /// model.
    /// </summary>
    public void ButtonOff()
    {
        itemOrder = 0;

        ItemPurchased();
    }

    public void OpenUnlockMenu()
    {
        // Island-locked items hand off to the island lock flow, using the island chosen on Custom
        // rather than this item's islandRequired entry.
        if (islandRequired[itemOrder] != 0)
        {
            IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);

            Custom.custom.ItemInit();
        }
        else
        {
            if (priceCoin[itemOrder] != 0)
            {
                // Coin items cost 3% plus one diamond, truncated: 1000 coins gives 31, and 250
                // coins gives 8.5, which becomes 8.
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1f);
            }
            else
            {
                // Diamond items cost one and a half times their price: 20 gives 30, and 5 gives
                // 7.5, which becomes 7.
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

            // Copies the level text that Show wrote when this item was displayed, so Show must
            // have run for the same item first.
            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
    }

    public void OpenNoCoinsMenu()
    {
        // One diamond per 50 missing coins plus one, truncated: a price of 1000 with 420 coins
        // gives 580/50 + 1 = 12.6, which becomes 12.
        priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins) / 50f + 1);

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
    /// Equips itemOrder and rebuilds the display; the first-time effects run only when the item was
    /// not owned before.
    /// </summary>
    public void ItemPurchased()
    {
        NGUITools.SetActive(Custom.custom.surprise, false);

        if (PlayerPrefs.GetInt("Custom_Hairs" + itemOrder) == 0)
        {
            Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);

            PlayerPrefs.SetInt("fashion", PlayerPrefs.GetInt("fashion") + 1);

            // The new boost is the current LevelManager boost plus this item's boost, saved before
            // GetBoostValue reloads it.
            PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);

            if (levelBoost[itemOrder] != 0)
            {
                ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }

        // Marks the item owned, so a second call skips the analytics, fashion count and boost.
        PlayerPrefs.SetInt("Custom_Hairs" + itemOrder, 1);

        PlayerPrefs.SetInt("Custom_HairsInit", itemOrder);

        LevelManager.levelManager.GetBoostValue();

        // Clearing the costume flag lets Awake spawn this hair on the next load.
        isCostumes = false;
        PlayerPrefs.SetInt("Custom_IsCostumesHairsInit", 0);

        // itemInit is set first so Init copies the same index back into itemOrder and rebuilds the
        // model for it.
        itemInit = itemOrder;
        Init();

        AnimationManager.animationManager.PurchaseDressing();
    }

    private void ItemFree()
    {
        IDManager.customName = "Hairs";
    }

    /// <summary>
    /// Does nothing when no model exists; otherwise it clears the static reference and the texture
    /// before unloading, so the old hair assets are no longer referenced and can be freed.
    /// </summary>
    public void Destroy()
    {
        if (prefab != null)
        {
            NGUITools.Destroy(prefab);
            prefab = null;

            CharacterManager.characterManager.hairs.SetTexture("_MainTex", null);

            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Each pass zeroes shape i and then sets the mapped shape to 100, so only the mapped shape
    /// ends at 100. With 3 shapes mapped to 1: i=0 sets w0=0 and w1=100, i=1 sets w1=0 then 100,
    /// and i=2 sets w2=0.
    /// </summary>
    public void BlendShape()
    {
        if (prefab != null)
        {
            for (int i = 0; i < prefabBS.sharedMesh.blendShapeCount; i++)
            {
                prefabBS.SetBlendShapeWeight(i, 0f);

                if (blendShapes[DressingHats.itemOrder] != -1)
                {
                    prefabBS.SetBlendShapeWeight(blendShapes[DressingHats.itemOrder], 100f);
                }
            }
        }
    }

    /// <summary>
    /// Same as BlendShape, but keyed by the equipped hat (itemInit) rather than the previewed one.
    /// </summary>
    public void BlendShapeInit()
    {
        if (prefab != null)
        {
            for (int i = 0; i < prefabBS.sharedMesh.blendShapeCount; i++)
            {
                prefabBS.SetBlendShapeWeight(i, 0f);

                if (blendShapes[DressingHats.itemInit] != -1)
                {
                    prefabBS.SetBlendShapeWeight(blendShapes[DressingHats.itemInit], 100f);
                }
            }
        }
    }

    /// <summary>
    /// Costume version of BlendShape, using the previewed costume index and the costume table.
    /// </summary>
    public void BlendShapeCostume()
    {
        if (prefab != null)
        {
            for (int i = 0; i < prefabBS.sharedMesh.blendShapeCount; i++)
            {
                prefabBS.SetBlendShapeWeight(i, 0f);

                if (blendShapesCostumes[DressingCostumes.itemOrder] != -1)
                {
                    prefabBS.SetBlendShapeWeight(blendShapesCostumes[DressingCostumes.itemOrder], 100f);
                }
            }
        }
    }

    /// <summary>
    /// Costume version keyed by the equipped costume index.
    /// </summary>
    public void BlendShapeCostumeInit()
    {
        if (prefab != null)
        {
            for (int i = 0; i < prefabBS.sharedMesh.blendShapeCount; i++)
            {
                prefabBS.SetBlendShapeWeight(i, 0f);

                if (blendShapesCostumes[DressingCostumes.itemInit] != -1)
                {
                    prefabBS.SetBlendShapeWeight(blendShapesCostumes[DressingCostumes.itemInit], 100f);
                }
            }
        }
    }

    private void Show()
    {
        // With index 0 nothing is spawned, but the shop panel below is still updated.
        if (itemOrder != 0)
        {
            prefab = NGUITools.AddChild(parent, Resources.Load("Character/Hairs/Hairs_" + itemOrder) as GameObject);

            // Sets the item's own Hairs_N texture; the invoked ColorN call that follows puts the
            // saved color texture on the same material.
            CharacterManager.characterManager.hairs.SetTexture("_MainTex", Resources.Load("Character/Hairs/Textures/Hairs_" + itemOrder, typeof(Texture2D)) as Texture2D);

            Invoke("Color" + PlayerPrefs.GetInt("Custom_HairsColorInit"), 0f);

            prefabBS = prefab.GetComponentInChildren<SkinnedMeshRenderer>();

            if (DressingHats.isCostumes)
            {
                BlendShapeCostumeInit();
            }
            else
            {
                BlendShapeInit();
            }
        }

        // Not owned: show price, purchase button and gates; for index 0 this reads
        // "Custom_Hairs0", which ButtonOff sets to 1.
        if (PlayerPrefs.GetInt("Custom_Hairs" + itemOrder) == 0)
        {
            // Checked in order gift, short of coins, short of diamonds. A coin-priced item the
            // player can afford still reaches the diamond test, so its priceDiamond entry decides
            // whether the no-diamond indicator shows.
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

                // Only the diamond shortfall case sets this checkMoney tag.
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

            if (levelBoost[itemOrder] != 0)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
                Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
            }
            else
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }

            // The price label follows the price kind: the localized "Gratuit" key with a gift
            // icon, the diamond amount, or the coin amount, with thousands separators.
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
                // The level-required button doubles as the island lock indicator here; it hides
                // once the island key is 1.
                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
                {
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
                }
                else
                {
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
                }

                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
                {
                    // The "new" badge needs the gate passed, the Notifs_Hairs flag set to 1, and
                    // either no surprise or its sticker already obtained.
                    if (PlayerPrefs.GetInt("Notifs_Hairs" + itemOrder) == 1)
                    {
                        if (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0)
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
                        NGUITools.SetActive(Custom.custom.itemNew, false);
                    }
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
                    // OpenUnlockMenu later copies this label into the unlock menu.
                    Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
                }

                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
                {
                    if (PlayerPrefs.GetInt("Notifs_Hairs" + itemOrder) == 1)
                    {
                        if (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1 || surprise[itemOrder] == 0)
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
                        NGUITools.SetActive(Custom.custom.itemNew, false);
                    }
                }
                else
                {
                    NGUITools.SetActive(Custom.custom.itemNew, false);
                }
            }

            // Reset before the surprise block below, which may override the icons set above.
            NGUITools.SetActive(Custom.custom.offButton, false);
            NGUITools.SetActive(Custom.custom.onButton, false);
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
            Custom.custom.subscriptionIcon.enabled = false;

            if (surprise[itemOrder] != 0)
            {
                // With the sticker already collected, the item is shown with the gift price text
                // and no surprise panel.
                if (PlayerPrefs.GetInt("Sticker" + surprise[itemOrder]) == 1)
                {
                    NGUITools.SetActive(Custom.custom.surprise, false);
                    Custom.custom.priceLabel.text = Localization.Get("Gratuit");
                }
                else
                {
                    // Without the sticker, only the lock icon shows, with the mission number taken
                    // from surprise, overriding the price icons chosen earlier.
                    Custom.custom.diamondIcon.enabled = false;
                    Custom.custom.coinIcon.enabled = false;
                    Custom.custom.giftIcon.enabled = false;
                    Custom.custom.lockIcon.enabled = true;
                    NGUITools.SetActive(Custom.custom.surprise, true);
                    Custom.custom.missionNumberLabel.text = surprise[itemOrder].ToString();
                    Custom.custom.priceLabel.text = Localization.Get("Gratuit");
                }
            }
            else
            {
                NGUITools.SetActive(Custom.custom.surprise, false);
            }
        }
        else
        {
            // Owned: every price, gate and indicator element is hidden.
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

            // ItemPurchased starts the boost animation just before Init runs this branch, so the
            // boost menu stays visible until that animation ends.
            if (!Custom.custom.levelBoostAnimation.isPlaying)
            {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }

            // The on button shows only for the equipped, non-zero hair; both other cases show the
            // off button.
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
