/*
 * Lets the player preview, buy and equip one kennel model from an indexed set, with its price,
 * level, boost and island gates held in parallel arrays indexed by the static itemOrder. Init
 * reads the equipped index from PlayerPrefs, and Show instantiates that model under Parent and
 * sets the shared Custom panel to either its purchase state or its owned state. Purchase routes by
 * ownership, island gate, level and price to coin or diamond spending, or to OpenUnlockMenu or
 * OpenNoCoinsMenu, which store priceUnlock for Unlock to spend. Every successful path ends in
 * ItemPurchased, which saves ownership and selection and calls Init to redraw.
 */
using UnityEngine;

public class GardenKennel : MonoBehaviour {
    /// <summary>
    /// Static, so every GardenKennel instance shares the index being shown. Preview redraws
    /// whatever index was last written here, and every per-item array is read at it, so each array
    /// needs an entry for each index in use.
    /// </summary>
    public static int itemOrder;
    /// <summary>
    /// The equipped index as read by Init; Show compares itemOrder against it to tell the equipped
    /// model from other owned ones.
    /// </summary>
    private int itemInit;
    public GameObject Parent;
    private GameObject Prefab;
    public int[] priceCoin;
    public int[] priceDiamond;
    /// <summary>
    /// Diamond cost set by OpenUnlockMenu or OpenNoCoinsMenu and spent by Unlock; it stays 0 until
    /// one of those menus has run on this instance.
    /// </summary>
    private int priceUnlock;
    public int[] levelRequired;
    /// <summary>
    /// Added to the stored Level_Boost the first time an item is bought; 0 means no boost panel and
    /// no purchase animation.
    /// </summary>
    public float[] levelBoost;
    /// <summary>
    /// A nonzero entry gates the item on the PlayerPrefs key "Island" plus that number instead of
    /// on levelRequired.
    /// </summary>
    public int[] islandRequired;

    public void Create() {
        // Instantiates the equipped model once, without touching itemOrder, itemInit or the panel,
        // and does nothing while Prefab is set. PlayerPrefs.GetInt returns 0 for a missing key, so
        // model 0 loads when nothing was saved.
        if (Prefab == null) {
            Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Kennel/Kennel_" + PlayerPrefs.GetInt("Custom_KennelInit")) as GameObject);
        }
    }

    public void Init() {
        itemInit = PlayerPrefs.GetInt("Custom_KennelInit");
        itemOrder = itemInit;
        // Destroy has to run before Show, because Show overwrites Prefab and the old instance
        // would otherwise stay under Parent.
        Destroy();
        Show();
    }

    public void Preview() {
        Destroy();
        Show();
    }

