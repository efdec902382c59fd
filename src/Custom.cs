/*
 * Drives the customization screens for dressing, make-up, home, garden and market by keeping one
 * open category key and one item index, and forwarding actions to per-category components. Each
 * category method first calls CategoryInit, which gives the old key and index to that category's
 * component and clears them. It then stores the new key and loads the matching preview prefab from
 * Resources. Preview, Purchase, Unlock and the check methods switch on the same key, copying
 * itemOrder into the target type's static itemOrder just before each call. Home and garden pieces
 * are built and torn down from fixed lists, guarded by created flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Custom : MonoBehaviour
{

    /// <summary>
    /// Index of the chosen item inside the open category. Every dispatch below copies it into the
    /// target type's static itemOrder right before the call, so it must hold the intended value
    /// before Preview, Purchase, Unlock, CompleteCheck, UnlockCheck or ButtonOff runs. CategoryInit
    /// sets it back to 0 after using it.
    /// </summary>
    internal int itemOrder;
    /// <summary>
    /// Set back to 0 by CategoryInit together with itemOrder and itemCategory.
    /// </summary>
    internal int itemIsland;
    internal int fastAccessItemOrder;
    /// <summary>
    /// Key of the open category, such as "Hats" or "Wall". The key does three jobs. The Init
    /// methods use it as a method name for Invoke. LoadCustom uses it as a Resources path segment
    /// and passes it to Loader. Every switch matches on it. So each key must equal both a
    /// parameterless method name here and a prefab name under Preview. Null means no category is
    /// open; a C# switch on a null string matches none of these cases, so the dispatchers then do
    /// nothing.
    /// </summary>
    internal string itemCategory;

    //Scroll
    public UIScrollView scrollCustom;

    //Labels
    public UILabel priceLabel, levelRequiredLabel, levelBoostLabel, unlockMenuLevelRequiredLabel, unlockMenuPriceLabel, unlockMenuNoCoinsLabel, missionLabel, missionNumberLabel,
    marketPrice1, marketPrice2, marketPotionPrice1, marketPotionPrice2, marketPotionPrice3, marketPotionPrice4, marketPotionPrice5;

    //Materials
    public Material food;

    //Particle
    internal GameObject particle;
    /// <summary>
    /// Possible parents for the food particle. LoadParticle picks one by parentIndex, which must
    /// lie inside this array's bounds.
    /// </summary>
    public GameObject[] particleParent;

    //Prefabs
    private GameObject prefab;

    //GameObjects
    public GameObject parentCustom, surprise, itemNew, menuStore, onButton, offButton, purchaseButton, levelRequiredButton, subscriptionRequiredButton, customGift, customNoCoin, customNoDiamond, unlockIsland,
    unlockIslandNoTicket, unlockLevel, unlockNoDiamond, unlockNoCoins, levelBoostMenu, hairColorMenu, dressingHighlight, homeHighlight, gardenHighlight, makeUpHighlight, marketLocked, marketNoCoin1, marketNoCoin2,
    marketNoDiamonds1, marketNoDiamonds2, marketNoDiamonds3, marketNoDiamonds4, marketNoDiamonds5;

    //Animations
    public Animation levelBoostAnimation;

    //Sprites
    public UISprite coinIcon, diamondIcon, giftIcon, lockIcon, subscriptionIcon;

    //Transforms
    //--Clothes
    public Transform outfitsPosition, skinsPosition, eyesPosition, hatsPosition, shoesPosition, earsPosition, collarsPosition, costumesPosition, hairsPosition;
    //--MakeUp
    public Transform glassesPosition, eyelidsPosition, lipsPosition, cheeksPosition;
    //--Home
    public Transform wallPosition, groundPosition, carpetPosition, chairPosition, tvPosition, lampPosition, tablePosition, decoPosition, sinkPosition, bathPosition, foodPosition;
    //--Garden
    public Transform skyPosition, islandPosition, housePosition, pathPosition, kennelPosition, treePosition, bushPosition, barrierPosition, planePosition;

    /// <summary>
    /// Per-category components. Each dispatch writes the static itemOrder on a type and then calls
    /// the field of that same type. So for every key, the static and the instance field must refer
    /// to the same category.
    /// </summary>
    public DressingOutfits dressingOutfits;
    public DressingSkins dressingSkins;
    public DressingEyes dressingEyes;
    public DressingHats dressingHats;
    public DressingShoes dressingShoes;
    public DressingCheeks dressingCheeks;
    public DressingEyelids dressingEyelids;
    public DressingLips dressingLips;
    public DressingEars dressingEars;
    public DressingCollars dressingCollars;
    public DressingCostumes dressingCostumes;
    public DressingHairs dressingHairs;
    public DressingGlasses dressingGlasses;
    public HomeWall homeWall;
    public HomeGround homeGround;
    public HomeCarpet homeCarpet;
    public HomeChair homeChair;
    public HomeTv homeTv;
    public HomeLamp homeLamp;
    public HomeTable homeTable;
    public HomeDeco homeDeco;
    public HomeSink homeSink;
    public HomeBath homeBath;
    public HomeFood homeFood;
    public GardenSky gardenSky;
    public GardenIsland gardenIsland;
    public GardenHouse gardenHouse;
    public GardenTree gardenTree;
    public GardenBush gardenBush;
    public GardenBarrier gardenBarrier;
    public GardenKennel gardenKennel;
    public GardenPath gardenPath;
    public GardenPlane gardenPlane;
    /// <summary>
    /// isMakeUp, isMarket, isDressing, isGarden and isHome are mode flags. Each Init method sets
    /// its own flag to true and the other four to false, and each Quit method clears its own.
    /// isHomeCreated and isGardenCreated make CreateHome, CreateGarden, DestroyHome and
    /// DestroyGarden do their work only once per build and teardown cycle.
    /// </summary>
    internal bool completeCoins, isMarket, isDressing, isHome, isGarden, isMakeUp, isHomeCreated, isGardenCreated;
    /// <summary>
    /// Serialized reference that Awake copies into the static custom. LoadParticle reaches the food
    /// material through that static, not through this instance.
    /// </summary>
    public Custom customGO;
    /// <summary>
    /// Shared access point to this component. Awake assigns it from the inspector field customGO,
    /// not from this, so it points at whatever object customGO names.
    /// </summary>
    public static Custom custom;

    /// <summary>
    /// Unity runs Awake before Start, so custom is already assigned when this object's Start builds
    /// the garden.
    /// </summary>
    private void Awake()
    {
        custom = customGO;
    }

    /// <summary>
    /// When the tutorial is enabled, the garden is not built here and stays unbuilt until something
    /// calls CreateGarden.
    /// </summary>
    private void Start()
    {
        if (!TutoManager.tuto.isTutoEnable)
        {
            CreateGarden();
        }
    }

    /// <summary>
    /// Calls the character placement reset only when the bar manager does not report sleeping;
    /// otherwise the method does nothing.
    /// </summary>
    public void PetCustomShow()
    {
        if (!BarManager.bar.isSleeping)
        {
            AnimationManager.animationManager.CharacterPlacementReset();
        }
    }

    /// <summary>
    /// The house tutorial is disabled on every call, even when the home already exists. Only the
    /// first call after startup, or after DestroyHome, builds the eleven home pieces.
    /// </summary>
    public void CreateHome()
    {
        TutoManager.tuto.DisableTutoHouse();

        if (!isHomeCreated)
        {
            homeWall.Create();
            homeGround.Create();
            homeCarpet.Create();
            homeChair.Create();
            homeTv.Create();
            homeLamp.Create();
            homeTable.Create();
            homeDeco.Create();
            homeSink.Create();
            homeBath.Create();
            homeFood.Create();

            // Set after all eleven Create calls, so a repeated CreateHome skips the build until
            // DestroyHome clears the flag.
            isHomeCreated = true;
            // Home sets the character shadow depth to 3 and CreateGarden sets it to 8. The value
            // that remains is therefore the one from whichever of the two built its pieces last.
            CharacterManager.characterManager.shadow.depth = 3;

            // The TV tutorial step is enabled only on the call that actually builds the home, not
            // on repeated calls.
            TutoManager.tuto.EnableTutoTv();
        }
    }

    /// <summary>
    /// Builds the nine garden pieces once. Start calls this unless the tutorial is enabled; later
    /// calls do nothing while isGardenCreated is true.
    /// </summary>
    public void CreateGarden()
    {
        if (!isGardenCreated)
        {
            gardenSky.Create();
            gardenIsland.Create();
            gardenHouse.Create();
            gardenTree.Create();
            gardenBush.Create();
            gardenBarrier.Create();
            gardenKennel.Create();
            gardenPath.Create();
            gardenPlane.Create();

            isGardenCreated = true;
            CharacterManager.characterManager.shadow.depth = 8;

            // Both tutorial hooks fire only on the building call, so reopening an existing garden
            // does not retrigger them.
            TutoManager.tuto.TutoDragPlane();
            TutoManager.tuto.EnableTutoPlant();
        }
    }

    /// <summary>
    /// Tears down the eleven home pieces in the order CreateHome built them, and only if they were
    /// built.
    /// </summary>
    public void DestroyHome()
    {
        if (isHomeCreated)
        {
            homeWall.Destroy();
            homeGround.Destroy();
            homeCarpet.Destroy();
            homeChair.Destroy();
            homeTv.Destroy();
            homeLamp.Destroy();
            homeTable.Destroy();
            homeDeco.Destroy();
            homeSink.Destroy();
            homeBath.Destroy();
            homeFood.Destroy();

            // Called once after all pieces are gone, so assets those pieces referenced are
            // released in one pass rather than once per piece.
            Resources.UnloadUnusedAssets();

            // Cleared last so that the next CreateHome rebuilds everything.
            isHomeCreated = false;
        }
    }

    /// <summary>
    /// Garden counterpart of DestroyHome: it removes the nine pieces, frees unreferenced assets
    /// once, and then re-arms CreateGarden.
    /// </summary>
    public void DestroyGarden()
    {

        if (isGardenCreated)
        {
            gardenSky.Destroy();
            gardenIsland.Destroy();
            gardenHouse.Destroy();
            gardenTree.Destroy();
            gardenBush.Destroy();
            gardenBarrier.Destroy();
            gardenKennel.Destroy();
            gardenPath.Destroy();
            gardenPlane.Destroy();

            Resources.UnloadUnusedAssets();

            isGardenCreated = false;
        }
    }

    /// <summary>
    /// Enters dressing mode after turning off the dressing tutorial, and sets the other four mode
    /// flags to false. With no open category it opens Skins. Otherwise it reopens the stored key by
    /// calling the method of the same name; for example, "Hats" calls Hats(), which resets and
    /// reloads that category.
    /// </summary>
    public void InitDressing()
    {
        TutoManager.tuto.DisableTutoDressing();
        isMakeUp = false;
        isMarket = false;
        isDressing = true;
        isGarden = false;
        isHome = false;

        if (itemCategory == null)
        {
            Skins();
        }
        else
        {
            // Invoke finds the method by its name string. If a key and its category method ever
            // differ in spelling, this path cannot reopen that category.
            Invoke(itemCategory, 0);
        }
    }

    /// <summary>
    /// Enters home mode with the same reopen-or-default logic as InitDressing. It defaults to Wall
    /// and makes no tutorial call.
    /// </summary>
    public void InitHome()
    {
        isMakeUp = false;
        isMarket = false;
        isDressing = false;
        isGarden = false;
        isHome = true;

        if (itemCategory == null)
        {
            Wall();
        }
        else
        {
            Invoke(itemCategory, 0);
        }
    }

    /// <summary>
    /// Enters garden mode with the same reopen-or-default logic, defaulting to Island.
    /// </summary>
    public void InitGarden()
    {
        isMakeUp = false;
        isMarket = false;
        isDressing = false;
        isHome = false;
        isGarden = true;

        if (itemCategory == null)
        {
            Island();
        }
        else
        {
            Invoke(itemCategory, 0);
        }
    }

    /// <summary>
    /// Ends the make-up tutorial, then enters make-up mode. It reopens the stored key or falls back
    /// to Eyelids.
    /// </summary>
    public void InitMakeUp()
    {
        TutoManager.tuto.TutoMakeUpEnd();

        isMakeUp = true;
        isMarket = false;
        isDressing = false;
        isHome = false;
        isGarden = false;

        if (itemCategory == null)
        {
            Eyelids();
        }
        else
        {
            Invoke(itemCategory, 0);
        }
    }

    /// <summary>
    /// Market mode leaves itemCategory and any loaded preview as they are. It only hides the five
    /// no-diamond and two no-coin popups, so none are showing when the market opens.
    /// </summary>
    public void InitMarket()
    {
        isMakeUp = false;
        isMarket = true;
        isDressing = false;
        isGarden = false;
        isHome = false;

        NGUITools.SetActive(marketNoDiamonds1, false);
        NGUITools.SetActive(marketNoDiamonds2, false);
        NGUITools.SetActive(marketNoDiamonds3, false);
        NGUITools.SetActive(marketNoDiamonds4, false);
        NGUITools.SetActive(marketNoDiamonds5, false);
        NGUITools.SetActive(marketNoCoin1, false);
        NGUITools.SetActive(marketNoCoin2, false);
    }

    /// <summary>
    /// Shows the food particle for about one second. The particle and its texture are created only
    /// when none exists. Every call then restarts the removal timer.
    /// </summary>
    public void LoadParticle(int parentIndex, string particleName)
    {
        if (particle == null)
        {
            // The texture and parent are applied only at creation. A second call within the live
            // window, even with another particleName or parentIndex, keeps the first texture and
            // parent.
            custom.food.SetTexture("_MainTex", Resources.Load("Food/Textures/" + particleName, typeof(Texture2D)) as Texture2D);
            particle = NGUITools.AddChild(particleParent[parentIndex], Resources.Load("Particles/Particle - Food") as GameObject);
        }

        // Cancelling before rescheduling keeps a single pending removal and extends the lifetime.
        // For example, calls at 0 s and 0.5 s leave one particle, which is removed at 1.5 s.
        CancelInvoke("DestroyParticle");
        Invoke("DestroyParticle", 1);
    }

    /// <summary>
    /// Called by the one-second timer that LoadParticle schedules. It does nothing when no particle
    /// exists.
    /// </summary>
    public void DestroyParticle()
    {
        if (particle != null)
        {
            NGUITools.Destroy(particle);
            // Clearing the reference is what lets the next LoadParticle build a new particle.
            // Freeing unused assets then releases what the destroyed particle held.
            particle = null;
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Opens the store menu for the item at itemOrder in the open category and lets that category's
    /// component show it. The purchase tutorial is enabled first. The hair color menu is hidden
    /// unless the key is Hairs.
    /// </summary>
    public void Preview()
    {
        TutoManager.tuto.EnableTutoPurchase();

        NGUITools.SetActive(hairColorMenu, false);
        NGUITools.SetActive(menuStore, true);
        // Puts the level boost menu back at the origin with unit scale before the category preview
        // is shown.
        levelBoostMenu.transform.localPosition = Vector3.zero;
        levelBoostMenu.transform.localScale = Vector3.one;

        switch (itemCategory)
        {
            // Each case writes itemOrder into the type's static field first and then calls the
            // instance. For example, itemOrder 4 with key "Hats" sets DressingHats.itemOrder to 4,
            // then runs dressingHats.Preview.
            case "Outfits": DressingOutfits.itemOrder = itemOrder; dressingOutfits.Preview(); break;
            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.Preview(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.Preview(); break;
            case "Hats": DressingHats.itemOrder = itemOrder; dressingHats.Preview(); break;
            case "Glasses": DressingGlasses.itemOrder = itemOrder; dressingGlasses.Preview(); break;
            case "Shoes": DressingShoes.itemOrder = itemOrder; dressingShoes.Preview(); break;
            // Only Cheeks, Lips and Eyelids also notify the album make-up tutorial before
            // previewing.
            case "Cheeks": TutoManager.tuto.TutoAlbumMakeUp(); DressingCheeks.itemOrder = itemOrder; dressingCheeks.Preview(); break;
            case "Lips": TutoManager.tuto.TutoAlbumMakeUp(); DressingLips.itemOrder = itemOrder; dressingLips.Preview(); break;
            case "Eyelids": TutoManager.tuto.TutoAlbumMakeUp(); DressingEyelids.itemOrder = itemOrder; dressingEyelids.Preview(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.Preview(); break;
            case "Collars": DressingCollars.itemOrder = itemOrder; dressingCollars.Preview(); break;
            case "Costumes": DressingCostumes.itemOrder = itemOrder; dressingCostumes.Preview(); break;
            // Hairs is the only case that shows the hair color menu again after it was hidden
            // above.
            case "Hairs": NGUITools.SetActive(hairColorMenu, true); DressingHairs.itemOrder = itemOrder; dressingHairs.Preview(); break;
            case "Wall": HomeWall.itemOrder = itemOrder; homeWall.Preview(); break;
            case "Ground": HomeGround.itemOrder = itemOrder; homeGround.Preview(); break;
            case "Carpet": HomeCarpet.itemOrder = itemOrder; homeCarpet.Preview(); break;
            case "Chair": HomeChair.itemOrder = itemOrder; homeChair.Preview(); break;
            case "Tv": HomeTv.itemOrder = itemOrder; homeTv.Preview(); break;
            case "Lamp": HomeLamp.itemOrder = itemOrder; homeLamp.Preview(); break;
            case "Table": HomeTable.itemOrder = itemOrder; homeTable.Preview(); break;
            case "Deco": HomeDeco.itemOrder = itemOrder; homeDeco.Preview(); break;
            case "Sink": HomeSink.itemOrder = itemOrder; homeSink.Preview(); break;
            case "Bath": HomeBath.itemOrder = itemOrder; homeBath.Preview(); break;
            case "Food": HomeFood.itemOrder = itemOrder; homeFood.Preview(); break;
            case "Sky": GardenSky.itemOrder = itemOrder; gardenSky.Preview(); break;
            case "Island": GardenIsland.itemOrder = itemOrder; gardenIsland.Preview(); break;
            case "Tree": GardenTree.itemOrder = itemOrder; gardenTree.Preview(); break;
            case "Path": GardenPath.itemOrder = itemOrder; gardenPath.Preview(); break;
            case "Kennel": GardenKennel.itemOrder = itemOrder; gardenKennel.Preview(); break;
            case "Bush": GardenBush.itemOrder = itemOrder; gardenBush.Preview(); break;
            case "Barrier": GardenBarrier.itemOrder = itemOrder; gardenBarrier.Preview(); break;
            case "Plane": GardenPlane.itemOrder = itemOrder; gardenPlane.Preview(); break;
            case "House": GardenHouse.itemOrder = itemOrder; gardenHouse.Preview(); break;
        }
    }

    /// <summary>
    /// Sends a purchase of the item at itemOrder to the open category's component. Unlike Preview,
    /// it touches neither the store menu nor the tutorials. With a null key, no case matches.
    /// </summary>
    public void Purchase()
    {
        switch (itemCategory)
        {
            case "Outfits": DressingOutfits.itemOrder = itemOrder; dressingOutfits.Purchase(); break;
            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.Purchase(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.Purchase(); break;
            case "Hats": DressingHats.itemOrder = itemOrder; dressingHats.Purchase(); break;
            case "Glasses": DressingGlasses.itemOrder = itemOrder; dressingGlasses.Purchase(); break;
            case "Shoes": DressingShoes.itemOrder = itemOrder; dressingShoes.Purchase(); break;
            case "Cheeks": DressingCheeks.itemOrder = itemOrder; dressingCheeks.Purchase(); break;
            case "Lips": DressingLips.itemOrder = itemOrder; dressingLips.Purchase(); break;
            case "Eyelids": DressingEyelids.itemOrder = itemOrder; dressingEyelids.Purchase(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.Purchase(); break;
            case "Collars": DressingCollars.itemOrder = itemOrder; dressingCollars.Purchase(); break;
            case "Costumes": DressingCostumes.itemOrder = itemOrder; dressingCostumes.Purchase(); break;
            // As in Preview, Hairs also shows the hair color menu.
            case "Hairs": NGUITools.SetActive(hairColorMenu, true); DressingHairs.itemOrder = itemOrder; dressingHairs.Purchase(); break;
            case "Wall": HomeWall.itemOrder = itemOrder; homeWall.Purchase(); break;
            case "Ground": HomeGround.itemOrder = itemOrder; homeGround.Purchase(); break;
            case "Carpet": HomeCarpet.itemOrder = itemOrder; homeCarpet.Purchase(); break;
            case "Chair": HomeChair.itemOrder = itemOrder; homeChair.Purchase(); break;
            case "Tv": HomeTv.itemOrder = itemOrder; homeTv.Purchase(); break;
            case "Lamp": HomeLamp.itemOrder = itemOrder; homeLamp.Purchase(); break;
            case "Table": HomeTable.itemOrder = itemOrder; homeTable.Purchase(); break;
            case "Deco": HomeDeco.itemOrder = itemOrder; homeDeco.Purchase(); break;
            case "Sink": HomeSink.itemOrder = itemOrder; homeSink.Purchase(); break;
            case "Bath": HomeBath.itemOrder = itemOrder; homeBath.Purchase(); break;
            case "Food": HomeFood.itemOrder = itemOrder; homeFood.Purchase(); break;
            case "Sky": GardenSky.itemOrder = itemOrder; gardenSky.Purchase(); break;
            case "Island": GardenIsland.itemOrder = itemOrder; gardenIsland.Purchase(); break;
            case "Tree": GardenTree.itemOrder = itemOrder; gardenTree.Purchase(); break;
            case "Path": GardenPath.itemOrder = itemOrder; gardenPath.Purchase(); break;
            case "Kennel": GardenKennel.itemOrder = itemOrder; gardenKennel.Purchase(); break;
            case "Bush": GardenBush.itemOrder = itemOrder; gardenBush.Purchase(); break;
            case "Barrier": GardenBarrier.itemOrder = itemOrder; gardenBarrier.Purchase(); break;
            case "Plane": GardenPlane.itemOrder = itemOrder; gardenPlane.Purchase(); break;
            case "House": GardenHouse.itemOrder = itemOrder; gardenHouse.Purchase(); break;
        }
    }

    /// <summary>
    /// Sends an unlock of the item at itemOrder to the open category's component, using the same
    /// key-to-component mapping as Purchase.
    /// </summary>
    public void Unlock()
    {
        switch (itemCategory)
        {
            case "Outfits": DressingOutfits.itemOrder = itemOrder; dressingOutfits.Unlock(); break;
            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.Unlock(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.Unlock(); break;
            case "Hats": DressingHats.itemOrder = itemOrder; dressingHats.Unlock(); break;
            case "Glasses": DressingGlasses.itemOrder = itemOrder; dressingGlasses.Unlock(); break;
            case "Shoes": DressingShoes.itemOrder = itemOrder; dressingShoes.Unlock(); break;
            case "Cheeks": DressingCheeks.itemOrder = itemOrder; dressingCheeks.Unlock(); break;
            case "Lips": DressingLips.itemOrder = itemOrder; dressingLips.Unlock(); break;
            case "Eyelids": DressingEyelids.itemOrder = itemOrder; dressingEyelids.Unlock(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.Unlock(); break;
            case "Collars": DressingCollars.itemOrder = itemOrder; dressingCollars.Unlock(); break;
            case "Costumes": DressingCostumes.itemOrder = itemOrder; dressingCostumes.Unlock(); break;
            case "Hairs": NGUITools.SetActive(hairColorMenu, true); DressingHairs.itemOrder = itemOrder; dressingHairs.Unlock(); break;
            case "Wall": HomeWall.itemOrder = itemOrder; homeWall.Unlock(); break;
            case "Ground": HomeGround.itemOrder = itemOrder; homeGround.Unlock(); break;
            case "Carpet": HomeCarpet.itemOrder = itemOrder; homeCarpet.Unlock(); break;
            case "Chair": HomeChair.itemOrder = itemOrder; homeChair.Unlock(); break;
            case "Tv": HomeTv.itemOrder = itemOrder; homeTv.Unlock(); break;
            case "Lamp": HomeLamp.itemOrder = itemOrder; homeLamp.Unlock(); break;
            case "Table": HomeTable.itemOrder = itemOrder; homeTable.Unlock(); break;
            case "Deco": HomeDeco.itemOrder = itemOrder; homeDeco.Unlock(); break;
            case "Sink": HomeSink.itemOrder = itemOrder; homeSink.Unlock(); break;
            case "Bath": HomeBath.itemOrder = itemOrder; homeBath.Unlock(); break;
            case "Food": HomeFood.itemOrder = itemOrder; homeFood.Unlock(); break;
            case "Sky": GardenSky.itemOrder = itemOrder; gardenSky.Unlock(); break;
            case "Island": GardenIsland.itemOrder = itemOrder; gardenIsland.Unlock(); break;
            case "Tree": GardenTree.itemOrder = itemOrder; gardenTree.Unlock(); break;
            case "Path": GardenPath.itemOrder = itemOrder; gardenPath.Unlock(); break;
            case "Kennel": GardenKennel.itemOrder = itemOrder; gardenKennel.Unlock(); break;
            case "Bush": GardenBush.itemOrder = itemOrder; gardenBush.Unlock(); break;
            case "Barrier": GardenBarrier.itemOrder = itemOrder; gardenBarrier.Unlock(); break;
            case "Plane": GardenPlane.itemOrder = itemOrder; gardenPlane.Unlock(); break;
            case "House": GardenHouse.itemOrder = itemOrder; gardenHouse.Unlock(); break;
        }
    }

    /// <summary>
    /// Sets the category's itemOrder and then opens that component's not-enough-coins menu. Nothing
    /// else runs here.
    /// </summary>
    public void CompleteCheck()
    {
        switch (itemCategory)
        {
            case "Outfits": DressingOutfits.itemOrder = itemOrder; dressingOutfits.OpenNoCoinsMenu(); break;
            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.OpenNoCoinsMenu(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.OpenNoCoinsMenu(); break;
            case "Hats": DressingHats.itemOrder = itemOrder; dressingHats.OpenNoCoinsMenu(); break;
            case "Glasses": DressingGlasses.itemOrder = itemOrder; dressingGlasses.OpenNoCoinsMenu(); break;
            case "Shoes": DressingShoes.itemOrder = itemOrder; dressingShoes.OpenNoCoinsMenu(); break;
            case "Cheeks": DressingCheeks.itemOrder = itemOrder; dressingCheeks.OpenNoCoinsMenu(); break;
            case "Lips": DressingLips.itemOrder = itemOrder; dressingLips.OpenNoCoinsMenu(); break;
            case "Eyelids": DressingEyelids.itemOrder = itemOrder; dressingEyelids.OpenNoCoinsMenu(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.OpenNoCoinsMenu(); break;
            case "Collars": DressingCollars.itemOrder = itemOrder; dressingCollars.OpenNoCoinsMenu(); break;
            case "Costumes": DressingCostumes.itemOrder = itemOrder; dressingCostumes.OpenNoCoinsMenu(); break;
            case "Hairs": NGUITools.SetActive(hairColorMenu, true); DressingHairs.itemOrder = itemOrder; dressingHairs.OpenNoCoinsMenu(); break;
            case "Wall": HomeWall.itemOrder = itemOrder; homeWall.OpenNoCoinsMenu(); break;
            case "Ground": HomeGround.itemOrder = itemOrder; homeGround.OpenNoCoinsMenu(); break;
            case "Carpet": HomeCarpet.itemOrder = itemOrder; homeCarpet.OpenNoCoinsMenu(); break;
            case "Chair": HomeChair.itemOrder = itemOrder; homeChair.OpenNoCoinsMenu(); break;
            case "Tv": HomeTv.itemOrder = itemOrder; homeTv.OpenNoCoinsMenu(); break;
            case "Lamp": HomeLamp.itemOrder = itemOrder; homeLamp.OpenNoCoinsMenu(); break;
            case "Table": HomeTable.itemOrder = itemOrder; homeTable.OpenNoCoinsMenu(); break;
            case "Deco": HomeDeco.itemOrder = itemOrder; homeDeco.OpenNoCoinsMenu(); break;
            case "Sink": HomeSink.itemOrder = itemOrder; homeSink.OpenNoCoinsMenu(); break;
            case "Bath": HomeBath.itemOrder = itemOrder; homeBath.OpenNoCoinsMenu(); break;
            case "Food": HomeFood.itemOrder = itemOrder; homeFood.OpenNoCoinsMenu(); break;
            case "Sky": GardenSky.itemOrder = itemOrder; gardenSky.OpenNoCoinsMenu(); break;
            case "Island": GardenIsland.itemOrder = itemOrder; gardenIsland.OpenNoCoinsMenu(); break;
            case "Tree": GardenTree.itemOrder = itemOrder; gardenTree.OpenNoCoinsMenu(); break;
            case "Path": GardenPath.itemOrder = itemOrder; gardenPath.OpenNoCoinsMenu(); break;
            case "Kennel": GardenKennel.itemOrder = itemOrder; gardenKennel.OpenNoCoinsMenu(); break;
            case "Bush": GardenBush.itemOrder = itemOrder; gardenBush.OpenNoCoinsMenu(); break;
            case "Barrier": GardenBarrier.itemOrder = itemOrder; gardenBarrier.OpenNoCoinsMenu(); break;
            case "Plane": GardenPlane.itemOrder = itemOrder; gardenPlane.OpenNoCoinsMenu(); break;
            case "House": GardenHouse.itemOrder = itemOrder; gardenHouse.OpenNoCoinsMenu(); break;
        }
    }

    /// <summary>
    /// Sets the category's itemOrder and then opens that component's unlock menu, using the same
    /// mapping as the other dispatchers.
    /// </summary>
    public void UnlockCheck()
    {
        switch (itemCategory)
        {
            case "Outfits": DressingOutfits.itemOrder = itemOrder; dressingOutfits.OpenUnlockMenu(); break;
            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.OpenUnlockMenu(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.OpenUnlockMenu(); break;
            case "Hats": DressingHats.itemOrder = itemOrder; dressingHats.OpenUnlockMenu(); break;
            case "Glasses": DressingGlasses.itemOrder = itemOrder; dressingGlasses.OpenUnlockMenu(); break;
            case "Shoes": DressingShoes.itemOrder = itemOrder; dressingShoes.OpenUnlockMenu(); break;
            case "Cheeks": DressingCheeks.itemOrder = itemOrder; dressingCheeks.OpenUnlockMenu(); break;
            case "Lips": DressingLips.itemOrder = itemOrder; dressingLips.OpenUnlockMenu(); break;
            case "Eyelids": DressingEyelids.itemOrder = itemOrder; dressingEyelids.OpenUnlockMenu(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.OpenUnlockMenu(); break;
            case "Collars": DressingCollars.itemOrder = itemOrder; dressingCollars.OpenUnlockMenu(); break;
            case "Costumes": DressingCostumes.itemOrder = itemOrder; dressingCostumes.OpenUnlockMenu(); break;
            case "Hairs": NGUITools.SetActive(hairColorMenu, true); DressingHairs.itemOrder = itemOrder; dressingHairs.OpenUnlockMenu(); break;
            case "Wall": HomeWall.itemOrder = itemOrder; homeWall.OpenUnlockMenu(); break;
            case "Ground": HomeGround.itemOrder = itemOrder; homeGround.OpenUnlockMenu(); break;
            case "Carpet": HomeCarpet.itemOrder = itemOrder; homeCarpet.OpenUnlockMenu(); break;
            case "Chair": HomeChair.itemOrder = itemOrder; homeChair.OpenUnlockMenu(); break;
            case "Tv": HomeTv.itemOrder = itemOrder; homeTv.OpenUnlockMenu(); break;
            case "Lamp": HomeLamp.itemOrder = itemOrder; homeLamp.OpenUnlockMenu(); break;
            case "Table": HomeTable.itemOrder = itemOrder; homeTable.OpenUnlockMenu(); break;
            case "Deco": HomeDeco.itemOrder = itemOrder; homeDeco.OpenUnlockMenu(); break;
            case "Sink": HomeSink.itemOrder = itemOrder; homeSink.OpenUnlockMenu(); break;
            case "Bath": HomeBath.itemOrder = itemOrder; homeBath.OpenUnlockMenu(); break;
            case "Food": HomeFood.itemOrder = itemOrder; homeFood.OpenUnlockMenu(); break;
            case "Sky": GardenSky.itemOrder = itemOrder; gardenSky.OpenUnlockMenu(); break;
            case "Island": GardenIsland.itemOrder = itemOrder; gardenIsland.OpenUnlockMenu(); break;
            case "Tree": GardenTree.itemOrder = itemOrder; gardenTree.OpenUnlockMenu(); break;
            case "Path": GardenPath.itemOrder = itemOrder; gardenPath.OpenUnlockMenu(); break;
            case "Kennel": GardenKennel.itemOrder = itemOrder; gardenKennel.OpenUnlockMenu(); break;
            case "Bush": GardenBush.itemOrder = itemOrder; gardenBush.OpenUnlockMenu(); break;
            case "Barrier": GardenBarrier.itemOrder = itemOrder; gardenBarrier.OpenUnlockMenu(); break;
            case "Plane": GardenPlane.itemOrder = itemOrder; gardenPlane.OpenUnlockMenu(); break;
            case "House": GardenHouse.itemOrder = itemOrder; gardenHouse.OpenUnlockMenu(); break;
        }
    }

    /// <summary>
    /// Covers only the dressing and make-up keys. A home or garden key matches no case and no
    /// component is called.
    /// </summary>
    public void ButtonOff()
    {
        switch (itemCategory)
        {
            case "Outfits": DressingOutfits.itemOrder = itemOrder; dressingOutfits.ButtonOff(); break;
            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.ButtonOff(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.ButtonOff(); break;
            case "Hats": DressingHats.itemOrder = itemOrder; dressingHats.ButtonOff(); break;
            case "Glasses": DressingGlasses.itemOrder = itemOrder; dressingGlasses.ButtonOff(); break;
            case "Shoes": DressingShoes.itemOrder = itemOrder; dressingShoes.ButtonOff(); break;
            case "Cheeks": DressingCheeks.itemOrder = itemOrder; dressingCheeks.ButtonOff(); break;
            case "Lips": DressingLips.itemOrder = itemOrder; dressingLips.ButtonOff(); break;
            case "Eyelids": DressingEyelids.itemOrder = itemOrder; dressingEyelids.ButtonOff(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.ButtonOff(); break;
            case "Collars": DressingCollars.itemOrder = itemOrder; dressingCollars.ButtonOff(); break;
            case "Costumes": DressingCostumes.itemOrder = itemOrder; dressingCostumes.ButtonOff(); break;
            case "Hairs": NGUITools.SetActive(hairColorMenu, true); DressingHairs.itemOrder = itemOrder; dressingHairs.ButtonOff(); break;
        }
        // Runs after the switch, whichever case matched, so the hair color menu is left hidden
        // when the method returns.
        NGUITools.SetActive(hairColorMenu, false);
    }

    /// <summary>
    /// Moves the marker of the matching section onto the local position of that category's button
    /// transform. Dressing keys, including Glasses, move dressingHighlight. Cheeks, Eyelids and
    /// Lips move makeUpHighlight. Home keys move homeHighlight and garden keys move
    /// gardenHighlight. A null key moves nothing.
    /// </summary>
    public void CustomHighlight()
    {
        switch (itemCategory)
        {
            case "Outfits": dressingHighlight.transform.localPosition = outfitsPosition.localPosition; break;
            case "Eyes": dressingHighlight.transform.localPosition = eyesPosition.localPosition; break;
            case "Skins": dressingHighlight.transform.localPosition = skinsPosition.localPosition; break;
            case "Hats": dressingHighlight.transform.localPosition = hatsPosition.localPosition; break;
            case "Glasses": dressingHighlight.transform.localPosition = glassesPosition.localPosition; break;
            case "Shoes": dressingHighlight.transform.localPosition = shoesPosition.localPosition; break;
            case "Ears": dressingHighlight.transform.localPosition = earsPosition.localPosition; break;
            case "Collars": dressingHighlight.transform.localPosition = collarsPosition.localPosition; break;
            case "Costumes": dressingHighlight.transform.localPosition = costumesPosition.localPosition; break;
            case "Hairs": dressingHighlight.transform.localPosition = hairsPosition.localPosition; break;
            case "Cheeks": makeUpHighlight.transform.localPosition = cheeksPosition.localPosition; break;
            case "Eyelids": makeUpHighlight.transform.localPosition = eyelidsPosition.localPosition; break;
            case "Lips": makeUpHighlight.transform.localPosition = lipsPosition.localPosition; break;
            case "Wall": homeHighlight.transform.localPosition = wallPosition.localPosition; break;
            case "Ground": homeHighlight.transform.localPosition = groundPosition.localPosition; break;
            case "Carpet": homeHighlight.transform.localPosition = carpetPosition.localPosition; break;
            case "Chair": homeHighlight.transform.localPosition = chairPosition.localPosition; break;
            case "Tv": homeHighlight.transform.localPosition = tvPosition.localPosition; break;
            case "Lamp": homeHighlight.transform.localPosition = lampPosition.localPosition; break;
            case "Table": homeHighlight.transform.localPosition = tablePosition.localPosition; break;
            case "Deco": homeHighlight.transform.localPosition = decoPosition.localPosition; break;
            case "Sink": homeHighlight.transform.localPosition = sinkPosition.localPosition; break;
            case "Bath": homeHighlight.transform.localPosition = bathPosition.localPosition; break;
            case "Food": homeHighlight.transform.localPosition = foodPosition.localPosition; break;
            case "Sky": gardenHighlight.transform.localPosition = skyPosition.localPosition; break;
            case "Island": gardenHighlight.transform.localPosition = islandPosition.localPosition; break;
            case "House": gardenHighlight.transform.localPosition = housePosition.localPosition; break;
            case "Path": gardenHighlight.transform.localPosition = pathPosition.localPosition; break;
            case "Kennel": gardenHighlight.transform.localPosition = kennelPosition.localPosition; break;
            case "Tree": gardenHighlight.transform.localPosition = treePosition.localPosition; break;
            case "Bush": gardenHighlight.transform.localPosition = bushPosition.localPosition; break;
            case "Barrier": gardenHighlight.transform.localPosition = barrierPosition.localPosition; break;
            case "Plane": gardenHighlight.transform.localPosition = planePosition.localPosition; break;
        }
    }

    /// <summary>
    /// Removes the current preview prefab and the preview graphics loaded with it, then frees
    /// unreferenced assets. It does nothing before the first prefab is loaded.
    /// </summary>
    void UnloadCustom()
    {
        if (prefab != null)
        {
            NGUITools.Destroy(prefab);
            Loader.loader.PreviewGraphicsDestroy();
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Replaces the preview with the one for the current itemCategory. Each category method sets
    /// the key before calling this, so the key is not null here.
    /// </summary>
    void LoadCustom()
    {
        // Unloading first means the prefab field tracks only the newest preview under
        // parentCustom.
        UnloadCustom();

        // The scroll view is reset both before and after the prefab is added. The second reset
        // runs once the new content is a child, so the scroll view is placed against that content.
        scrollCustom.ResetPosition();
        // Loader receives the same key. UnloadCustom later pairs this call with
        // PreviewGraphicsDestroy.
        Loader.loader.PreviewGraphics(itemCategory);
        // The path comes from the key; for example, "Hats" loads the prefab at Preview/Hats.
        prefab = NGUITools.AddChild(parentCustom, Resources.Load("Preview/" + itemCategory) as GameObject);
        scrollCustom.ResetPosition();

        // Moves the highlight to the button of the category just loaded.
        CustomHighlight();
    }

    /// <summary>
    /// Only moves the highlight for the key already stored; no preview is loaded or removed.
    /// </summary>
    public void Market()
    {
        CustomHighlight();
    }

    //Category
    //--Clothes
    public void Outfits()
    {
        // This order holds in every category method. CategoryInit runs while itemCategory still
        // holds the previous key, so the old category is reset with its old itemOrder and then
        // cleared. Only then is the new key stored for LoadCustom to use. Swapping these two lines
        // would reset the newly chosen category instead of the old one.
        CategoryInit();
        itemCategory = "Outfits";
        LoadCustom();
        // Dressing and make-up categories also tell NotifsManager which category opened. Home and
        // garden categories make no such call.
        NotifsManager.notifs.Outfits();
    }

    public void Eyes()
    {
        CategoryInit();
        itemCategory = "Eyes";
        LoadCustom();
        NotifsManager.notifs.Eyes();
    }

    public void Skins()
    {
        // Default category that InitDressing opens when no key is stored.
        CategoryInit();
        itemCategory = "Skins";
        LoadCustom();
        NotifsManager.notifs.Skins();
    }

    public void Hats()
    {
        CategoryInit();
        itemCategory = "Hats";
        LoadCustom();
        NotifsManager.notifs.Hats();
    }

    public void Glasses()
    {
        CategoryInit();
        itemCategory = "Glasses";
        LoadCustom();
        NotifsManager.notifs.Glasses();
    }

    public void Shoes()
    {
        CategoryInit();
        itemCategory = "Shoes";
        LoadCustom();
        NotifsManager.notifs.Shoes();
    }

    public void Ears()
    {
        // Ears has no costume routing in CategoryInit, so it always resets through dressingEars.
        CategoryInit();
        itemCategory = "Ears";
        LoadCustom();
        NotifsManager.notifs.Ears();
    }

    public void Collars()
    {
        CategoryInit();
        itemCategory = "Collars";
        LoadCustom();
        NotifsManager.notifs.Collars();
    }

    public void Costumes()
    {
        CategoryInit();
        itemCategory = "Costumes";
        LoadCustom();
        NotifsManager.notifs.Costumes();
    }

    public void Hairs()
    {
        CategoryInit();
        itemCategory = "Hairs";
        LoadCustom();
        NotifsManager.notifs.Hairs();
    }

    //--MakeUp
    public void Eyelids()
    {
        // Default category that InitMakeUp opens when no key is stored.
        CategoryInit();
        itemCategory = "Eyelids";
        LoadCustom();
        NotifsManager.notifs.Eyelids();
    }

    public void Cheeks()
    {
        CategoryInit();
        itemCategory = "Cheeks";
        LoadCustom();
        NotifsManager.notifs.Cheeks();
    }

    public void Lips()
    {
        CategoryInit();
        itemCategory = "Lips";
        LoadCustom();
        NotifsManager.notifs.Lips();
    }

    //--Home
    public void Wall()
    {
        // Default category that InitHome opens when no key is stored.
        CategoryInit();
        itemCategory = "Wall";
        LoadCustom();
    }

    public void Ground()
    {
        CategoryInit();
        itemCategory = "Ground";
        LoadCustom();
    }

    public void Carpet()
    {
        CategoryInit();
        itemCategory = "Carpet";
        LoadCustom();
    }

    public void Chair()
    {
        CategoryInit();
        itemCategory = "Chair";
        LoadCustom();
    }

    public void Tv()
    {
        CategoryInit();
        itemCategory = "Tv";
        LoadCustom();
    }

    public void Lamp()
    {
        CategoryInit();
        itemCategory = "Lamp";
        LoadCustom();
    }

    public void Table()
    {
        CategoryInit();
        itemCategory = "Table";
        LoadCustom();
    }

    public void Deco()
    {
        CategoryInit();
        itemCategory = "Deco";
        LoadCustom();
    }

    public void Sink()
    {
        CategoryInit();
        itemCategory = "Sink";
        LoadCustom();
    }

    public void Bath()
    {
        CategoryInit();
        itemCategory = "Bath";
        LoadCustom();
    }

    public void Food()
    {
        CategoryInit();
        itemCategory = "Food";
        LoadCustom();
    }

    //--Garden
    public void Sky()
    {
        CategoryInit();
        itemCategory = "Sky";
        LoadCustom();
    }

    public void Island()
    {
        // Default category that InitGarden opens when no key is stored.
        CategoryInit();
        itemCategory = "Island";
        LoadCustom();
    }

    public void House()
    {
        CategoryInit();
        itemCategory = "House";
        LoadCustom();
    }

    public void Tree()
    {
        CategoryInit();
        itemCategory = "Tree";
        LoadCustom();
    }

    public void Kennel()
    {
        CategoryInit();
        itemCategory = "Kennel";
        LoadCustom();
    }

    public void Path()
    {
        CategoryInit();
        itemCategory = "Path";
        LoadCustom();
    }

    public void Bush()
    {
        CategoryInit();
        itemCategory = "Bush";
        LoadCustom();
    }

    public void Barrier()
    {
        CategoryInit();
        itemCategory = "Barrier";
        LoadCustom();
    }

    public void Plane()
    {
        // Like every category method, this leaves itemCategory set to its own key, so a later Init
        // method can reopen it through Invoke.
        CategoryInit();
        itemCategory = "Plane";
        LoadCustom();
    }

    /// <summary>
    /// Resets the category that is being left and leaves no category open. It first hides the store
    /// and hair color menus and drops the preview. It then passes the old itemOrder to the old
    /// category's Init. Finally it clears the key, the index and itemIsland, and enables the album
    /// tutorial. Category methods and the dressing, make-up, home and garden Quit methods call it.
    /// </summary>
    void CategoryInit()
    {
        NGUITools.SetActive(menuStore, false);
        UnloadCustom();
        NGUITools.SetActive(hairColorMenu, false);

        // The key checked here is the one being left. A null key, as on the first category choice,
        // matches no case and only the clearing below takes effect.
        switch (itemCategory)
        {
            // For slots that a costume can cover, the slot type's static isCostumes flag chooses
            // the path. When it is false, the slot's own component is reinitialized. When it is
            // true, DressingCostumes gets the same itemOrder through its matching init.
            case "Outfits":
                if (!DressingOutfits.isCostumes)
                {
                    DressingOutfits.itemOrder = itemOrder;
                    dressingOutfits.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCostumes();
                }
                break;

            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.Init(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.Init(); break;

            case "Hats":
                if (!DressingHats.isCostumes)
                {
                    DressingHats.itemOrder = itemOrder;
                    dressingHats.Init();
                    // Hats also reinitializes the hair blend shapes. It uses the costume variant
                    // when a costume hat is active.
                    dressingHairs.BlendShapeInit();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHats();
                    dressingHairs.BlendShapeCostumeInit();
                }
                break;

            case "Glasses":
                if (!DressingGlasses.isCostumes)
                {
                    DressingGlasses.itemOrder = itemOrder;
                    dressingGlasses.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitGlasses();
                }
                break;

            case "Shoes":
                if (!DressingShoes.isCostumes)
                {
                    DressingShoes.itemOrder = itemOrder;
                    dressingShoes.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitShoes();
                }
                break;

            case "Cheeks": DressingCheeks.itemOrder = itemOrder; dressingCheeks.Init(); break;
            case "Lips": DressingLips.itemOrder = itemOrder; dressingLips.Init(); break;
            case "Eyelids": DressingEyelids.itemOrder = itemOrder; dressingEyelids.Init(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.Init(); break;

            case "Collars":
                if (!DressingCollars.isCostumes)
                {
                    DressingCollars.itemOrder = itemOrder;
                    dressingCollars.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCollars();
                }
                break;

            // Leaving Costumes reinitializes five slots: collars, hairs, shoes, hats and outfits,
            // in that order. Each slot follows its own isCostumes flag and receives the same
            // itemOrder.
            case "Costumes":
                if (!DressingCollars.isCostumes)
                {
                    DressingCollars.itemOrder = itemOrder;
                    dressingCollars.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCollars();
                }
                if (!DressingHairs.isCostumes)
                {
                    DressingHairs.itemOrder = itemOrder;
                    dressingHairs.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHairs();
                }
                if (!DressingShoes.isCostumes)
                {
                    DressingShoes.itemOrder = itemOrder;
                    dressingShoes.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitShoes();
                }
                if (!DressingHats.isCostumes)
                {
                    DressingHats.itemOrder = itemOrder;
                    dressingHats.Init();
                    // The hat step inside Costumes repeats the blend-shape reset of the Hats case,
                    // so hair shape follows the hat path chosen.
                    dressingHairs.BlendShapeInit();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHats();
                    dressingHairs.BlendShapeCostumeInit();
                }
                if (!DressingOutfits.isCostumes)
                {
                    DressingOutfits.itemOrder = itemOrder;
                    dressingOutfits.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCostumes();
                }
                break;

            case "Hairs":
                if (!DressingHairs.isCostumes)
                {
                    DressingHairs.itemOrder = itemOrder;
                    dressingHairs.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHairs();
                }
                break;

            // Home and garden keys have no costume routing; each maps straight to its component's
            // Init.
            case "Wall": HomeWall.itemOrder = itemOrder; homeWall.Init(); break;
            case "Ground": HomeGround.itemOrder = itemOrder; homeGround.Init(); break;
            case "Carpet": HomeCarpet.itemOrder = itemOrder; homeCarpet.Init(); break;
            case "Chair": HomeChair.itemOrder = itemOrder; homeChair.Init(); break;
            case "Tv": HomeTv.itemOrder = itemOrder; homeTv.Init(); break;
            case "Lamp": HomeLamp.itemOrder = itemOrder; homeLamp.Init(); break;
            case "Table": HomeTable.itemOrder = itemOrder; homeTable.Init(); break;
            case "Deco": HomeDeco.itemOrder = itemOrder; homeDeco.Init(); break;
            case "Sink": HomeSink.itemOrder = itemOrder; homeSink.Init(); break;
            case "Bath": HomeBath.itemOrder = itemOrder; homeBath.Init(); break;
            case "Food": HomeFood.itemOrder = itemOrder; homeFood.Init(); break;
            case "Sky": GardenSky.itemOrder = itemOrder; gardenSky.Init(); break;
            case "Island": GardenIsland.itemOrder = itemOrder; gardenIsland.Init(); break;
            case "Tree": GardenTree.itemOrder = itemOrder; gardenTree.Init(); break;
            case "Path": GardenPath.itemOrder = itemOrder; gardenPath.Init(); break;
            case "Kennel": GardenKennel.itemOrder = itemOrder; gardenKennel.Init(); break;
            case "Bush": GardenBush.itemOrder = itemOrder; gardenBush.Init(); break;
            case "Barrier": GardenBarrier.itemOrder = itemOrder; gardenBarrier.Init(); break;
            case "Plane": GardenPlane.itemOrder = itemOrder; gardenPlane.Init(); break;
            case "House": GardenHouse.itemOrder = itemOrder; gardenHouse.Init(); break;
        }

        // Cleared only after the dispatch, which needs the old values. Afterwards the Init methods
        // fall back to their default category, and every dispatcher matches nothing until a
        // category method sets a new key.
        itemOrder = 0;
        itemCategory = null;
        itemIsland = 0;

        // Runs on every reset, including resets through the Quit methods.
        TutoManager.tuto.EnableTutoAlbum();
    }

    /// <summary>
    /// Resets and closes the open category before clearing the mode flag. Because the key is now
    /// null, the next InitDressing opens Skins.
    /// </summary>
    public void QuitDressing()
    {
        CategoryInit();
        isDressing = false;
    }

    /// <summary>
    /// Same reset as QuitDressing. Because the key is now null, the next InitMakeUp opens Eyelids.
    /// </summary>
    public void QuitMakeUp()
    {
        CategoryInit();
        isMakeUp = false;
    }

    /// <summary>
    /// Same reset. Because the key is now null, the next InitHome opens Wall.
    /// </summary>
    public void QuitDecoHome()
    {
        CategoryInit();
        isHome = false;
    }

    /// <summary>
    /// Same reset. Because the key is now null, the next InitGarden opens Island.
    /// </summary>
    public void QuitDecoGarden()
    {
        CategoryInit();
        isGarden = false;
    }

    /// <summary>
    /// Unlike the other Quit methods, this leaves itemCategory, itemOrder and the preview
    /// untouched. It only clears the mode flag.
    /// </summary>
    public void QuitMarket()
    {
        isMarket = false;
    }

    /// <summary>
    /// Reapplies the open category's Init with the current itemOrder, using the same costume
    /// routing as CategoryInit. Unlike CategoryInit, it keeps the preview prefab, itemCategory and
    /// itemOrder, and it skips the album tutorial. It can therefore run repeatedly without closing
    /// the category.
    /// </summary>
    public void ItemInit()
    {
        NGUITools.SetActive(menuStore, false);
        NGUITools.SetActive(hairColorMenu, false);

        switch (itemCategory)
        {
            case "Outfits":
                if (!DressingOutfits.isCostumes)
                {
                    DressingOutfits.itemOrder = itemOrder;
                    dressingOutfits.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCostumes();
                }
                break;

            case "Eyes": DressingEyes.itemOrder = itemOrder; dressingEyes.Init(); break;
            case "Skins": DressingSkins.itemOrder = itemOrder; dressingSkins.Init(); break;

            // Unlike the Hats case in CategoryInit, this makes no hair blend-shape call after the
            // hat init.
            case "Hats":
                if (!DressingHats.isCostumes)
                {
                    DressingHats.itemOrder = itemOrder;
                    dressingHats.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHats();
                }
                break;

            case "Glasses":
                if (!DressingGlasses.isCostumes)
                {
                    DressingGlasses.itemOrder = itemOrder;
                    dressingGlasses.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitGlasses();
                }
                break;

            case "Shoes":
                if (!DressingShoes.isCostumes)
                {
                    DressingShoes.itemOrder = itemOrder;
                    dressingShoes.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitShoes();
                }
                break;

            case "Cheeks": DressingCheeks.itemOrder = itemOrder; dressingCheeks.Init(); break;
            case "Lips": DressingLips.itemOrder = itemOrder; dressingLips.Init(); break;
            case "Eyelids": DressingEyelids.itemOrder = itemOrder; dressingEyelids.Init(); break;
            case "Ears": DressingEars.itemOrder = itemOrder; dressingEars.Init(); break;

            case "Collars":
                if (!DressingCollars.isCostumes)
                {
                    DressingCollars.itemOrder = itemOrder;
                    dressingCollars.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCollars();
                }
                break;

            // The same five-slot reset as in CategoryInit, in the same order, without the
            // blend-shape call after hats.
            case "Costumes":
                if (!DressingCollars.isCostumes)
                {
                    DressingCollars.itemOrder = itemOrder;
                    dressingCollars.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCollars();
                }
                if (!DressingHairs.isCostumes)
                {
                    DressingHairs.itemOrder = itemOrder;
                    dressingHairs.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHairs();
                }
                if (!DressingShoes.isCostumes)
                {
                    DressingShoes.itemOrder = itemOrder;
                    dressingShoes.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitShoes();
                }
                if (!DressingHats.isCostumes)
                {
                    DressingHats.itemOrder = itemOrder;
                    dressingHats.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHats();
                }
                if (!DressingOutfits.isCostumes)
                {
                    DressingOutfits.itemOrder = itemOrder;
                    dressingOutfits.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitCostumes();
                }
                break;

            case "Hairs":
                if (!DressingHairs.isCostumes)
                {
                    DressingHairs.itemOrder = itemOrder;
                    dressingHairs.Init();
                }
                else
                {
                    DressingCostumes.itemOrder = itemOrder;
                    dressingCostumes.InitHairs();
                }
                break;

            // Home and garden keys map directly to their component's Init here as well.
            case "Wall": HomeWall.itemOrder = itemOrder; homeWall.Init(); break;
            case "Ground": HomeGround.itemOrder = itemOrder; homeGround.Init(); break;
            case "Carpet": HomeCarpet.itemOrder = itemOrder; homeCarpet.Init(); break;
            case "Chair": HomeChair.itemOrder = itemOrder; homeChair.Init(); break;
            case "Tv": HomeTv.itemOrder = itemOrder; homeTv.Init(); break;
            case "Lamp": HomeLamp.itemOrder = itemOrder; homeLamp.Init(); break;
            case "Table": HomeTable.itemOrder = itemOrder; homeTable.Init(); break;
            case "Deco": HomeDeco.itemOrder = itemOrder; homeDeco.Init(); break;
            case "Sink": HomeSink.itemOrder = itemOrder; homeSink.Init(); break;
            case "Bath": HomeBath.itemOrder = itemOrder; homeBath.Init(); break;
            case "Food": HomeFood.itemOrder = itemOrder; homeFood.Init(); break;
            case "Sky": GardenSky.itemOrder = itemOrder; gardenSky.Init(); break;
            case "Island": GardenIsland.itemOrder = itemOrder; gardenIsland.Init(); break;
            case "Tree": GardenTree.itemOrder = itemOrder; gardenTree.Init(); break;
            case "Path": GardenPath.itemOrder = itemOrder; gardenPath.Init(); break;
            case "Kennel": GardenKennel.itemOrder = itemOrder; gardenKennel.Init(); break;
            case "Bush": GardenBush.itemOrder = itemOrder; gardenBush.Init(); break;
            case "Barrier": GardenBarrier.itemOrder = itemOrder; gardenBarrier.Init(); break;
            case "Plane": GardenPlane.itemOrder = itemOrder; gardenPlane.Init(); break;
            case "House": GardenHouse.itemOrder = itemOrder; gardenHouse.Init(); break;
        }
    }

}
