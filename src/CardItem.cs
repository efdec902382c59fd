/*
 * Runs one reward or purchase card. When the card starts, it reads the rank, item index and
 * category from CardManager.cardManager and plays a sound for the rank. Its own GameObject name
 * then picks how the labels, icons and child objects are filled in. For customization items, it
 * looks up the list price in Custom.custom, scales it by a rank-based multiplier, picks coins or
 * diamonds, stores the result in two shared statics and calls IDManager's money check. The button
 * handlers read the displayed price text back as the amount to add or deduct through Loader,
 * record unlocks or counts in PlayerPrefs or the matching category, and every handler finishes by
 * calling CardManager's OpenCard. Start must therefore fill in the price label before any handler
 * runs.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// The GameObject's name is the only selector of behavior. It must exactly equal one of the
/// category strings switched on in Start and Purchase, or contain "Animal", "Dressing", "Home" or
/// "Garden", for the card to show or grant anything specific.
/// </summary>
public class CardItem : MonoBehaviour
{
    /// <summary>
    /// Besides being displayed, this label is where amounts are read from. Start or InitCustom
    /// write it, and Purchase, GemsReward and CoinsReward parse it back with int.Parse, so its text
    /// must stay an integer whose only separators are commas.
    /// </summary>
    public UILabel price;
    /// <summary>
    /// Set only by InitCustom, where it shows the undiscounted list price next to the reduced one
    /// in price.
    /// </summary>
    public UILabel oldPrice;
    /// <summary>
    /// Set only by InitCustom. It shows the discount as a percentage, which is one minus promo:
    /// promo 0.2 is shown as "80%".
    /// </summary>
    public UILabel promoRate;

    /// <summary>
    /// InitCustom hides all four currency icons and then turns on exactly one pair. The end of
    /// InitCustom and Purchase decide the currency from whether coinIcon or diamondIcon is active,
    /// so these icons also carry state.
    /// </summary>
    public GameObject diamondIcon;
    public GameObject coinIcon;
    /// <summary>
    /// These mark the currency of oldPrice and are always switched in step with the matching icon
    /// for the new price.
    /// </summary>
    public GameObject oldDiamondIcon;
    public GameObject oldCoinIcon;

    /// <summary>
    /// These are static, so one pair is shared by every CardItem. Each Start zeroes them, and only
    /// InitCustom can make one non-zero, so the values belong to the card whose Start ran last. At
    /// most one of the two is non-zero after InitCustom.
    /// </summary>
    public static int priceCoins;
    public static int priceDiamonds;

    /// <summary>
    /// This is the fraction of the list price that is paid, not the discount. 0.75 means paying
    /// three quarters. It keeps whatever value it held before if InitCustom meets an unrecognized
    /// rank, and that is 0 on a new component.
    /// </summary>
    private float promo;

    /// <summary>
    /// Unity calls Start once before the card's first frame. Everything the handlers later read
    /// from the labels and icons is prepared here.
    /// </summary>
    void Start ()
    {
        // The statics are cleared first so that a non-customization card never leaves behind the
        // price of an earlier customization card.
        priceCoins = 0;
        priceDiamonds = 0;

        // Each rank string selects its own sound, and "Commun" reuses the Drag sound. A rank
        // matching no case plays nothing and does not stop the rest of Start.
        switch (CardManager.cardManager.cardRank)
        {
            case "Legendaire":
            {
                Sound.sound.Legendaire();
                break;
            }
            case "Epique":
            {
                Sound.sound.Epique();
                break;
            }
            case "Rare":
            {
                Sound.sound.Rare();
                break;
            }
            case "Commun":
            {
                Sound.sound.Drag();
                break;
            }
        }

        // Both of CardManager's missing-currency objects are hidden before any price is set. They
        // start hidden on every card, whatever branch follows.
        NGUITools.SetActive(CardManager.cardManager.noCoin, false);
        NGUITools.SetActive(CardManager.cardManager.noDiamond, false);

        // The name must match exactly, including case, for the fixed categories. Each matched case
        // returns, so the Dressing/Home/Garden check below is reached only from the default
        // branch.
        switch (name)
        {
            case "Coins":
                {
                    InitCoins();
                    return;
                }
            case "Gems":
                {
                    InitGems();
                    return;
                }
            case "Potions":
                {
                    InitPotions();
                    return;
                }
            case "Plants":
                {
                    InitPlants();
                    return;
                }
            case "Food":
                {
                    InitFood();
                    return;
                }
            default:
                {
                    // "Animal" is tested before the customization keywords. A name such as
                    // "AnimalHome" would therefore go to InitAnimal and never to InitCustom.
                    if (name.Contains("Animal"))
                    {
                        InitAnimal();
                        return;
                    }
                    break;
                }
        }

        // A name matching none of these keywords gets only the rank sound and the hidden
        // missing-currency objects. priceCoins and priceDiamonds stay 0, and IDManager is not
        // called.
        if (name.Contains("Dressing") || name.Contains("Home") || name.Contains("Garden"))
        {
            InitCustom();
        }
    }

    /// <summary>
    /// The rank is mapped to a fixed coin amount written as plain text. For example, an "Epique"
    /// card shows "25", and CoinsReward later parses that same text. An unrecognized rank leaves
    /// the label with whatever text it already had.
    /// </summary>
    void InitCoins ()
    {
        switch (CardManager.cardManager.cardRank)
        {
            case "Legendaire":
            {
                price.text = "50";
                break;
            }
            case "Epique":
            {
                price.text = "25";
                break;
            }
            case "Rare":
            {
                price.text = "10";
                break;
            }
            case "Commun":
            {
                price.text = "5";
                break;
            }
        }
    }

    /// <summary>
    /// This is the diamond version of InitCoins with a smaller table. A "Rare" card shows "2",
    /// which GemsReward grants as 2 diamonds.
    /// </summary>
    void InitGems ()
    {
        switch (CardManager.cardManager.cardRank)
        {
            case "Legendaire":
            {
                price.text = "10";
                break;
            }
            case "Epique":
            {
                price.text = "5";
                break;
            }
            case "Rare":
            {
                price.text = "2";
                break;
            }
            case "Commun":
            {
                price.text = "1";
                break;
            }
        }
    }

    /// <summary>
    /// The child's name is built from the item index: index 2 looks for a child called "Potion2".
    /// Transform.Find returns null when no such child exists, and reading .gameObject then throws,
    /// so the prefab needs one child per possible index.
    /// </summary>
    void InitPotions()
    {
        NGUITools.SetActive(transform.Find("Potion" + CardManager.cardManager.cardItemOrder).gameObject, true);
    }

    /// <summary>
    /// This works like InitPotions with the "Plant" prefix. Index 4 activates the child "Plant4",
    /// the same number PlantReward later writes into its PlayerPrefs key.
    /// </summary>
    void InitPlants ()
    {
        NGUITools.SetActive(transform.Find("Plant" + CardManager.cardManager.cardItemOrder).gameObject, true);
    }

    /// <summary>
    /// The child is picked by item index only, so every Animal* card name shares the same
    /// "Animal&lt;n&gt;" children.
    /// </summary>
    void InitAnimal ()
    {
        NGUITools.SetActive(transform.Find("Animal" + CardManager.cardManager.cardItemOrder).gameObject, true);
    }

    /// <summary>
    /// This works like InitPotions with the "Food" prefix. FoodReward uses the same index as the
    /// island number in its key.
    /// </summary>
    void InitFood ()
    {
        NGUITools.SetActive(transform.Find("Food" + CardManager.cardManager.cardItemOrder).gameObject, true);
    }

    /// <summary>
    /// First the island-specific child is shown and every currency icon is reset. Then promo is set
    /// from the rank, the item's list price is looked up by card name and item index, the pair of
    /// icons for one currency is turned on, and last the chosen price is published to the statics.
    /// </summary>
    void InitCustom()
    {
        // The child is chosen by Controller.islandIndex rather than the card's item index. All
        // four icons are hidden here so that only the pair enabled in the name switch below ends
        // up visible.
        NGUITools.SetActive(transform.Find("Island" + Controller.islandIndex).gameObject, true);
        NGUITools.SetActive(coinIcon, false);
        NGUITools.SetActive(oldCoinIcon, false);
        NGUITools.SetActive(diamondIcon, false);
        NGUITools.SetActive(oldDiamondIcon, false);

        // promo and the percentage shown always add up to the whole price: 0.2 with 80%, 0.5 with
        // 50%, 0.75 with 25%. "Rare" and "Commun" share the same 0.75 multiplier, so they give the
        // same reduced price.
        switch (CardManager.cardManager.cardRank)
        {
            case "Legendaire":
            {
                promo = 0.2f;
                promoRate.text = "80%";
                break;
            }
            case "Epique":
            {
                promo = 0.5f;
                promoRate.text = "50%";
                break;
            }
            case "Rare":
            {
                promo = 0.75f;
                promoRate.text = "25%";
                break;
            }
            case "Commun":
            {
                promo = 0.75f;
                promoRate.text = "25%";
                break;
            }
        }

        // Every case has the same shape and reads from the Custom.custom field named after the
        // card. A coin price of exactly 0 marks an item sold for diamonds. cardItemOrder must be a
        // valid index into that category's priceCoin and priceDiamond arrays.
        switch (name)
        {
            case "DressingSkins":
            {
                if (Custom.custom.dressingSkins.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    // The old price shows the full list price. The new price is list price times
                    // promo, truncated toward zero by the int cast. For example, 1,250 coins at
                    // Legendaire gives 1250 × 0.2 = 250, and 999 coins at Rare gives 749.25, shown
                    // as "749". "#,##0" adds group separators, which are accepted again when
                    // parsing.
                    oldPrice.text = Custom.custom.dressingSkins.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingSkins.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    // This is the coin branch of the same calculation. For example, 37 coins at
                    // "Epique" gives 37 × 0.5 = 18.5, shown as "18", with "37" as the old price.
                    oldPrice.text = Custom.custom.dressingSkins.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingSkins.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingOutfits":
            {
                // Outfits follow the skins pattern exactly. Only the Custom.custom field that the
                // prices come from changes.
                if (Custom.custom.dressingOutfits.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingOutfits.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingOutfits.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingOutfits.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingOutfits.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingCollars":
            {
                // Collars use the same pattern with the dressingCollars price arrays.
                if (Custom.custom.dressingCollars.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingCollars.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingCollars.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingCollars.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingCollars.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingShoes":
            {
                // Shoes use the same pattern with the dressingShoes price arrays.
                if (Custom.custom.dressingShoes.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingShoes.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingShoes.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingShoes.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingShoes.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingEars":
            {
                // Ears use the same pattern with the dressingEars price arrays.
                if (Custom.custom.dressingEars.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingEars.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingEars.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingEars.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingEars.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingCostumes":
            {
                // Costumes use the same pattern with the dressingCostumes price arrays.
                if (Custom.custom.dressingCostumes.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingCostumes.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingCostumes.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingCostumes.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingCostumes.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingGlasses":
            {
                // Glasses use the same pattern with the dressingGlasses price arrays.
                if (Custom.custom.dressingGlasses.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingGlasses.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingGlasses.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingGlasses.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingGlasses.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingHats":
            {
                // Hats use the same pattern with the dressingHats price arrays.
                if (Custom.custom.dressingHats.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingHats.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingHats.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingHats.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingHats.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            case "DressingEyes":
            {
                // Eyes use the same pattern with the dressingEyes price arrays.
                if (Custom.custom.dressingEyes.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.dressingEyes.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingEyes.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.dressingEyes.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.dressingEyes.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // The Home categories start here. They keep the same coin-or-diamond test and the same
            // truncation, reading from Custom.custom's home fields.
            case "HomeCarpet":
            {
                if (Custom.custom.homeCarpet.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeCarpet.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeCarpet.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeCarpet.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeCarpet.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Chairs use the same pattern with the homeChair price arrays.
            case "HomeChair":
            {
                if (Custom.custom.homeChair.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeChair.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeChair.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeChair.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeChair.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // TVs use the same pattern with the homeTv price arrays.
            case "HomeTv":
            {
                if (Custom.custom.homeTv.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeTv.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeTv.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeTv.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeTv.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Lamps use the same pattern with the homeLamp price arrays.
            case "HomeLamp":
            {
                if (Custom.custom.homeLamp.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeLamp.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeLamp.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeLamp.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeLamp.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Tables use the same pattern with the homeTable price arrays.
            case "HomeTable":
            {
                if (Custom.custom.homeTable.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeTable.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeTable.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeTable.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeTable.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Decorations use the same pattern with the homeDeco price arrays.
            case "HomeDeco":
            {
                if (Custom.custom.homeDeco.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeDeco.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeDeco.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeDeco.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeDeco.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Sinks use the same pattern with the homeSink price arrays.
            case "HomeSink":
            {
                if (Custom.custom.homeSink.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeSink.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeSink.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeSink.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeSink.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Baths use the same pattern with the homeBath price arrays.
            case "HomeBath":
            {
                if (Custom.custom.homeBath.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeBath.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeBath.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeBath.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeBath.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Home food items use the same pattern with the homeFood price arrays.
            case "HomeFood":
            {
                if (Custom.custom.homeFood.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.homeFood.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeFood.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.homeFood.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.homeFood.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // The Garden categories start here. They follow the same pattern with Custom.custom's
            // garden fields.
            case "GardenHouse":
            {
                if (Custom.custom.gardenHouse.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.gardenHouse.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenHouse.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.gardenHouse.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenHouse.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Paths use the same pattern with the gardenPath price arrays.
            case "GardenPath":
            {
                if (Custom.custom.gardenPath.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.gardenPath.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenPath.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.gardenPath.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenPath.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Trees use the same pattern with the gardenTree price arrays.
            case "GardenTree":
            {
                if (Custom.custom.gardenTree.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.gardenTree.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenTree.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.gardenTree.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenTree.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Kennels use the same pattern with the gardenKennel price arrays.
            case "GardenKennel":
            {
                if (Custom.custom.gardenKennel.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.gardenKennel.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenKennel.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.gardenKennel.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenKennel.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Bushes use the same pattern with the gardenBush price arrays.
            case "GardenBush":
            {
                if (Custom.custom.gardenBush.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.gardenBush.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenBush.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.gardenBush.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenBush.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Barriers use the same pattern with the gardenBarrier price arrays.
            case "GardenBarrier":
            {
                if (Custom.custom.gardenBarrier.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.gardenBarrier.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenBarrier.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.gardenBarrier.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenBarrier.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
            // Planes use the same pattern with the gardenPlane price arrays.
            case "GardenPlane":
            {
                if (Custom.custom.gardenPlane.priceCoin[CardManager.cardManager.cardItemOrder] == 0)
                {
                    oldPrice.text = Custom.custom.gardenPlane.priceDiamond[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenPlane.priceDiamond[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(diamondIcon, true);
                    NGUITools.SetActive(oldDiamondIcon, true);
                }
                else
                {
                    oldPrice.text = Custom.custom.gardenPlane.priceCoin[CardManager.cardManager.cardItemOrder].ToString("#,##0");
                    price.text = ((int)(Custom.custom.gardenPlane.priceCoin[CardManager.cardManager.cardItemOrder] * promo)).ToString("#,##0");
                    NGUITools.SetActive(coinIcon, true);
                    NGUITools.SetActive(oldCoinIcon, true);
                }

                break;
            }
        }

        // The price is read back from the label rather than kept as a number, so the text must
        // stay an integer. Group separators are accepted when parsing. activeInHierarchy is also false
        // when the card itself is inactive, and in that case neither static is updated here.
        if (coinIcon.activeInHierarchy)
        {
            // For example, a label of "1,250" has its comma removed to give "1250", which parses
            // to 1250. The other static is zeroed so that only the chosen currency has a non-zero
            // price.
            priceCoins = int.Parse(price.text.Replace(",", ""), NumberStyles.AllowThousands);
            priceDiamonds = 0;
        }
        else if (diamondIcon.activeInHierarchy)
        {
            // This mirrors the coin branch, so after InitCustom at most one of the two statics is
            // non-zero.
            priceDiamonds = int.Parse(price.text.Replace(",", ""), NumberStyles.AllowThousands);
            priceCoins = 0;
        }
        // This runs after the statics are assigned, including when neither icon is active and both
        // are still 0 from Start.
        IDManager.idManager.CardCheckMoney();
    }

    /// <summary>
    /// Declining only plays the cancel sound and moves on through OpenCard. No money, PlayerPrefs
    /// or category state changes.
    /// </summary>
    public void Decline ()
    {
        Sound.sound.IAPCancel();
        CardManager.cardManager.OpenCard();
    }

    /// <summary>
    /// The amount charged is the reduced price shown on the label, not the list price. Money is
    /// deducted first, then the item is unlocked by name, and then the particle and OpenCard run.
    /// </summary>
    public void Purchase ()
    {
        Sound.sound.IAPPurchase();

        // This uses activeSelf, which looks only at the icon's own flag, unlike the
        // activeInHierarchy test in InitCustom. Any time the coin icon is not itself active, the
        // purchase is charged in diamonds.
        if (coinIcon.activeSelf)
        {
            // The amount is stored in Loader's coinsSubstract field and then CoinsImmediate is
            // called, so the field is set before that call. A "250" label sets 250.
            Loader.loader.coinsSubstract = int.Parse(price.text.Replace(",", ""), NumberStyles.AllowThousands);
            Loader.loader.CoinsImmediate();
        }
        else
        {
            // This is the diamond version of the same two steps, using diamondsSubstract and then
            // DiamondsImmediate.
            Loader.loader.diamondsSubstract = int.Parse(price.text.Replace(",", ""), NumberStyles.AllowThousands);
            Loader.loader.DiamondsImmediate();
        }

        // The case strings match those in InitCustom, so the category charged for is the one
        // unlocked. A name with no case here still pays but unlocks nothing.
        switch (name)
        {
            case "DressingSkins":
            {
                // The category's static itemOrder is set to the card's item index before
                // ItemPurchased is called on Custom.custom's instance. The static already holds
                // this card's index when that call runs.
                DressingSkins.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingSkins.ItemPurchased();
                break;
            }
            case "DressingOutfits":
            {
                DressingOutfits.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingOutfits.ItemPurchased();
                break;
            }
            case "DressingCollars":
            {
                DressingCollars.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingCollars.ItemPurchased();
                break;
            }
            case "DressingShoes":
            {
                DressingShoes.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingShoes.ItemPurchased();
                break;
            }
            case "DressingEars":
            {
                DressingEars.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingEars.ItemPurchased();
                break;
            }
            case "DressingCostumes":
            {
                DressingCostumes.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingCostumes.ItemPurchased();
                break;
            }
            case "DressingGlasses":
            {
                DressingGlasses.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingGlasses.ItemPurchased();
                break;
            }
            case "DressingHats":
            {
                DressingHats.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingHats.ItemPurchased();
                break;
            }
            case "DressingEyes":
            {
                DressingEyes.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.dressingEyes.ItemPurchased();
                break;
            }
            // The Home cases follow the same two steps for each home category class and its
            // Custom.custom instance.
            case "HomeCarpet":
            {
                HomeCarpet.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeCarpet.ItemPurchased();
                break;
            }
            case "HomeChair":
            {
                HomeChair.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeChair.ItemPurchased();
                break;
            }
            case "HomeTv":
            {
                HomeTv.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeTv.ItemPurchased();
                break;
            }
            case "HomeLamp":
            {
                HomeLamp.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeLamp.ItemPurchased();
                break;
            }
            case "HomeTable":
            {
                HomeTable.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeTable.ItemPurchased();
                break;
            }
            case "HomeDeco":
            {
                HomeDeco.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeDeco.ItemPurchased();
                break;
            }
            case "HomeSink":
            {
                HomeSink.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeSink.ItemPurchased();
                break;
            }
            case "HomeBath":
            {
                HomeBath.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeBath.ItemPurchased();
                break;
            }
            case "HomeFood":
            {
                HomeFood.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.homeFood.ItemPurchased();
                break;
            }
            // The Garden cases follow the same two steps for each garden category class and its
            // Custom.custom instance.
            case "GardenHouse":
            {
                GardenHouse.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.gardenHouse.ItemPurchased();
                break;
            }
            case "GardenPath":
            {
                GardenPath.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.gardenPath.ItemPurchased();
                break;
            }
            case "GardenTree":
            {
                GardenTree.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.gardenTree.ItemPurchased();
                break;
            }
            case "GardenKennel":
            {
                GardenKennel.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.gardenKennel.ItemPurchased();
                break;
            }
            case "GardenBush":
            {
                GardenBush.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.gardenBush.ItemPurchased();
                break;
            }
            case "GardenBarrier":
            {
                GardenBarrier.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.gardenBarrier.ItemPurchased();
                break;
            }
            case "GardenPlane":
            {
                GardenPlane.itemOrder = CardManager.cardManager.cardItemOrder;
                Custom.custom.gardenPlane.ItemPurchased();
                break;
            }
        }

        // The particle and OpenCard run only after payment and unlocking, whatever branch was
        // taken above.
        CardManager.cardManager.LoadParticle("Purchase");
        CardManager.cardManager.OpenCard();
    }

    /// <summary>
    /// The amount granted is whatever InitGems wrote into the label. For example, a "Legendaire"
    /// card shows "10", so 10 is stored in diamondsAdd before DiamondsImmediate is called.
    /// </summary>
    public void GemsReward ()
    {
        Sound.sound.Reward();
        // No NumberStyles is given here, but commas are stripped first, so "1,000" would still
        // parse as 1000. InitGems itself never writes a comma.
        Loader.loader.diamondsAdd = int.Parse(price.text.Replace(",", ""));
        Loader.loader.DiamondsImmediate();
        CardManager.cardManager.LoadParticle("Gems");
        CardManager.cardManager.OpenCard();
    }

    /// <summary>
    /// This mirrors GemsReward for coins. An "Epique" card's "25" becomes coinsAdd = 25 before
    /// CoinsImmediate is called.
    /// </summary>
    public void CoinsReward ()
    {
        Sound.sound.Reward();
        Loader.loader.coinsAdd = int.Parse(price.text.Replace(",", ""));
        Loader.loader.CoinsImmediate();
        CardManager.cardManager.LoadParticle("Coins");
        CardManager.cardManager.OpenCard();
    }

    /// <summary>
    /// This writes a flag rather than a count. Item index 3 sets "Plant3" to 1, and granting the
    /// same plant again leaves the stored value unchanged.
    /// </summary>
    public void PlantReward ()
    {
        Sound.sound.Achievement();
        PlayerPrefs.SetInt("Plant" + CardManager.cardManager.cardItemOrder, 1);
        CardManager.cardManager.LoadParticle("Purchase");
        CardManager.cardManager.OpenCard();
    }

    /// <summary>
    /// Three epic and three rare stickers are added to the in-memory counts, and each new total is
    /// saved at once. A stored epic count of 4 becomes 7.
    /// </summary>
    public void StickerReward()
    {
        Sound.sound.Achievement();
        AlbumManager.stickers.epicStickerCount += 3;
        PlayerPrefs.SetInt("StickersEpic_Won", AlbumManager.stickers.epicStickerCount);
        AlbumManager.stickers.rareStickerCount += 3;
        PlayerPrefs.SetInt("StickersRare_Won", AlbumManager.stickers.rareStickerCount);
        // The album notifications are refreshed only after both counts have been updated and
        // saved.
        NotifsManager.notifs.AlbumNotifs();
        CardManager.cardManager.LoadParticle("Purchase");
        CardManager.cardManager.OpenCard();
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so the first potion of a kind is stored as
    /// 1. Item indexes other than 1, 2 and 3 change no count, but the sound, particle and OpenCard
    /// still run.
    /// </summary>
    public void PotionReward()
    {
        Sound.sound.Achievement();
        switch (CardManager.cardManager.cardItemOrder)
        {
            case 1:
            {
                PlayerPrefs.SetInt("PotionEnergy", PlayerPrefs.GetInt("PotionEnergy") + 1);
                break;
            }
            case 2:
            {
                PlayerPrefs.SetInt("PotionFood", PlayerPrefs.GetInt("PotionFood") + 1);
                break;
            }
            case 3:
            {
                PlayerPrefs.SetInt("PotionAll", PlayerPrefs.GetInt("PotionAll") + 1);
                break;
            }
        }
        CardManager.cardManager.LoadParticle("Purchase");
        CardManager.cardManager.OpenCard();
    }

    public void FoodReward()
    {
        Sound.sound.Achievement();
        // The item index is used as the island number. Index 2 increments the key "Island2Food1"
        // by one, starting from 0 if the key was never set.
        PlayerPrefs.SetInt("Island" + CardManager.cardManager.cardItemOrder + "Food1", PlayerPrefs.GetInt("Island" + CardManager.cardManager.cardItemOrder + "Food1") + 1);

        CardManager.cardManager.LoadParticle("Purchase");
        CardManager.cardManager.OpenCard();
    }

    /// <summary>
    /// The card name picks what is unlocked, and each unlock is saved as a PlayerPrefs flag of 1. A
    /// name matching no case only plays the sound, particle and OpenCard.
    /// </summary>
    public void AnimalReward()
    {
        Sound.sound.Achievement();

        switch (name)
        {
            // For skins, the rank picks the skin slot from "Commun" = 1 up to "Legendaire" = 4.
            // Index 5 at "Epique" sets "Animal_5Skins3". An unrecognized rank sets nothing.
            case "AnimalSkins":
            switch (CardManager.cardManager.cardRank)
            {
                    case "Legendaire":
                    {
                        PlayerPrefs.SetInt("Animal_" + CardManager.cardManager.cardItemOrder + "Skins4", 1);
                        break;
                    }
                    case "Epique":
                    {
                        PlayerPrefs.SetInt("Animal_" + CardManager.cardManager.cardItemOrder + "Skins3", 1);
                        break;
                    }
                    case "Rare":
                    {
                        PlayerPrefs.SetInt("Animal_" + CardManager.cardManager.cardItemOrder + "Skins2", 1);
                        break;
                    }
                    case "Commun":
                    {
                        PlayerPrefs.SetInt("Animal_" + CardManager.cardManager.cardItemOrder + "Skins1", 1);
                        break;
                    }
                }
                break;
            // Unlike skins, the item index follows the category in this key. Index 2 sets
            // "Animal_Collars2", and hats and glasses follow the same layout.
            case "AnimalCollars":
            {
                PlayerPrefs.SetInt("Animal_Collars" + CardManager.cardManager.cardItemOrder, 1);
                break;
            }
            case "AnimalHats":
            {
                PlayerPrefs.SetInt("Animal_Hats" + CardManager.cardManager.cardItemOrder, 1);
                break;
            }
            case "AnimalGlasses":
            {
                PlayerPrefs.SetInt("Animal_Glasses" + CardManager.cardManager.cardItemOrder, 1);
                break;
            }
        }
        // Every animal branch, including an unmatched name, ends here with the purchase particle
        // and OpenCard.
        CardManager.cardManager.LoadParticle("Purchase");
        CardManager.cardManager.OpenCard();
    }
}