    public void Purchase() {
        // An owned item, whose key reads 1, skips all payment and is only equipped through
        // ItemPurchased.
        if (PlayerPrefs.GetInt("Custom_Kennel" + itemOrder) != 1) {
            if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0) {
                OpenUnlockMenu();
            }
            else if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
                // A negative coin price marks a gift; this branch only sets IDManager.customName
                // and saves nothing.
                if (priceCoin[itemOrder] < 0) {
                    ItemFree();
                }
                else if (Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
                    Custom.custom.completeCoins = true;
                    OpenNoCoinsMenu();
                }
                else if (Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {
                    Loader.loader.coinsSubstract = priceCoin[itemOrder];
                    Loader.loader.CoinsImmediate();
                    ItemPurchased();
                }
                else {
                    if (Loader.loader.diamonds >= priceDiamond[itemOrder]) {
                        Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
                        Loader.loader.DiamondsImmediate();
                        ItemPurchased();
                    }
                }
            }
            else {
                OpenUnlockMenu();
            }
        }
        else {
            ItemPurchased();
        }                               
    }

    public void Unlock() {
        // Spends the priceUnlock last computed by a menu. In the no-coins case that price covered
        // only the shortfall, so the whole coin balance is set as coinsSubstract too.
        // ItemPurchased runs first, while completeCoins is still true.
        if (Loader.loader.diamonds >= priceUnlock) {
            Loader.loader.diamondsSubstract = priceUnlock;
            Loader.loader.DiamondsImmediate();
            ItemPurchased();
            if (Custom.custom.completeCoins) {
                Custom.custom.completeCoins = false;
                Loader.loader.coinsSubstract = Loader.loader.coins;
                Loader.loader.CoinsImmediate();
            }
        }
    }

    public void ButtonOff() {
        // Selects index 0 and saves it as equipped, marking index 0 owned like any purchase.
        itemOrder = 0;
        ItemPurchased();
    }

    public void OpenUnlockMenu() {
        // Island-gated items hand over to IDManager and Custom, passing Custom.custom.itemIsland;
        // no price is computed on this path.
        if (islandRequired[itemOrder] != 0) {
            IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
            Custom.custom.ItemInit();
        }
        else {
            // Level unlock costs 3% of a coin price plus 1, or 1.5 times a diamond price,
            // truncated: 2000 coins gives (int)(60 + 1) = 61 diamonds, and 30 diamonds gives 45.
            if (priceCoin[itemOrder] != 0)
                priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1);
            else
                priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
            IDManager.idManager.checkMoney = "UnlockCustom";
            NGUITools.SetActive(Custom.custom.unlockIsland, false);
            NGUITools.SetActive(Custom.custom.unlockLevel, true);
            if (Loader.loader.diamonds < priceUnlock) {
                NGUITools.SetActive(Custom.custom.unlockNoDiamond, true);
            }
            else {
                NGUITools.SetActive(Custom.custom.unlockNoDiamond, false);
            }
            // Show writes this label only when the level is not reached, so Show for this index
            // has to run first or the menu shows an older item's level.
            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
    }

    public void OpenNoCoinsMenu() {
        // Diamonds for the missing coins at 50 coins each plus 1, truncated: a price of 1000 with
        // 230 coins gives (int)(770 / 50 + 1) = (int)16.4 = 16.
        priceUnlock = (int)((priceCoin[itemOrder] - Loader.loader.coins) / 50f + 1f);
        IDManager.idManager.checkMoney = "CompleteCustom";
        if (Loader.loader.diamonds < priceUnlock) {
            NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
        }
        else {
            NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
        }
        Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");
    }

    public void ItemPurchased() {
        AnimationManager.animationManager.isDecoGarden = true;
        // Checked before the ownership key is written below, so moving that write up would skip
        // the analytics call, the homeDesigner count and the boost. Level_Boost becomes the
        // current LevelManager boost plus this item's boost.
        if (PlayerPrefs.GetInt("Custom_Kennel" + itemOrder) == 0) {
            Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
            PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
            if (levelBoost[itemOrder] != 0) {
                ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }
        PlayerPrefs.SetInt("Custom_Kennel" + itemOrder, 1);
        // Saving the index under the Init key makes it the equipped model; Init then reloads it
        // and redraws the panel in its owned state.
        PlayerPrefs.SetInt("Custom_KennelInit", itemOrder);
        PlayerPrefs.SetInt("Custom_Kennel" + itemOrder, 1);
        LevelManager.levelManager.GetBoostValue();
        Init();
    }

    private void ItemFree() {
        IDManager.customName = "GardenKennel";                                                                                        
    }

    public void Destroy() {
        NGUITools.Destroy(Prefab);
        // Releases assets no longer referenced once the old model is gone, since Show loads each
        // model through Resources.Load.
        Resources.UnloadUnusedAssets();
    }

    private void Show() {
        // Prefabs are found by index under Resources at Garden/Kennel/Kennel_ plus the index.
        Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Kennel/Kennel_" + itemOrder) as GameObject);
        if (PlayerPrefs.GetInt("Custom_Kennel" + itemOrder) == 0) {
            //PRICE LABEL
            if (priceCoin[itemOrder] < 0)
            {
                // One warning badge at most: gift for a negative price, no-coins when coins fall
                // short of a nonzero coin price, else no-diamonds when diamonds fall short of
                // priceDiamond. The first matching test wins.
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
                // checkMoney is set only here; the other branches leave whatever an earlier call
                // stored.
                IDManager.idManager.checkMoney = "GemsCustom";
            }
            else
            {
                NGUITools.SetActive(Custom.custom.customNoCoin, false);
                NGUITools.SetActive(Custom.custom.customNoDiamond, false);
                NGUITools.SetActive(Custom.custom.customGift, false);
            }
            //PRICE LABEL
            Custom.custom.priceLabel.enabled = true;
            NGUITools.SetActive(Custom.custom.purchaseButton, true);

            // The boost panel shows this item's boost, or is hidden for an item without one unless
            // its animation is still playing.
            if (levelBoost[itemOrder] != 0) {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
                Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
            } else if (!Custom.custom.levelBoostAnimation.isPlaying) {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }
            //PRICE
            if (priceCoin[itemOrder] < 0)
            {
                // The price sign picks the display: negative shows the localized "Gratuit" text
                // with the gift icon, 0 the diamond price, positive the coin price. "#,##0" groups
                // thousands, so 12500 shows as 12,500 under a comma-grouping culture.
                Custom.custom.priceLabel.text = Localization.Get("Gratuit", true);
                Custom.custom.diamondIcon.enabled = false;
                Custom.custom.coinIcon.enabled = false;
                Custom.custom.giftIcon.enabled = true;
                Custom.custom.lockIcon.enabled = false;
            }
            else if (priceCoin[itemOrder] == 0) {
                Custom.custom.priceLabel.text = priceDiamond[itemOrder].ToString("#,##0");
                Custom.custom.diamondIcon.enabled = true;
                Custom.custom.coinIcon.enabled = false;
                Custom.custom.giftIcon.enabled = false;
                Custom.custom.lockIcon.enabled = false;
            }
            else {
                Custom.custom.priceLabel.text = priceCoin[itemOrder].ToString("#,##0");
                Custom.custom.diamondIcon.enabled = false;
                Custom.custom.coinIcon.enabled = true;
                Custom.custom.giftIcon.enabled = false;
                Custom.custom.lockIcon.enabled = false;
            }
            //PRICE
            //LEVEL REQUIRED
            if (islandRequired[itemOrder] != 0) {
                // The lock button hides once the island key reads 1; the new badge also needs
                // Notifs_Kennel plus the index to read 1.
                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
                else
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Kennel" + itemOrder) == 1)
                    NGUITools.SetActive(Custom.custom.itemNew, true);
                else
                    NGUITools.SetActive(Custom.custom.itemNew, false);
            }
            else {
                // The required level is written to the label only while the item is still locked.
                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
                else {
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
                    Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
                }
                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Kennel" + itemOrder) == 1)
                    NGUITools.SetActive(Custom.custom.itemNew, true);
                else
                    NGUITools.SetActive(Custom.custom.itemNew, false);
            }
            //LEVEL REQUIRED
            NGUITools.SetActive(Custom.custom.offButton, false);
            NGUITools.SetActive(Custom.custom.onButton, false);
            NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
            Custom.custom.subscriptionIcon.enabled = false;
        }
        else {
            // Owned: the purchase elements are hidden, and the boost panel stays visible while its
            // purchase animation is playing.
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
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            // onButton marks the equipped nonzero model, index 0 shows neither button, and any
            // other owned model shows offButton. Init sets itemOrder to itemInit, so only Preview
            // reaches the last case.
            if (itemOrder == itemInit && itemOrder != 0) {
                NGUITools.SetActive(Custom.custom.onButton, true);
                NGUITools.SetActive(Custom.custom.offButton, false);
            }
            else if (itemOrder == 0) {
                NGUITools.SetActive(Custom.custom.onButton, false);
                NGUITools.SetActive(Custom.custom.offButton, false);
            }
            else {
                NGUITools.SetActive(Custom.custom.onButton, false);
                NGUITools.SetActive(Custom.custom.offButton, true);
            }
        }
    }
}
