/*
 * Runs the island selection menu: each island button stores Controller.islandIndex, and
 * IslandUnlock spends a ticket to unlock an island. IslandUnlock follows one of three paths: an
 * item preview (Custom.custom.itemIsland not 0), the market, or the island menu itself. On the
 * island menu path it plays the unlock animation and a firework, then opens the bonus menu 3.5
 * seconds later through IslandUnlockedMenu. All three paths call IslandPurchased, which stores the
 * unlock and its notification flags in PlayerPrefs.
 */
using UnityEngine;

public class IslandManager : MonoBehaviour
{
    public GameObject parent;
    public Animation[] islandUnlockedAnimation;
    public Animation islandTicketAnimation;
    /// <summary>
    /// Lock overlays indexed by island. Init hides the ones already unlocked, and LoadParticle
    /// parents the firework to the selected one.
    /// </summary>
    public GameObject[] islandUnlocked;
    internal GameObject particle;

    public void Init()
    {
        // Island keys run from Island0 to Island(islandCount - 1); a stored 1 means the island is
        // unlocked.
        for (int a = 0; a < Controller.islandCount; a++)
        {
            if (PlayerPrefs.GetInt("Island" + a) == 1)
            {
                NGUITools.SetActive(this.islandUnlocked[a], false);
            }
        }
        TutoManager.tuto.DisableTutoPlane();
    }

    public void baseIsland()
    {
        Controller.islandIndex = 0;
    }

    public void FlowerIsland()
    {
        // The flower island runs no lock check here and only advances the unlock tutorial.
        Controller.islandIndex = 1;
        TutoManager.tuto.EnableTutoUnlock();
    }

    public void OrientalIsland()
    {
        Controller.islandIndex = 2;
        // Islands 2 to 5 ask IDManager to check the lock for the stored index.
        IDManager.idManager.IslandCheckLock(Controller.islandIndex);
    }

    public void CandiesIsland()
    {
        Controller.islandIndex = 3;
        IDManager.idManager.IslandCheckLock(Controller.islandIndex);
    }

    public void SmileysIsland()
    {
        Controller.islandIndex = 4;
        IDManager.idManager.IslandCheckLock(Controller.islandIndex);
    }

    public void UnicornIsland()
    {
        Controller.islandIndex = 5;
        IDManager.idManager.IslandCheckLock(Controller.islandIndex);
    }

    public void IslandSecMenuGraphics()
    {
        Loader.loader.IslandsMenuGraphicsDestroy();
        Loader.loader.IslandsMenuSecGraphics();
    }

    public void IslandUnlock()
    {
        // Count the unlock and apply a ticketsSubstract of 1 through TicketsImmediate before
        // choosing a path, so all three paths share this step.
        PlayerPrefs.SetInt("IslandsUnlocked", PlayerPrefs.GetInt("IslandsUnlocked") + 1);
        Controller.Islands_Funnel();
        Loader.loader.ticketsSubstract = 1;
        Loader.loader.TicketsImmediate();
        // A nonzero itemIsland means the unlock came from an item preview: that island is
        // unlocked, the item sprite gets full colour, and its notification key is set to 2.
        if (Custom.custom.itemIsland != 0)
        {
            Sound.sound.IAPPurchase();
            IslandPurchased(Custom.custom.itemIsland);
            Controller.IslandUnlocked_Analytic(Custom.custom.itemIsland);
            Custom.custom.Preview();
            Item.itemSpriteUpdate.color = Color.white;
            PlayerPrefs.SetInt("Notifs_" + Custom.custom.itemCategory + "_Island" + Custom.custom.itemIsland, 2);
            Loader.loader.LoadParticle("Purchase");
            NotifsManager.notifs.IslandsNotifs();
        }
        else if (Custom.custom.isMarket)
        {
            Sound.sound.IAPPurchase();
            IslandPurchased(MarketFood.islandOrder);
            Controller.IslandUnlocked_Analytic(MarketFood.islandOrder);
            NGUITools.SetActive(Custom.custom.marketLocked, false);
            Loader.loader.MarketIslandGraphicsDestroy();
            Loader.loader.MarketIslandGraphics();
            IDManager.idManager.MarketFoodCheckMoney();
            Loader.loader.LoadParticle("Purchase");
            NotifsManager.notifs.IslandsNotifs();
        }
        else
        {
            // Block input while the animation plays; IslandUnlockedMenu lifts the block after 3.5
            // seconds.
            NGUITools.SetActive(Loader.loader.disableInput, true);
            Sound.sound.IslandUnlock();
            LoadParticle();
            Invoke("IslandUnlockedMenu", 3.5f);
            // islandIndex must be a valid index into both islandUnlockedAnimation and
            // islandUnlocked.
            this.islandUnlockedAnimation[Controller.islandIndex].Play();
            this.islandTicketAnimation.Play();
            IslandPurchased(Controller.islandIndex);
            Controller.IslandUnlocked_Analytic(Controller.islandIndex);
        }
    }

