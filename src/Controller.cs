/*
 * Acts as a persistent hub for localisation, in-app purchases, ads, local notifications,
 * game-service login and analytics events, mostly through static members so other scripts can call
 * it without a reference. Awake picks the UI language and font, and OnEnable wires the EasyMobile
 * purchase and ad events to static handlers. Init later chooses COPPA or standard AdMob ids and
 * loads ads, while OnIAPInitialized fills the price strings and runs CheckSubscription. The static
 * isGame flag decides, throughout, whether results go to the LoaderGame scene objects or to the
 * IDManager and Loader menu objects. Subscription and login state is kept in PlayerPrefs across
 * sessions.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

public class Controller : MonoBehaviour
{
  private NGUIFont fonts;
  private string localization;
  public static int islandCount = 6;

  /// <summary>
  /// Written only by CheckSubscription from the store receipt; while true, Init and InitAds skip
  /// choosing and loading the interstitial ad.
  /// </summary>
  public static bool isSubscriptionEnable = false;
  /// <summary>
  /// Set true when the store reports the subscription as cancelled or not auto-renewing, even if it
  /// is still active.
  /// </summary>
  public static bool isCancelled = false;
  public static bool isVisitor = false;
  /// <summary>
  /// Switches every callback between the in-game objects (LoaderGame, SoundGame) and the menu
  /// objects (IDManager, Loader, Sound); when true, menu price labels are not touched.
  /// </summary>
  public static bool isGame = false;

  public static int islandIndex;
  /// <summary>
  /// Whole days left until the next monthly subscription reward, truncated toward zero, so 29.6
  /// days gives 29.
  /// </summary>
  public static int subscriptionTime;
  /// <summary>
  /// Hours from now until the first scheduled notification, recomputed by NotificationStart on each
  /// pause.
  /// </summary>
  public static int addTime;

  public static System.TimeSpan delay;
  /// <summary>
  /// Next moment a monthly subscription reward is due, persisted as DateTime.ToBinary text under
  /// the "SubscriptionReward" key.
  /// </summary>
  public static System.DateTime checkDate;
  public static string nameNotifs;

  public static bool IsVideoAdLoading = false;
  public static bool IsInterstisialsAdLoading = false;

  /// <summary>
  /// Product names compared against EM_Settings.InAppPurchasing.Products and IAPProduct.Name, so
  /// they must match the names configured there exactly.
  /// </summary>
  private const string IAPSubscription = "com.garvevel.inu.subscription";
  private const string IAPDiamonds1 = "com.garvevel.inu.diamonds1";
  private const string IAPDiamonds2 = "com.garvevel.inu.diamonds2";
  private const string IAPDiamonds3 = "com.garvevel.inu.diamonds3";
  private const string IAPDiamonds4 = "com.garvevel.inu.diamonds4";
  private const string IAPDiamonds5 = "com.garvevel.inu.diamonds5";
  private const string IAPSpecialOffer = "com.garvevel.inu.specialoffer";
  private const string IAPOneShotOffer = "com.garvevel.inu.oneshotoffer";
  private const string IAPCoinsOffer = "com.garvevel.inu.coinspack";
  private const string IAPDiamondsOffer = "com.garvevel.inu.diamondspack";
  private const string IAPCoinsX2InGames = "com.garvevel.inu.coinsx2ingames";

  /// <summary>
  /// Price texts stay "OFF" until OnIAPInitialized receives store metadata for the matching
  /// product.
  /// </summary>
  public static string IAPDiamonds1Price = "OFF";
  public static string IAPDiamonds2Price = "OFF";
  public static string IAPDiamonds3Price = "OFF";
  public static string IAPDiamonds4Price = "OFF";
  public static string IAPDiamonds5Price = "OFF";
  public static string IAPSubscriptionPrice = "OFF";
  public static string IAPDiamonds5DiscountPrice = "OFF";
  public static string IAPSpecialOfferPrice = "OFF";
  public static string IAPOneShotOfferPrice = "OFF";
  public static string IAPCoinsOfferPrice = "OFF";
  public static string IAPDiamondsOfferPrice = "OFF";

  public static string IAPSpecialOfferDiscountPrice = "OFF";
  public static string IAPOneShotOfferDiscountPrice = "OFF";
  public static string IAPCoinsOfferDiscountPrice = "OFF";
  public static string IAPDiamondsOfferDiscountPrice = "OFF";

  public static string IAPCoinsX2InGamesPrice = "OFF";
  public static string IAPCoinsIslandPrice = "OFF";

  /// <summary>
  /// Interstitial and rewarded ids for the standard audience; Init uses the COPPA pair below
  /// instead when AgeManager.isCoppa is set.
  /// </summary>
  private const string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
  private const string RewardedID = "YOUR_ADMOB_REWARDED_ID";

  private const string InterstitialIDCOPPA = "YOUR_ADMOB_INTERSTITIAL_ID_COPPA";
  private const string RewardedIDCOPPA = "YOUR_ADMOB_REWARDED_ID_COPPA";
  /// <summary>
  /// Runs once per instance before OnEnable, so the language and font replacement are set before
  /// any UI text is drawn.
  /// </summary>
  void Awake()
  {
    // Keeps this object, and thus its event subscriptions, alive across scene loads.
    DontDestroyOnLoad(this.gameObject);

    // EasyMobile modules such as InAppPurchasing and Advertising need the runtime initialised
    // before their events and calls are used.
    if (!RuntimeManager.IsInitialized())
    RuntimeManager.Init();

    // Loads the shared NGUI font; its replacement field is pointed at a script-specific font
    // below, so labels using this font switch with the language.
    fonts = Resources.Load("Atlas/Fonts/Fonts", typeof(NGUIFont)) as NGUIFont;

    // The SystemLanguage enum name, e.g. "Russian" or "ChineseSimplified", is compared as a string
    // against each branch.
    localization = Application.systemLanguage.ToString();
    if(localization == "French")
    {
      Localization.language = "FRENCH";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "English")
    {
      Localization.language = "ENGLISH";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "German")
    {
      Localization.language = "GERMAN";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "Portuguese")
    {
      Localization.language = "PORTUGUESE";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "Spanish")
    {
      Localization.language = "SPANISH";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
     else if(localization == "Italian")
    {
      Localization.language = "ITALIAN";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "Indonesian")
    {
      Localization.language = "INDONESIAN";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "Vietnamese")
    {
      Localization.language = "VIETNAMESE";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "Turkish")
    {
      Localization.language = "TURKISH";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
    else if(localization == "Russian")
    {
      Localization.language = "RUSSIAN";
      // Cyrillic text gets its own font, while Latin-script languages above share Font_Base.
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Russian", typeof(NGUIFont)) as NGUIFont;   
    }
    else if(localization == "ChineseSimplified")
    {
      Localization.language = "CHINESESIMP";
      // Simplified Chinese, Traditional Chinese and Japanese share the same Font_Kanji
      // replacement.
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Kanji", typeof(NGUIFont)) as NGUIFont;   
    }
    else if(localization == "ChineseTraditional")
    {
      Localization.language = "CHINESETRAD";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Kanji", typeof(NGUIFont)) as NGUIFont;     
    }
    else if(localization == "Japanese")
    {
      Localization.language = "JAPANESE";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Kanji", typeof(NGUIFont)) as NGUIFont;     
    }
    else if(localization == "Korean")
    {
      Localization.language = "KOREAN";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Korean", typeof(NGUIFont)) as NGUIFont;     
    }
    else if(localization == "Thai")
    {
      Localization.language = "THAI";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Thai", typeof(NGUIFont)) as NGUIFont;
    }
    else
    {
      // Any language not listed, e.g. Dutch, falls back to English text with the base font.
      Localization.language = "ENGLISH";
      fonts.replacement = Resources.Load("Atlas/Fonts/Font_Base", typeof(NGUIFont)) as NGUIFont;
    }
  }

  /// <summary>
  /// The handlers are static, so each enabled instance adds one more registration; OnDisable
  /// removes the same ones to keep the counts balanced.
  /// </summary>
  void OnEnable()
  {
    // Hook into the Manager's events
    InAppPurchasing.InitializeSucceeded += OnIAPInitialized;
    InAppPurchasing.PurchaseCompleted += OnTransactionComplete;
    Advertising.InterstitialAdCompleted += InterstitialAdCompleted;
    Advertising.RewardedAdCompleted += HandleShowResult;
    Advertising.RewardedAdSkipped += RewardedAdSkipped;
  }

  void OnDisable()
  {
    // Remove event handlers
    InAppPurchasing.InitializeSucceeded -= OnIAPInitialized;
    InAppPurchasing.PurchaseCompleted -= OnTransactionComplete;
    Advertising.InterstitialAdCompleted -= InterstitialAdCompleted;
    Advertising.RewardedAdCompleted -= HandleShowResult;
    Advertising.RewardedAdSkipped -= RewardedAdSkipped;
  }
  
    /// <summary>
    /// Sets up notifications, ad targeting and ad loading; the ad ids must be written into
    /// EM_Settings before InitAds loads anything, or the load uses the previous defaults.
    /// </summary>
    public static void Init()
    {
        // Notifications are initialised only once the tutorial is no longer enabled.
        if (!TutoManager.tuto.isTutoEnable)
        {
            Notifs();
        }
        // Clears any pending or delivered local notifications on start; NotificationStop does
        // nothing if the notification module is not initialised yet.
        NotificationStop();

        // For COPPA users the child-directed ids and tag are applied; the interstitial id is left
        // unchanged while a subscription is active since no interstitial will be loaded.
        if (AgeManager.isCoppa)
        {
            if (!isSubscriptionEnable)
            {
                AdId interstitialID = new AdId(InterstitialIDCOPPA, InterstitialIDCOPPA);
                EM_Settings.Advertising.AdMob.DefaultInterstitialAdId = interstitialID;
            }

            // The same id is passed for both platforms of the AdId pair.
            AdId rewardedID = new AdId(RewardedIDCOPPA, RewardedIDCOPPA);
            EM_Settings.Advertising.AdMob.DefaultRewardedAdId = rewardedID;
            EM_Settings.Advertising.AdMob.TargetingSettings.TagForChildDirectedTreatment = AdChildDirectedTreatment.Yes;
        }
        else
        {
            if (!isSubscriptionEnable)
            {
                AdId interstitialID = new AdId(InterstitialID, InterstitialID);
                EM_Settings.Advertising.AdMob.DefaultInterstitialAdId = interstitialID;
            }

            AdId rewardedID = new AdId(RewardedID, RewardedID);
            EM_Settings.Advertising.AdMob.DefaultRewardedAdId = rewardedID;
            EM_Settings.Advertising.AdMob.TargetingSettings.TagForChildDirectedTreatment = AdChildDirectedTreatment.No;
        }

        // Ads are loaded only when the stored "IsCoppa" value is non-zero; a missing key reads as
        // 0 and skips loading.
        if (PlayerPrefs.GetInt("IsCoppa") != 0)
        {
            InitAds();
        }

        // These logs read AndroidId, so they show the Android side of each AdId.
        Debug.Log("Ids - tagForChildDirectedTreatment : " + EM_Settings.Advertising.AdMob.TargetingSettings.TagForChildDirectedTreatment);
        Debug.Log("Ids - InterstitialID : " + EM_Settings.Advertising.AdMob.DefaultInterstitialAdId.AndroidId);
        Debug.Log("Ids - RewardID : " + EM_Settings.Advertising.AdMob.DefaultRewardedAdId.AndroidId);
    }

    /// <summary>
    /// Loads an interstitial only for non-subscribers and always tries to load a rewarded ad; both
    /// loaders skip the request if an ad is already ready.
    /// </summary>
    public static void InitAds()
    {
        if (!isSubscriptionEnable)
        {
           LoadInterstitial();
        }
        LoadRewardVideo();
    }

    /// <summary>
    /// Runs when the store finishes initialising; walks every configured product and, for each
    /// known name, builds the price text as the store's localized price plus the ISO currency code,
    /// e.g. "4,99 € EUR".
    /// </summary>
    public static void OnIAPInitialized()
    {
        foreach (var product in EM_Settings.InAppPurchasing.Products)
        {
            if (product.Name == IAPSubscription)
            {
                // Metadata is fetched by name only inside a matching branch, so products with
                // other names are ignored.
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);                
                IAPSubscriptionPrice = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;

                // Menu labels exist only outside the game scene, so they are updated only when
                // isGame is false; the static strings are kept either way for later use.
                if (!isGame)
                IDManager.idManager.IAPSubscriptionPriceLabel.text = IAPSubscriptionPrice;

                // The subscription status is read right after its price, since receipt data is
                // available once the store is initialised.
                CheckSubscription();
            }
            if (product.Name == IAPDiamonds1)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPDiamonds1Price = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;

                if (!isGame)
                IDManager.idManager.IAPDiamonds1PriceLabel.text = IAPDiamonds1Price;
            }
            if (product.Name == IAPDiamonds2)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPDiamonds2Price = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;

                if (!isGame)
                IDManager.idManager.IAPDiamonds2PriceLabel.text = IAPDiamonds2Price;
            }
            if (product.Name == IAPDiamonds3)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPDiamonds3Price = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;

                if (!isGame)
                IDManager.idManager.IAPDiamonds3PriceLabel.text = IAPDiamonds3Price;
            }
            if (product.Name == IAPDiamonds4)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPDiamonds4Price = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;

                if (!isGame)
                IDManager.idManager.IAPDiamonds4PriceLabel.text = IAPDiamonds4Price;
            }
            if (product.Name == IAPDiamonds5)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPDiamonds5Price = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;
                // The second price is twice the store price formatted with the default decimal
                // ToString rather than the store's localized string, e.g. 4.99 with EUR gives
                // "9.98 EUR".
                IAPDiamonds5DiscountPrice = (metadata.localizedPrice * 2).ToString() + " " + metadata.isoCurrencyCode;

                if (!isGame)
                {
                IDManager.idManager.IAPDiamonds5PriceLabel.text = IAPDiamonds5Price;
                IDManager.idManager.IAPDiamonds5DiscountPriceLabel.text = IAPDiamonds5DiscountPrice;
                }
            }
            if (product.Name == IAPSpecialOffer)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPSpecialOfferPrice = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;
                IAPSpecialOfferDiscountPrice = (metadata.localizedPrice * 2).ToString() + " " + metadata.isoCurrencyCode;

                if (!isGame)
                {
                IDManager.idManager.IAPSpecialOfferPriceLabel.text = IAPSpecialOfferPrice;
                IDManager.idManager.IAPSpecialOfferPriceDiscountLabel.text = IAPSpecialOfferDiscountPrice;
                }
            }
            if (product.Name == IAPOneShotOffer)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPOneShotOfferPrice = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;
                IAPOneShotOfferDiscountPrice = (metadata.localizedPrice * 2).ToString() + " " + metadata.isoCurrencyCode;

                if (!isGame)
                {
                IDManager.idManager.IAPOneShotOfferPriceLabel.text = IAPOneShotOfferPrice;
                IDManager.idManager.IAPOneShotOfferPriceDiscountLabel.text = IAPOneShotOfferDiscountPrice;
                }
            }
            if (product.Name == IAPCoinsOffer)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPCoinsOfferPrice = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;
                IAPCoinsOfferDiscountPrice = (metadata.localizedPrice * 2).ToString() + " " + metadata.isoCurrencyCode;

                if (!isGame)
                {
                IDManager.idManager.IAPCoinsOfferPriceLabel.text = IAPCoinsOfferPrice;
                IDManager.idManager.IAPCoinsOfferPriceDiscountLabel.text = IAPCoinsOfferDiscountPrice;
                }
            }
            if (product.Name == IAPDiamondsOffer)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPDiamondsOfferPrice = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;
                IAPDiamondsOfferDiscountPrice = (metadata.localizedPrice * 2).ToString() + " " + metadata.isoCurrencyCode;

                if (!isGame)
                {
                IDManager.idManager.IAPDiamondsOfferPriceLabel.text = IAPDiamondsOfferPrice;
                IDManager.idManager.IAPDiamondsOfferPriceDiscountLabel.text = IAPDiamondsOfferDiscountPrice;
                }
            }
            if (product.Name == IAPCoinsX2InGames)
            {
                var metadata = InAppPurchasing.GetProductLocalizedData(product.Name);
                IAPCoinsX2InGamesPrice = metadata.localizedPriceString + " " + metadata.isoCurrencyCode;

                if (!isGame)
                IDManager.idManager.IAPCoinsX2InGamesPriceLabel.text =IAPCoinsX2InGamesPrice;
            }
        }
    }

    /// <summary>
    /// Grants the reward for a completed purchase by product name; a subscription purchase re-runs
    /// CheckSubscription instead of a direct reward, and unmatched names grant nothing.
    /// </summary>
    public static void OnTransactionComplete(IAPProduct product)
    {
        switch (product.Name)
        {
            case IAPDiamonds1:
                IDManager.idManager.RewardDiamonds1();
                break;
            case IAPDiamonds2:
                IDManager.idManager.RewardDiamonds2();
                break;
            case IAPDiamonds3:
                IDManager.idManager.RewardDiamonds3();
                break;
            case IAPDiamonds4:
                IDManager.idManager.RewardDiamonds4();
                break;
            case IAPDiamonds5:
                IDManager.idManager.RewardDiamonds5();
                break;
            case IAPCoinsX2InGames:
                // The double-coins purchase is the one product rewarded in both scenes, through
                // LoaderGame in the game and IDManager in the menu.
                if (isGame)
                LoaderGame.loaderGame.RewardCoinsX2InGames();
                else
                IDManager.idManager.RewardCoinsX2InGames();
                break;
            case IAPSpecialOffer:
                IDManager.idManager.RewardSpecialOffer();
                break;
            case IAPOneShotOffer:
                IDManager.idManager.RewardOneShotOffer();
                break;
            case IAPCoinsOffer:
                IDManager.idManager.RewardCoinsOffer();
                break;
            case IAPDiamondsOffer:
                IDManager.idManager.RewardDiamondsOffer();
                break;
            case IAPSubscription:
                CheckSubscription();
                break;
        }

        // A sound plays after every completed purchase, whatever the product, using the scene's
        // own sound object.
        if (isGame)
        SoundGame.sound.GameOver();
        else
        Sound.sound.IAPPurchase();
    }

    /// <summary>
    /// Reads the subscription receipt to set isCancelled and isSubscriptionEnable, then in the menu
    /// grants one reward per elapsed month, tracked by the checkDate stored under
    /// "SubscriptionReward"; "NONE" there means no reward cycle is running.
    /// </summary>
    public static void CheckSubscription()
    {
        SubscriptionInfo subscriptionInfo = InAppPurchasing.GetSubscriptionInfo(IAPSubscription);

        if (subscriptionInfo != null)
        {
            // Either a cancellation or auto-renew being off counts as cancelled; any other
            // combination, including unknown results, resets the flag to false.
            if (subscriptionInfo.isCancelled() == Result.True || subscriptionInfo.isAutoRenewing() == Result.False)
            {
                isCancelled = true;
            }
            else
            {
                isCancelled = false;
            }

            // Only an explicit True counts as subscribed; False or unknown clears the flag.
            if (subscriptionInfo.isSubscribed() == Result.True)
            {
                isSubscriptionEnable = true;
            }
            else
            {
                isSubscriptionEnable = false;
            }

            // The menu refreshes its subscription display before any reward below is granted.
            if (!isGame)
            IDManager.idManager.SubscriptionCheckMenu();

            if (isSubscriptionEnable)
            {
                if (!isGame)
                {
                    // A stored value other than "NONE" is the binary DateTime written by this
                    // method and is decoded back into checkDate.
                    if (PlayerPrefs.GetString("SubscriptionReward") != "NONE")
                    {
                        checkDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("SubscriptionReward")));
                    }

                    if (PlayerPrefs.GetString("SubscriptionReward") == "NONE")
                    {
                        // First cycle: reward at once and set the next due date one calendar month
                        // from now.
                        IDManager.idManager.RewardSubscription(1);

                        checkDate = System.DateTime.Now.AddMonths(1);
                        PlayerPrefs.SetString("SubscriptionReward", checkDate.ToBinary().ToString());
                    }
                    else if (System.DateTime.Compare(checkDate, System.DateTime.Now) <= 0)
                    {
                        // The due date has passed, so one reward is granted and the due date is
                        // moved to this month on the same day and time, then one month forward; a
                        // user returning after several months still gets a single reward per
                        // check.
                        IDManager.idManager.RewardSubscription(1);

                        // Keeps the original day when the current month has it; e.g. due day 15 at
                        // 09:00, now 3 May, gives 15 May 09:00 and then 15 June 09:00.
                        if (System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month) >= checkDate.Day)
                        {
                            checkDate = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, checkDate.Day, checkDate.Hour, checkDate.Minute, checkDate.Second);
                        }
                        else
                        {
                            // When this month is too short for the stored day, the last day of the
                            // previous month is used; e.g. due day 31, now 10 April, gives 31
                            // March, and AddMonths then gives 30 April.
                            checkDate = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month - 1, System.DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month - 1), checkDate.Hour, checkDate.Minute, checkDate.Second);
                        }
                        // AddMonths clamps to the month's last day, so a date of 31 January
                        // becomes 28 or 29 February.
                        checkDate = checkDate.AddMonths(1);
                        PlayerPrefs.SetString("SubscriptionReward", checkDate.ToBinary().ToString());
                    }

                    // Computed from checkDate after any update above, so it counts down to the
                    // next reward.
                    subscriptionTime = (int)(checkDate - System.DateTime.Now).TotalDays;
                    Debug.Log("SUB - Next Check Date :" + checkDate);
                }
            }
            else
            {
                // A lapsed subscription resets the cycle so a new subscription starts with an
                // immediate reward.
                PlayerPrefs.SetString("SubscriptionReward", "NONE");
            }
            Debug.Log("SUB - is Cancelled :" + isCancelled.ToString());
            Debug.Log("SUB - is Valid :" + isSubscriptionEnable.ToString());
        }
        else
        {
            // With no receipt info, the cycle is reset only when the product is also not owned; if
            // the store still reports it owned, the stored state is left as is.
            if (!InAppPurchasing.IsProductOwned(IAPSubscription))
            {
                if (!isGame)
                {
                    IDManager.idManager.SubscriptionCheckMenu();
                }

                PlayerPrefs.SetString("SubscriptionReward", "NONE");
                Debug.Log("SUB - is Owned :" + InAppPurchasing.IsProductOwned(IAPSubscription).ToString());
            }
        }
    }

    /// <summary>
    /// Completed restores are expected to arrive through the PurchaseCompleted event and thus
    /// OnTransactionComplete.
    /// </summary>
    public static void RestorePurchase()
    {
        InAppPurchasing.RestorePurchases();
    }

    /// <summary>
    /// Each Purchase method starts a store purchase by product name; the outcome arrives later
    /// through OnTransactionComplete, not as a return value.
    /// </summary>
    public static void PurchaseSubscription()
    {
        InAppPurchasing.Purchase(IAPSubscription);
    }

    public static void PurchaseDiamonds1()
    {
        InAppPurchasing.Purchase(IAPDiamonds1);
    }

    public static void PurchaseDiamonds2()
    {
        InAppPurchasing.Purchase(IAPDiamonds2);
    }

    public static void PurchaseDiamonds3()
    {
        InAppPurchasing.Purchase(IAPDiamonds3);
    }

    public static void PurchaseDiamonds4()
    {
        InAppPurchasing.Purchase(IAPDiamonds4);
    }

    public static void PurchaseDiamonds5()
    {
        InAppPurchasing.Purchase(IAPDiamonds5);
    }

    public static void PurchaseCoinsX2InGames()
    {
        InAppPurchasing.Purchase(IAPCoinsX2InGames);
    }

    public static void PurchaseSpecialOffer()
    {
        InAppPurchasing.Purchase(IAPSpecialOffer);
    }

    public static void PurchaseOneShotOffer()
    {
        InAppPurchasing.Purchase(IAPOneShotOffer);
    }

    public static void PurchaseCoinsOffer()
    {
        InAppPurchasing.Purchase(IAPCoinsOffer);
    }

    public static void PurchaseDiamondsOffer()
    {
        InAppPurchasing.Purchase(IAPDiamondsOffer);
    }

    /// <summary>
    /// Initialises the EasyMobile notification module; NotificationStart and NotificationStop do
    /// nothing until it reports initialised.
    /// </summary>
    public static void Notifs()
    {
        Notifications.Init();
    }

    /// <summary>
    /// "IsConnected" holds 0 for not connected, 1 for login started and 2 for logged in; a new
    /// login is started only when the value is not 1 and game services are not yet initialised.
    /// </summary>
    public static void Connect()
    {
        if (PlayerPrefs.GetInt("IsConnected") != 1)
        {
            if (!GameServices.IsInitialized())
            {
                GameServices.Init();
                // Login handlers are attached right after Init, and each removes itself once it
                // fires.
                GameServices.UserLoginFailed += LoginFailed;
                GameServices.UserLoginSucceeded += LoginSucceeded;

                // Marks the login as in progress before either callback arrives, so repeated
                // Connect calls do not start it again.
                PlayerPrefs.SetInt("IsConnected", 1);
            }
        }
    }

    /// <summary>
    /// Signs out and shows the connect button instead of the disconnect button in the menu; in the
    /// game scene only the stored state is reset.
    /// </summary>
    public static void Disconnect()
    {
        GameServices.SignOut();

        if (!isGame)
        {
            NGUITools.SetActive(Loader.loader.connectMenu, true);
            NGUITools.SetActive(Loader.loader.disconnectMenu, false);
        }

        PlayerPrefs.SetInt("IsConnected", 0);
    }

    /// <summary>
    /// Resetting to 0 lets a later Connect call try again.
    /// </summary>
    public static void LoginFailed()
    {
        PlayerPrefs.SetInt("IsConnected", 0);
        // Only this handler is removed here, so the success handler stays attached after a
        // failure.
        GameServices.UserLoginFailed -= LoginFailed;
    }

    public static void LoginSucceeded()
    {
        // 2 records a finished login; Connect skips its body when game services are already
        // initialised.
        PlayerPrefs.SetInt("IsConnected", 2);

        if (!isGame)
        {
            NGUITools.SetActive(Loader.loader.connectMenu, false);
            NGUITools.SetActive(Loader.loader.disconnectMenu, true);
        }
        GameServices.UserLoginSucceeded -= LoginSucceeded;
    }

    /// <summary>
    /// Loads the next interstitial as soon as one finishes, so one is ready for the next show.
    /// </summary>
    public static void InterstitialAdCompleted(InterstitialAdNetwork network, AdPlacement location)
    {
        LoadInterstitial();
    }

    /// <summary>
    /// A skipped rewarded ad grants nothing but still requests a new ad.
    /// </summary>
    public static void RewardedAdSkipped(RewardedAdNetwork network, AdPlacement location)
    {
        LoadRewardVideo();
    }

    /// <summary>
    /// Both loaders check readiness first, so calling them repeatedly never requests a second ad
    /// while one is ready.
    /// </summary>
    public static void LoadRewardVideo()
    { 
        if (!Advertising.IsRewardedAdReady())
        {
            Advertising.LoadRewardedAd();
        }
    }
    public static void LoadInterstitial()
    {
        if (!Advertising.IsInterstitialAdReady())
        {
            Advertising.LoadInterstitialAd();
        }
    }

    /// <summary>
    /// Called when a rewarded ad is watched to the end; grants the reward in the current scene,
    /// then preloads the next ad.
    /// </summary>
    public static void HandleShowResult(RewardedAdNetwork network, AdPlacement location)
    {
        if (isGame)
        LoaderGame.loaderGame.RewardVideo();
        else
        IDManager.idManager.RewardVideo();

        LoadRewardVideo();
    }

    /// <summary>
    /// Holds the nine notification texts after NotifsTranslation fills and shuffles them; the
    /// numbered fields below keep the unshuffled values.
    /// </summary>
    public static string[] translation = new string[9];
    public static string translation0;
    public static string translation1;
    public static string translation2;
    public static string translation3;
    public static string translation4;
    public static string translation5;
    public static string translation6;
    public static string translation7;
    public static string translation8;

    /// <summary>
    /// Cancels scheduled notifications and clears delivered ones, and is called on resume and from
    /// Init so the reminders only fire while the app is away.
    /// </summary>
    public static void NotificationStop()
    {
        if (Notifications.IsInitialized())
        {
            Notifications.CancelAllPendingLocalNotifications();
            Notifications.ClearAllDeliveredNotifications();
        }  
    }
    /// <summary>
    /// Runs only when the "Notifications" preference is 1; schedules eight reminders, the first at
    /// a fixed hour and each next one a day later.
    /// </summary>
    public static void NotificationStart()
    {
        if (PlayerPrefs.GetInt("Notifications") == 1 && Notifications.IsInitialized())
        {
            // Start notifications

            int hours = System.DateTime.Now.Hour;

            // Hour values from DateTime are 0 to 23, so one of the branches below always sets
            // addTime.
            addTime = 0;

            // Before or at 15h the first reminder lands three hours after 15h, e.g. 10h gives
            // 15-10+3=8 hours, so about 18h today; after 15h it lands at 9h next day, e.g. 17h
            // gives 18-17+15=16 and 20h gives 24-20+9=13. Minutes are not counted, so 10:40 fires
            // at 18:40.
            if (hours <= 15)
            {
                addTime = 15 - hours + 3;
            }
            else if (hours > 15 && hours <= 18)
            {
                addTime = 18 - hours + 15;
            }
            else if (hours > 18 && hours <= 24)
            {
                addTime = 24 - hours + 9;
            }

            // An empty or missing "UserName" falls back to the default title "Inu".
            if (PlayerPrefs.GetString("UserName") == "")
            {
                nameNotifs = "Inu";
            }
            else
            {
                nameNotifs = PlayerPrefs.GetString("UserName");
            }

            // Texts must be translated and shuffled before the builders read the array.
            NotifsTranslation();

            builder1 = new NotificationContent();
            builder1.title = nameNotifs;
            builder1.body = translation[1];
            // The TimeSpan is given in seconds; e.g. addTime 8 gives 28800 s, and each later
            // reminder adds 86400 s per day.
            delay = new System.TimeSpan(0, 0, addTime * 3600);
            Notifications.ScheduleLocalNotification (delay, builder1);

            builder2 = new NotificationContent();
            builder2.title = nameNotifs;
            builder2.body = translation[2];
            delay = new System.TimeSpan(0, 0, addTime * 3600 + 1 * 86400);
            Notifications.ScheduleLocalNotification (delay, builder2);

            builder3 = new NotificationContent();
            builder3.title = nameNotifs;
            builder3.body = translation[3];
            delay = new System.TimeSpan(0, 0, addTime * 3600 + 2 * 86400);
            Notifications.ScheduleLocalNotification (delay, builder3);

            builder4 = new NotificationContent();
            builder4.title = nameNotifs;
            builder4.body = translation[4];
            delay = new System.TimeSpan(0, 0, addTime * 3600 + 3 * 86400);
            Notifications.ScheduleLocalNotification (delay, builder4);

            builder5 = new NotificationContent();
            builder5.title = nameNotifs;
            builder5.body = translation[5];
            delay = new System.TimeSpan(0, 0, addTime * 3600 + 4 * 86400);
            Notifications.ScheduleLocalNotification (delay, builder5);

            builder6 = new NotificationContent();
            builder6.title = nameNotifs;
            builder6.body = translation[6];
            delay = new System.TimeSpan(0, 0, addTime * 3600 + 5 * 86400);
            Notifications.ScheduleLocalNotification (delay, builder6);

            builder7 = new NotificationContent();
            builder7.title = nameNotifs;
            builder7.body = translation[7];
            delay = new System.TimeSpan(0, 0, addTime * 3600 + 6 * 86400);
            Notifications.ScheduleLocalNotification (delay, builder7);

            builder8 = new NotificationContent();
            builder8.title = nameNotifs;
            // The last reminder takes the unshuffled translation8 field instead of an array slot.
            builder8.body = translation8;
            delay = new System.TimeSpan(0, 0, addTime * 3600 + 7 * 86400);
            Notifications.ScheduleLocalNotification (delay, builder8);
        }  
    }     

    /// <summary>
    /// Content objects of the last scheduled reminders, replaced on every NotificationStart call.
    /// </summary>
    public static NotificationContent builder1;
    public static NotificationContent builder2;
    public static NotificationContent builder3;
    public static NotificationContent builder4;
    public static NotificationContent builder5;
    public static NotificationContent builder6;
    public static NotificationContent builder7;
    public static NotificationContent builder8;

    /// <summary>
    /// Unity calls this when the app goes to or leaves the background: reminders are scheduled on
    /// pause and cleared on resume.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
           NotificationStart();
        }
        else
        {
            NotificationStop();
                     
        }
    }

    /// <summary>
    /// Fetches the nine localized texts by their key strings, copies them into the array in index
    /// order, then shuffles the array in place.
    /// </summary>
    public static void NotifsTranslation()
    {
        translation0 = Localization.Get("Hello, je suis affamé", true);
        translation1 = Localization.Get("Est-ce que je te manque ?", true);
        translation2 = Localization.Get("Je m'ennuie et en plus j'ai faim", true);
        translation3 = Localization.Get("Tu peux venir me voir ?", true);
        translation4 = Localization.Get("Hey, tu ne m'as pas oublié ?", true);
        translation5 = Localization.Get("Coucou, j ai trop envie de te voir", true);
        translation6 = Localization.Get("J'ai vraiment besoin de toi", true);
        translation7 = Localization.Get("Tu es ou ?", true);
        translation8 = Localization.Get("Je t'aime !", true);

        // Each pass writes the field whose number equals the index, so the loop direction has no
        // effect on the result.
        for (int i = translation.Length - 1; i >= 0; i--)
        {
            switch (i)
            {
                case 0:
                translation[i] = translation0;
                break;
                case 1:
                translation[i] = translation1;
                break;
                case 2:
                translation[i] = translation2;
                break;
                case 3:
                translation[i] = translation3;
                break;
                case 4:
                translation[i] = translation4;
                break;
                case 5:
                translation[i] = translation5;
                break;
                case 6:
                translation[i] = translation6;
                break;
                case 7:
                translation[i] = translation7;
                break;
                case 8:
                translation[i] = translation8;
                break;
            }
        }

        // The shuffle walks from the last index down and swaps each slot with one chosen below it.
        for (int i = translation.Length - 1; i >= 0; i--)
        {
            // Random.Range with int arguments excludes the upper bound, so the chosen index is
            // strictly less than i; at i=0, Range(0,0) returns 0 and the swap leaves the array
            // unchanged.
            int indexRandom = UnityEngine.Random.Range(0, i);
            string temp = translation[indexRandom];
            translation[indexRandom] = translation[i];
            translation[i] = temp;
        }
    }

    /// <summary>
    /// Event name built from the index, e.g. 3 gives "Island3_Unlocked".
    /// </summary>
    public static void IslandUnlocked_Analytic(int index)
    {
        Analytics.CustomEvent("Island" + index + "_Unlocked");
    }

    /// <summary>
    /// The argument is used as a prefix, e.g. "Memory" gives "Memory_Played".
    /// </summary>
    public static void MiniGames_Analytic(string index)
    {
       Analytics.CustomEvent(index + "_Played");
    }

    public static void Custom_Analytic(string index)
    {
        Analytics.CustomEvent(index + "_Purchase");
    }

    public static void Animals_Analytic(int index)
    {
        Analytics.CustomEvent("Animal" + index + "_Selected");
    }

    public static void Plants_Analytic(int index)
    {
        Analytics.CustomEvent("Plant" + index + "_Purchase");
    }

    /// <summary>
    /// The stored count comes first in the event name, e.g. 4 unlocked animals gives
    /// "4Animal_Complete"; a missing key gives "0Animal_Complete".
    /// </summary>
    public static void Animals_Funnel()
    {
        Analytics.CustomEvent(PlayerPrefs.GetInt("AnimalsUnlocked") + "Animal_Complete");
    }

    public static void Stickers_Funnel()
    {
        Analytics.CustomEvent(PlayerPrefs.GetInt("StickersUnlocked") + "Sticker_Complete");
    }

    public static void Islands_Funnel()
    {
        Analytics.CustomEvent(PlayerPrefs.GetInt("IslandsUnlocked") + "Island_Complete");
    }

    /// <summary>
    /// Event name built from the level index, e.g. 2 gives "Level2_Complete".
    /// </summary>
    public static void Level_Funnel(int index)
    {
        Analytics.CustomEvent("Level" + index + "_Complete");
    }

    /// <summary>
    /// The tutorial funnels below each send one fixed event name with no parameters.
    /// </summary>
    public static void Intro_Funnel()
    {
        Analytics.CustomEvent("Intro_Complete");
    }

    public static void TutoCuddle_Funnel()
    {
        Analytics.CustomEvent("TutoCuddle_Complete");
    }

    public static void TutoHouse_Funnel()
    {
        Analytics.CustomEvent("TutoHouse_Complete");
    }

    public static void TutoEat_Funnel()
    {
        Analytics.CustomEvent("TutoEat_Complete");
    }

    public static void TutoTeeth_Funnel()
    {
        Analytics.CustomEvent("TutoTeeth_Complete");
    }

    public static void TutoBath_Funnel()
    {
        Analytics.CustomEvent("TutoBath_Complete");
    }

    public static void TutoIsland_Funnel()
    {
        Analytics.CustomEvent("TutoIsland_Complete");
    }
}
