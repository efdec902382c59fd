/*
 * Handles the garden path choice, where an index into parallel price, level, boost and island
 * arrays picks which Path_ prefab is shown, priced and bought. Init loads the equipped index saved
 * under Custom_PathInit and redraws through Destroy and then Show, which fills the shared Custom
 * panel for an unowned or an owned path. Purchase checks ownership, the island or level gate and
 * the price sign, then spends coins or diamonds or opens a menu that stores priceUnlock for
 * Unlock. ItemPurchased saves ownership and selection under Custom_Path keys and reinitializes.
 */
using UnityEngine;

public class GardenPath : MonoBehaviour {
    /// <summary>
    /// Shared by every GardenPath instance; the arrays below are all read at this index, so each
    /// must be at least as long as the highest index used.
    /// </summary>
    public static int itemOrder;
    /// <summary>
    /// Equipped path index, refreshed only by Init and used by Show to pick the on/off buttons.
    /// </summary>
    private int itemInit;
    public GameObject Parent;
    private GameObject Prefab;
    public int[] priceCoin;
    public int[] priceDiamond;
    /// <summary>
    /// Last cost computed by a menu and consumed by Unlock; 0 before either menu runs.
    /// </summary>
    private int priceUnlock;
    public int[] levelRequired;
    public float[] levelBoost;
    public int[] islandRequired;

    public void Create() {
        // Builds the saved path once, when nothing is instantiated yet; a missing Custom_PathInit
        // key reads as 0 and loads Path_0.
        if (Prefab == null) {
            Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Path/Path_" + PlayerPrefs.GetInt("Custom_PathInit")) as GameObject);
        }
    }

    public void Init() {
        itemInit = PlayerPrefs.GetInt("Custom_PathInit");
        itemOrder = itemInit;
        // The old instance is destroyed before Show replaces the Prefab reference, so only one
        // path stays under Parent.
        Destroy();
        Show();
    }

    public void Preview() {
        Destroy();
        Show();
    }

    public void Purchase() {
        // An already owned path is equipped with no charge.
        if (PlayerPrefs.GetInt("Custom_Path" + itemOrder) != 1) {
            if (islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0) {
                OpenUnlockMenu();
            }
            else if (islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {
                // Negative coin prices are gifts handled by ItemFree, which only records the name
                // and buys nothing.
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
                    // A priceCoin of 0 means a diamond price; with too few diamonds the call ends
                    // without effect.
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
        // For a coin shortfall, priceUnlock paid only the missing part, so after saving the path
        // the rest of the balance is also subtracted and the flag is cleared.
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
        // Switches the path to index 0 through the normal purchase-save flow.
        itemOrder = 0;
        ItemPurchased();
    }

    public void OpenUnlockMenu() {
        // Island gates delegate to IDManager and Custom.ItemInit instead of pricing a level
        // unlock.
        if (islandRequired[itemOrder] != 0) {
            IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
            Custom.custom.ItemInit();
        }
        else {
            // Example: a 500-coin path gives (int)(15 + 1) = 16 diamonds; a 20-diamond path gives
            // (int)30.0 = 30.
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
            // Reuses the required level that Show wrote for the locked path.
            Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
            Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
        }
    }

    public void OpenNoCoinsMenu() {
        // Example: price 300 with 100 coins gives (int)(200 / 50 + 1) = 5 diamonds; the result is
        // only shown and stored, not spent here.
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
        // Runs once per path, before the ownership key is set, adding analytics, a homeDesigner
        // point and the path's boost to Level_Boost.
        if (PlayerPrefs.GetInt("Custom_Path" + itemOrder) == 0) {
            Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
            PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
            PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
            if (levelBoost[itemOrder] != 0) {
                ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
            }
        }
        PlayerPrefs.SetInt("Custom_Path" + itemOrder, 1);
        // Makes this path the equipped one that Init and Create load.
        PlayerPrefs.SetInt("Custom_PathInit", itemOrder);
        PlayerPrefs.SetInt("Custom_Path" + itemOrder, 1);
        LevelManager.levelManager.GetBoostValue();
        Init();
    }

    private void ItemFree() {
        IDManager.customName = "GardenPath";                                                                                        
    }

    public void Destroy() {
        NGUITools.Destroy(Prefab);
        // Unloads assets left without references once the old path is destroyed.
        Resources.UnloadUnusedAssets();
    }

    private void Show() {
        // Path prefabs load from Garden/Path/Path_ plus the index.
        Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Path/Path_" + itemOrder) as GameObject);
        if (PlayerPrefs.GetInt("Custom_Path" + itemOrder) == 0) {
            //PRICE LABEL
            if (priceCoin[itemOrder] < 0)
            {
                // Badges follow the same order as the checks in Purchase: gift for a negative
                // price, missing coins for an unaffordable coin price, else missing diamonds.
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
                // This marker is written only when diamonds fall short.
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

            // A nonzero boost fills the boost panel, for example "+0.5" for 0.5; otherwise it is
            // hidden unless the purchase animation is still playing.
            if (levelBoost[itemOrder] != 0) {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
                Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
            } else if (!Custom.custom.levelBoostAnimation.isPlaying) {
                NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
            }
            //PRICE
            if (priceCoin[itemOrder] < 0)
            {
                // Negative, zero and positive coin prices select the gift, diamond and coin
                // displays, each with its own icon enabled.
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
                // Island-gated paths show the lock button until the island key reads 1; the new
                // badge additionally requires Notifs_Path plus the index to read 1.
                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1)
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
                else
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
                if (PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Path" + itemOrder) == 1)
                    NGUITools.SetActive(Custom.custom.itemNew, true);
                else
                    NGUITools.SetActive(Custom.custom.itemNew, false);
            }
            else {
                // The level from the label is compared twice, once for the lock button and once
                // for the new badge.
                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder])
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
                else {
                    NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
                    Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
                }
                if (int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Path" + itemOrder) == 1)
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
            // Owned path: the price, purchase and warning elements are all turned off.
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
            // Only a nonzero index equal to the saved selection shows onButton, and index 0 shows
            // neither button.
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