    /// <summary>
    /// Marks the island as unlocked, raises the market notification count and flags all four area
    /// notifications for it. The area the player is in has its flag cleared, and in the market the
    /// count increase is undone. Also resets the travel timer in both PlayerPrefs and
    /// TravelManager.
    /// </summary>
    private void IslandPurchased(int index)
    {
        PlayerPrefs.SetInt("Island" + index, 1);
        PlayerPrefs.SetInt("Notifs_Market", PlayerPrefs.GetInt("Notifs_Market") + 1);
        PlayerPrefs.SetInt("Notifs_MarketIsland" + index, 1);
        PlayerPrefs.SetInt("Notifs_DressingIsland" + index, 1);
        PlayerPrefs.SetInt("Notifs_DecoHomeIsland" + index, 1);
        PlayerPrefs.SetInt("Notifs_DecoGardenIsland" + index, 1);
        if (Custom.custom.isDressing)
        {
            PlayerPrefs.SetInt("Notifs_DressingIsland" + index, 0);
        }
        else if (Custom.custom.isHome)
        {
            PlayerPrefs.SetInt("Notifs_DecoHomeIsland" + index, 0);
        }
        else if (Custom.custom.isGarden)
        {
            PlayerPrefs.SetInt("Notifs_DecoGardenIsland" + index, 0);
        }
        else if (Custom.custom.isMarket)
        {
            PlayerPrefs.SetInt("Notifs_Market", PlayerPrefs.GetInt("Notifs_Market") - 1);
            PlayerPrefs.SetInt("Notifs_MarketIsland" + index, 0);
        }
        PlayerPrefs.SetInt("Travel_Timer", 0);
        TravelManager.travel.timer = 0;
    }

    /// <summary>
    /// Invoked after the unlock animation: shows the bonus panel, loads the Skins, Outfits and
    /// Costumes bonus graphics, removes the firework and re-enables input.
    /// </summary>
    private void IslandUnlockedMenu()
    {
        NGUITools.SetActive(this.parent, true);
        Sound.sound.IslandBonus();
        Loader.loader.BonusGraphics("Skins");
        Loader.loader.BonusGraphics("Outfits");
        Loader.loader.BonusGraphics("Costumes");
        DestroyParticle();
        Loader.loader.IslandsBonusGraphics();
        NotifsManager.notifs.IslandsNotifs();
        NGUITools.SetActive(Loader.loader.disableInput, false);
    }

    /// <summary>
    /// Only one firework exists at a time, parented to the overlay of the island being unlocked.
    /// </summary>
    private void LoadParticle()
    {
        if (this.particle == null)
        {
            this.particle = NGUITools.AddChild(this.islandUnlocked[Controller.islandIndex], (Resources.Load("Particles/Particle - Island Firework") as GameObject));
        }
    }

    private void DestroyParticle()
    {
        if (this.particle != null)
        {
            NGUITools.Destroy(this.particle);
            this.particle = null;
            Resources.UnloadUnusedAssets();
        }
    }
}
