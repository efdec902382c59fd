/*
 * Runs the game's shop, offer, advertising and video-reward screens from one scene component. At
 * Start it copies store price strings into labels, schedules a timed special offer and starts a
 * one-second counter that gates interstitial ads. Reward methods read amounts from label text and
 * pass them to the static loader, which applies them through its *Immediate calls. Each
 * VideoReward* call records one pending reward in a set of flags that RewardVideo later pays out.
 * The checkMoney string remembers which screen last checked affordability, so CheckMoneyAfterIAP
 * can run that check again by method name.
 */
using System;
using UnityEngine;
using EasyMobile;
using AnimationOrTween;
using static AlbumManager;
using static Custom;
using static Controller;
using static Loader;
using static NGUITools;
using static Sound;
using Random = UnityEngine.Random;

public class IDManager : MonoBehaviour
{
	/// <summary>
	/// Parsed as a plain int in RewardVideo without removing commas, so the text must hold digits
	/// only, e.g. "50" and not "1,000".
	/// </summary>
	public UILabel diamondReward;
	
	/// <summary>
	/// Read the same way as diamondReward, by a plain int.Parse, when a coins video reward is paid.
	/// </summary>
	public UILabel coinReward;
	
	/// <summary>
	/// Shows subscriptionTime, or "30" when subscriptionTime is below 1.
	/// </summary>
	public UILabel subscriptionReward;
	
	/// <summary>
	/// Each VideoReward* method sets exactly one of these seven flags to true and the others to
	/// false. RewardVideo tests them in the order energy, diamond, potion, market, custom, wheel,
	/// coins and pays only the first one that is set.
	/// </summary>
	bool isRewardEnergy = false;
	
	bool isRewardDiamond = false;
	
	bool isRewardPotion = false;
	
	bool isRewardMarket = false;
	
	bool isRewardCustom = false;
	
	bool isRewardWheel = false;
	
	bool isRewardCoins = false;
	
	/// <summary>
	/// Used as a PlayerPrefs key whose count goes up by one when a market video reward pays. A key
	/// containing "Food1" picks particle index 0, and any other key picks index 1.
	/// </summary>
	public static string marketName;
	
	/// <summary>
	/// Picks which custom category gets ItemPurchased in RewardVideo and NoVideoPurchase. A name
	/// that matches no branch grants nothing, but the particle and sound still play.
	/// </summary>
	public static string customName;
	
	public GameObject[] connectIos;
	
	/// <summary>
	/// Every entry is switched on in Awake.
	/// </summary>
	public GameObject[] connectGoogle;
	
	/// <summary>
	/// These objects are switched on or off together, following whether the subscription is active
	/// and not cancelled.
	/// </summary>
	public GameObject[] subscription;
	
	/// <summary>
	/// MENUS
	/// </summary>
	
	public GameObject subscriptionUnlockMenu;
	
	public GameObject subscriptionPurchaseMenu;
	
	public GameObject subscriptionRewardMenu;
	
	public GameObject subscriptionWaitMenu;
	
	/// <summary>
	/// Each menu opens by playing its clip forward with EnableThenPlay. Its background TweenAlpha
	/// below is then played forward and reset to its start.
	/// </summary>
	public Animation oneShotOfferMenu;
	
	public Animation diamondsOfferMenu;
	
	public Animation coinsOfferMenu;
	
	public Animation specialOfferMenu;
	
	public Animation noVideoMenu;
	
	public Animation subscriptionMenu;
	
	public TweenAlpha oneShotOfferMenuBG;
	
	public TweenAlpha diamondsOfferMenuBG;
	
	public TweenAlpha coinsOfferMenuBG;
	
	public TweenAlpha specialOfferMenuBG;
	
	public TweenAlpha noVideoMenuBG;
	
	public TweenAlpha subscriptionMenuBG;
	
	public GameObject policyMenu;
	
	public GameObject noVideoPurchaseMenu;
	
	/// <summary>
	/// TIMER
	/// </summary>
	
	public UILabel offerTimer;
	
	public UILabel offerTimerAlwaysVisible;
	
	public GameObject specialOfferVignette;
	
	/// <summary>
	/// Seconds left on the special offer. It starts at 1800, shown as 30:00, and is saved to
	/// PlayerPrefs every 20 ticks.
	/// </summary>
	int timer;
	
	public Animation diamondAnimation;
	
	public Animation potionAnimation;
	
	public UILabel IAPCoinsLabel;
	
	public UILabel IAPStickers1Label;
	
	public UILabel IAPStickers2Label;
	
	public UILabel IAPStickers3Label;
	
	public UILabel IAPDiamonds1Label;
	
	public UILabel IAPDiamonds2Label;
	
	public UILabel IAPDiamonds3Label;
	
	public UILabel IAPDiamonds4Label;
	
	public UILabel IAPDiamonds5Label;
	
	public UILabel IAPSpecialOfferDiamondsLabel;
	
	public UILabel IAPSpecialOfferCoinsLabel;
	
	public UILabel IAPSpecialOfferPotionsLabel;
	
	public UILabel IAPOneShotOfferDiamondsLabel;
	
	public UILabel IAPOneShotOfferCoinsLabel;
	
	public UILabel IAPOneShotOfferPotionsLabel;
	
	public UILabel IAPCoinsOfferDiamondsLabel;
	
	public UILabel IAPCoinsOfferCoinsLabel;
	
	public UILabel IAPCoinsOfferPotionsLabel;
	
	public UILabel IAPDiamondsOfferDiamondsLabel;
	
	public UILabel IAPDiamondsOfferCoinsLabel;
	
	public UILabel IAPDiamondsOfferPotionsLabel;
	
	public UILabel IAPCoinsPriceLabel;
	
	public UILabel IAPStickers1PriceLabel;
	
	public UILabel IAPStickers2PriceLabel;
	
	public UILabel IAPStickers3PriceLabel;
	
	public UILabel IAPSubscriptionPriceLabel;
	
	public UILabel IAPDiamonds1PriceLabel;
	
	public UILabel IAPDiamonds2PriceLabel;
	
	public UILabel IAPDiamonds3PriceLabel;
	
	public UILabel IAPDiamonds4PriceLabel;
	
	public UILabel IAPDiamonds5PriceLabel;
	
	public UILabel IAPSpecialOfferPriceLabel;
	
	public UILabel IAPOneShotOfferPriceLabel;
	
	public UILabel IAPCoinsOfferPriceLabel;
	
	public UILabel IAPDiamondsOfferPriceLabel;
	
	public UILabel IAPCoinsX2InGamesPriceLabel;
	
	public UILabel IAPSpecialOfferPriceDiscountLabel;
	
	public UILabel IAPOneShotOfferPriceDiscountLabel;
	
	public UILabel IAPCoinsOfferPriceDiscountLabel;
	
	public UILabel IAPDiamondsOfferPriceDiscountLabel;
	
	public UILabel IAPDiamonds5DiscountPriceLabel;
	
	public UILabel noVideoPriceLabel;
	
	public GameObject IAPCoinsX2Menu;
	
	public GameObject IAPCoinsVideoMenu;
	
	public GameObject IAPNoCoins;
	
	public GameObject IAPStickersNoCoins1;
	
	public GameObject IAPStickersNoCoins2;
	
	public GameObject IAPStickersNoCoins3;
	
	public GameObject noVideoNoCoins;
	
	public GameObject restoreMenu;
	
	/// <summary>
	/// Set in the Inspector and copied into the static idManager in Awake, so other code can reach
	/// this instance through that static.
	/// </summary>
	public IDManager idManagerGO;
	
    public static IDManager idManager;

    /// <summary>
    /// Sets the static reference before any Start method runs. A stored IsConnected value of 2
    /// triggers Connect on load.
    /// </summary>
    void Awake()
	{
		idManager = idManagerGO;
		if (PlayerPrefs.GetInt("IsConnected") == 2)
		{
			Connect();
		}
		// The restore menu always starts hidden.
		SetActive(restoreMenu, false);
		for (int i = 0; i < connectGoogle.Length; i++)
		{
			SetActive(connectGoogle[i], true);
		}
	}

	public void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the policy menu shows until
		// AcceptPolicy stores 1.
		if (PlayerPrefs.GetInt("Policy") == 0)
		{
			SetActive(policyMenu, true);
		}
		// On a new day outside the tutorial, both offer flags return to 0, so the special offer
		// and one limited offer can show again.
		if (TimeCompare.newDay == true && !TutoManager.tuto.isTutoEnable)
        {
			PlayerPrefs.SetInt("Special_Offer", 0);
			PlayerPrefs.SetInt("Offer_Was_Shown", 0);
		}
		if (!TutoManager.tuto.isTutoEnable)
		{
			// The offer is scheduled only when it has not expired (state 2) and bonusDay is even
			// and above 1. For example, day 4 schedules it, while day 1 and day 3 take the else
			// branch, which resets the stored countdown to 1800 and hides the vignette.
			if (PlayerPrefs.GetInt("Special_Offer") != 2 && BonusManager.bonusManager.bonusDay % 2 == 0 && BonusManager.bonusManager.bonusDay > 1)
			{
				Invoke("SpecialOffer", 2.0f);
			}
			else
			{
				PlayerPrefs.SetInt("Special_Offer_Timer", 1800);
				SetActive(specialOfferVignette, false);
			}
		}
		// Starts counting adsTimer once per second with no delay. The counter is static, so
		// ShowAdsImmediate reads the same count.
		InvokeRepeating("AdsTimer", 0.0f, 1.0f);
		// Game_CoinX2 is set to 1 by RewardCoinsX2InGames, so the purchase menu stays hidden once
		// bought.
		if (PlayerPrefs.GetInt("Game_CoinX2") == 1)
		{
			SetActive(IAPCoinsX2Menu, false);
		}
		// Copies each store price string as it is. The *Discount* labels take their own separate
		// Controller values.
		IAPSubscriptionPriceLabel.text = Controller.IAPSubscriptionPrice;
		IAPDiamonds1PriceLabel.text = Controller.IAPDiamonds1Price;
		IAPDiamonds2PriceLabel.text = Controller.IAPDiamonds2Price;
		IAPDiamonds3PriceLabel.text = Controller.IAPDiamonds3Price;
		IAPDiamonds4PriceLabel.text = Controller.IAPDiamonds4Price;
		IAPDiamonds5PriceLabel.text = Controller.IAPDiamonds5Price;
		IAPDiamonds5DiscountPriceLabel.text = Controller.IAPDiamonds5DiscountPrice;
		IAPSpecialOfferPriceLabel.text = Controller.IAPSpecialOfferPrice;
		IAPSpecialOfferPriceDiscountLabel.text = Controller.IAPSpecialOfferDiscountPrice;
		IAPOneShotOfferPriceLabel.text = Controller.IAPOneShotOfferPrice;
		IAPOneShotOfferPriceDiscountLabel.text = Controller.IAPOneShotOfferDiscountPrice;
		IAPCoinsOfferPriceLabel.text = Controller.IAPCoinsOfferPrice;
		IAPCoinsOfferPriceDiscountLabel.text = Controller.IAPCoinsOfferDiscountPrice;
		IAPDiamondsOfferPriceLabel.text = Controller.IAPDiamondsOfferPrice;
		IAPDiamondsOfferPriceDiscountLabel.text = Controller.IAPDiamondsOfferDiscountPrice;
		IAPCoinsX2InGamesPriceLabel.text = Controller.IAPCoinsX2InGamesPrice;
	}
	
    /// <summary>
    /// Counts seconds since the last interstitial or paid video reward. ShowAds needs more than 360
    /// and ShowAdsImmediate more than 180. ShowAds, ShowAdsImmediate and RewardVideo set it back to
    /// 0.
    /// </summary>
    static int adsTimer;
	
	void AdsTimer()
	{
		adsTimer++;
	}
	
	/// <summary>
	/// Does nothing while subscribed, during the tutorial, or before TutoIsland is 1. When the
	/// interval has not passed or no interstitial is ready, it asks for one to load instead. Either
	/// way it also asks for a rewarded video to load.
	/// </summary>
	public void ShowAds()
    {
		if (!isSubscriptionEnable && !TutoManager.tuto.isTutoEnable && PlayerPrefs.GetInt("TutoIsland") == 1)
		{
			if (adsTimer > 360 && Advertising.IsInterstitialAdReady())
			{
				adsTimer = 0;
				Advertising.ShowInterstitialAd();
			}
			else
			{
				LoadInterstitial();
			}
			LoadRewardVideo();
		}
	}

    /// <summary>
    /// A static variant with the 180-second threshold that does not check TutoIsland, so it can run
    /// before the first island tutorial is done.
    /// </summary>
    public static void ShowAdsImmediate()
    {
		if (!isSubscriptionEnable && !TutoManager.tuto.isTutoEnable)
		{
			if (adsTimer > 180 && Advertising.IsInterstitialAdReady())
			{
				adsTimer = 0;
				Advertising.ShowInterstitialAd();
			}
			else
			{
				LoadInterstitial();
			}
			LoadRewardVideo();
		}
    }

    /// <summary>
    /// SUBSCRIPTION
    /// </summary>

    public void PurchaseSubscription()
	{
		Controller.PurchaseSubscription();
	}
	
	/// <summary>
	/// IAP DIAMONDS
	/// </summary>
	
	public void PurchaseDiamonds1()
	{
		Controller.PurchaseDiamonds1();
	}
	
	public void PurchaseDiamonds2()
	{
		Controller.PurchaseDiamonds2();
	}
	
	public void PurchaseDiamonds3()
	{
		Controller.PurchaseDiamonds3();
	}
	
	public void PurchaseDiamonds4()
	{
		Controller.PurchaseDiamonds4();
	}
	
	public void PurchaseDiamonds5()
	{
		Controller.PurchaseDiamonds5();
	}
	
	/// <summary>
	/// IAP COINS X2 IN GAMES
	/// </summary>
	
	public void PurchaseCoinsX2InGames()
	{
		Controller.PurchaseCoinsX2InGames();
	}
	
	/// <summary>
	/// IAP SPECIAL OFFER
	/// </summary>
	
	public void PurchaseSpecialOffer()
	{
		Controller.PurchaseSpecialOffer();
	}
	
	/// <summary>
	/// IAP ONE SHOT OFFER
	/// </summary>
	
	public void PurchaseOneShotOffer()
	{
		Controller.PurchaseOneShotOffer();
	}
	
	/// <summary>
	/// IAP COINS OFFER
	/// </summary>
	
	public void PurchaseCoinsOffer()
	{
		Controller.PurchaseCoinsOffer();
	}
	
	/// <summary>
	/// IAP DIAMONDS OFFER
	/// </summary>
	
	public void PurchaseDiamondsOffer()
	{
		Controller.PurchaseDiamondsOffer();
	}
	
	/// <summary>
	/// IAP RESTORE MENU
	/// </summary>
	
	public void RestorePurchase()
	{
		Controller.RestorePurchase();
	}
	
	/// <summary>
	/// Runs 2 s after Start. The popup shows only if state 1 has not already been stored and no
	/// level-up is pending or waiting. Storing 1 means a later run that same day shows only the
	/// vignette and the resumed countdown.
	/// </summary>
	void SpecialOffer()
	{
		if (PlayerPrefs.GetInt("Special_Offer") != 1 && !LevelManager.levelManager.isWaitingLevelUp && !LevelManager.levelManager.isLevelUp)
		{
			PlayerPrefs.SetInt("Special_Offer", 1);
			Sound.sound.SpecialOffer();
			ActiveAnimation.Play(specialOfferMenu, "Screen_Scale", Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
			specialOfferMenuBG.PlayForward();
			specialOfferMenuBG.ResetToBeginning();
		}
		SetActive(specialOfferVignette, true);
		// A stored value other than 1800 means a countdown is under way, so the elapsed time is
		// taken off: a stored 900 with timeDiff 120 resumes at 780. A result at or below 0 makes
		// the first tick expire the offer.
		if (PlayerPrefs.GetInt("Special_Offer_Timer") != 1800)
		{
			timer = PlayerPrefs.GetInt("Special_Offer_Timer") - (int) TimeCompare.timeDiff;
			PlayerPrefs.SetInt("Special_Offer_Timer", timer);
		}
		else
		{
			timer = 1800;
		}
		// Cancelling first keeps repeated calls from stacking two repeating invokes, which would
		// count down twice per second.
		CancelInvoke("SpecialOfferTimer");
		InvokeRepeating("SpecialOfferTimer", 0.0f, 1.0f);
	}

	/// <summary>
	/// Called once per second. It counts down and saves on every multiple of 20, e.g. 1780 and
	/// 1760, so the saved value can lag the real one by up to 19.
	/// </summary>
	void SpecialOfferTimer()
	{
		if (timer > 0)
		{
			timer--;
			if (timer % 20 == 0)
			{
				PlayerPrefs.SetInt("Special_Offer_Timer", timer);
			}
			TimeSpan timeInterval = TimeSpan.FromSeconds(timer);
			// Shows minutes and seconds as two digits each, e.g. 1800 shows "30:00" and 75 shows
			// "01:15".
			string timerText = string.Format("{0:D2}:{1:D2}", timeInterval.Minutes, timeInterval.Seconds);
			offerTimer.text = timerText;
			offerTimerAlwaysVisible.text = timerText;
		}
		else
		{
			// At zero the offer is marked expired (2), which Start checks before scheduling. The
			// timer is reset for the next day and the vignette hidden.
			PlayerPrefs.SetInt("Special_Offer", 2);
			PlayerPrefs.SetInt("Special_Offer_Timer", 1800);
			SetActive(specialOfferVignette, false);
		}
	}

	/// <summary>
	/// OneShotOffer, DiamondsOffer and CoinsOffer all set Offer_Was_Shown to 1. The
	/// InitLimitedOffer* methods then show nothing more until Start clears the flag on a new day.
	/// </summary>
	void OneShotOffer()
	{
		Sound.sound.SpecialOffer();
		PlayerPrefs.SetInt("Offer_Was_Shown", 1);
		ActiveAnimation.Play(oneShotOfferMenu, "Screen_Scale", Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
		oneShotOfferMenuBG.PlayForward();
		oneShotOfferMenuBG.ResetToBeginning();
	}
	
	void DiamondsOffer()
	{
		Sound.sound.SpecialOffer();
		PlayerPrefs.SetInt("Offer_Was_Shown", 1);
		ActiveAnimation.Play(diamondsOfferMenu, "Screen_Scale", Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
		diamondsOfferMenuBG.PlayForward();
		diamondsOfferMenuBG.ResetToBeginning();
	}

	void CoinsOffer()
	{
		Sound.sound.SpecialOffer();
		PlayerPrefs.SetInt("Offer_Was_Shown", 1);
		ActiveAnimation.Play(coinsOfferMenu, "Screen_Scale", Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
		coinsOfferMenuBG.PlayForward();
		coinsOfferMenuBG.ResetToBeginning();
	}

	/// <summary>
	/// LIMITED OFFERS MENUS
	/// </summary>

	public void InitLimitedOfferCoin()
	{
		if (checkMoney != "" && PlayerPrefs.GetInt("Offer_Was_Shown") == 0)
		{
			int random = Random.Range(0, 5);
			if (random == 0)
			{
				OneShotOffer();
			}
			else
			{
				CoinsOffer();
			}
		}
	}
	
	/// <summary>
	/// Same gate and same 1-in-5 split as InitLimitedOfferCoin, but the more common outcome is the
	/// diamonds offer.
	/// </summary>
	public void InitLimitedOfferDiamonds()
	{
		if (checkMoney != "" && PlayerPrefs.GetInt("Offer_Was_Shown") == 0)
		{
			int random = Random.Range(0, 5);
			if (random == 0)
			{
				OneShotOffer();
			}
			else
			{
				DiamondsOffer();
			}
		}
	}

    /// <summary>
    /// REWARD CHEST
    /// </summary>

    public void PurchaseCoins()
	{
		loader.coinsAdd = int.Parse(IAPCoinsLabel.text.Replace(",", ""));
		loader.CoinsImmediate();
		loader.diamondsSubstract = int.Parse(IAPCoinsPriceLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		IAPCoinsCheckMoney();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	/// <summary>
	/// Adds the label's sticker count plus one rare and one epic sticker, then saves all three
	/// counts to PlayerPrefs and charges the tier price in diamonds. Tiers 2 and 3 add 2 and 3 rare
	/// and epic stickers.
	/// </summary>
	public void PurchaseStickers1()
	{
		stickers.newStickerCount = stickers.newStickerCount + int.Parse(IAPStickers1Label.text.Replace(",", ""));
		stickers.rareStickerCount++;
		stickers.epicStickerCount++;
		PlayerPrefs.SetInt("Stickers_Won", stickers.newStickerCount);
		PlayerPrefs.SetInt("StickersRare_Won", stickers.rareStickerCount);
		PlayerPrefs.SetInt("StickersEpic_Won", stickers.epicStickerCount);
		loader.diamondsSubstract = int.Parse(IAPStickers1PriceLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		SetActive(stickers.noNewSticker, false);
		// Moves the new-sticker button to a fixed local position after hiding the no-new-sticker
		// object.
		stickers.newStickerButton.localPosition = new Vector2(-100, -850);
		StickersCheckMoney();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	public void PurchaseStickers2()
	{
		stickers.newStickerCount = stickers.newStickerCount + int.Parse(IAPStickers2Label.text.Replace(",", ""));
		stickers.rareStickerCount = stickers.rareStickerCount + 2;
		stickers.epicStickerCount = stickers.epicStickerCount + 2;
		PlayerPrefs.SetInt("Stickers_Won", stickers.newStickerCount);
		PlayerPrefs.SetInt("StickersRare_Won", stickers.rareStickerCount);
		PlayerPrefs.SetInt("StickersEpic_Won", stickers.epicStickerCount);
		loader.diamondsSubstract = int.Parse(IAPStickers2PriceLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		SetActive(stickers.noNewSticker, false);
		stickers.newStickerButton.localPosition = new Vector2(-100, -850);
		StickersCheckMoney();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	public void PurchaseStickers3()
	{
		stickers.newStickerCount = stickers.newStickerCount + int.Parse(IAPStickers3Label.text.Replace(",", ""));
		stickers.rareStickerCount = stickers.rareStickerCount + 3;
		stickers.epicStickerCount = stickers.epicStickerCount + 3;
		PlayerPrefs.SetInt("Stickers_Won", stickers.newStickerCount);
		PlayerPrefs.SetInt("StickersRare_Won", stickers.rareStickerCount);
		PlayerPrefs.SetInt("StickersEpic_Won", stickers.epicStickerCount);
		loader.diamondsSubstract = int.Parse(IAPStickers3PriceLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		SetActive(stickers.noNewSticker, false);
		stickers.newStickerButton.localPosition = new Vector2(-100, -850);
		StickersCheckMoney();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	/// <summary>
	/// RewardDiamonds1 to 5 only add the diamonds shown on the matching label. None of them takes
	/// any currency.
	/// </summary>
	public void RewardDiamonds1()
	{
		loader.diamondsAdd = int.Parse(IAPDiamonds1Label.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}

	public void RewardDiamonds2()
	{
		loader.diamondsAdd = int.Parse(IAPDiamonds2Label.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	public void RewardDiamonds3()
	{
		loader.diamondsAdd = int.Parse(IAPDiamonds3Label.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	public void RewardDiamonds4()
	{
		loader.diamondsAdd = int.Parse(IAPDiamonds4Label.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	public void RewardDiamonds5()
	{
		loader.diamondsAdd = int.Parse(IAPDiamonds5Label.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	void NoAds()
	{
	}

	/// <summary>
	/// REWARD COINS X2 IN GAMES
	/// </summary>

	public void RewardCoinsX2InGames()
	{
		PlayerPrefs.SetInt("Game_CoinX2", 1);
		SetActive(IAPCoinsX2Menu, false);
		if (!TutoManager.tuto.isTutoEnable)
		{
			loader.LoadParticle("Purchase");
			sound.Bonus();
		}
	}

	/// <summary>
	/// REWARD SPECIAL OFFER
	/// </summary>

	public void RewardSpecialOffer()
	{
		loader.diamondsAdd = int.Parse(IAPSpecialOfferDiamondsLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.coinsAdd = int.Parse(IAPSpecialOfferCoinsLabel.text.Replace(",", ""));
		loader.CoinsImmediate();
		loader.ticketsAdd = 1;
		loader.TicketsImmediate();
		PlayerPrefs.SetInt("PotionEnergy", PlayerPrefs.GetInt("PotionEnergy") + int.Parse(IAPSpecialOfferPotionsLabel.text.Replace(",", "")));
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}

	/// <summary>
	/// REWARD ONE SHOT OFFER
	/// </summary>

	public void RewardOneShotOffer()
	{
		// Same grant as the special offer, read from the one-shot labels, one ticket included.
		loader.diamondsAdd = int.Parse(IAPOneShotOfferDiamondsLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.coinsAdd = int.Parse(IAPOneShotOfferCoinsLabel.text.Replace(",", ""));
		loader.CoinsImmediate();
		loader.ticketsAdd = 1;
		loader.TicketsImmediate();
		PlayerPrefs.SetInt("PotionEnergy", PlayerPrefs.GetInt("PotionEnergy") + int.Parse(IAPOneShotOfferPotionsLabel.text.Replace(",", "")));
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}

	/// <summary>
	/// REWARD COINS OFFER
	/// </summary>

	public void RewardCoinsOffer()
	{
		loader.diamondsAdd = int.Parse(IAPCoinsOfferDiamondsLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.coinsAdd = int.Parse(IAPCoinsOfferCoinsLabel.text.Replace(",", ""));
		loader.CoinsImmediate();
		PlayerPrefs.SetInt("PotionEnergy", PlayerPrefs.GetInt("PotionEnergy") + int.Parse(IAPCoinsOfferPotionsLabel.text.Replace(",", "")));
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}

	/// <summary>
	/// REWARD DIAMONDS OFFER
	/// </summary>

	public void RewardDiamondsOffer()
	{
		loader.diamondsAdd = int.Parse(IAPDiamondsOfferDiamondsLabel.text.Replace(",", ""));
		loader.DiamondsImmediate();
		loader.coinsAdd = int.Parse(IAPDiamondsOfferCoinsLabel.text.Replace(",", ""));
		loader.CoinsImmediate();
		PlayerPrefs.SetInt("PotionEnergy", PlayerPrefs.GetInt("PotionEnergy") + int.Parse(IAPDiamondsOfferPotionsLabel.text.Replace(",", "")));
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}
	
	/// <summary>
	/// REWARD SUBSCRIPTION
	/// </summary>
	
	internal void RewardSubscription(int ticket)
	{
		isSubscriptionEnable = true;
		if (!Controller.isCancelled)
		{
			for (int i = 0; i < subscription.Length; i++)
			{
				SetActive(subscription[i], true);
			}
		}
		else
		{
			for (int i = 0; i < subscription.Length; i++)
			{
				SetActive(subscription[i], false);
			}
		}
		PlayerPrefs.SetInt("Notifs_Costumes", 1);
		PlayerPrefs.SetInt("Notifs_Dressing", PlayerPrefs.GetInt("Notifs_Dressing") + 1);
		NotifsManager.notifs.DressingNotifs();
		PlayerPrefs.SetInt("SubscriptionReward", 1);
		loader.ticketsAdd = ticket;
		loader.TicketsImmediate();
		// Raises PotionEnergy to at least 1: 0 or -2 becomes 1, and 3 stays 3.
		if (PlayerPrefs.GetInt("PotionEnergy") <= 0)
        {
			PlayerPrefs.SetInt("PotionEnergy", 1);
		}
		if (!TutoManager.tuto.isTutoEnable)
		{
			// The first island in this order gets its lock refreshed: the custom item's island,
			// then the market's island, then Controller.islandIndex. If all of them are zero or
			// false, no lock is refreshed.
			if (Custom.custom.itemIsland != 0)
			{
				IslandCheckLock(Custom.custom.itemIsland);
			}
			else if (Custom.custom.isMarket == true)
			{
				IslandCheckLock(MarketFood.islandOrder);
			}
			else if (Controller.islandIndex != 0)
			{
				IslandCheckLock(Controller.islandIndex);
			}
			// Switches the subscription screen to its reward view before the opening animation
			// plays.
			SetActive(subscriptionRewardMenu, true);
			SetActive(subscriptionWaitMenu, false);
			SetActive(subscriptionPurchaseMenu, false);
			ActiveAnimation.Play(subscriptionMenu, "Screen_Scale", Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
			subscriptionMenuBG.PlayForward();
			subscriptionMenuBG.ResetToBeginning();
			loader.LoadParticle("Purchase");
			sound.Bonus();
		}
	}

	/// <summary>
	/// Each VideoReward* method marks its reward and shows a rewarded ad if one is ready. Otherwise
	/// it asks for one to load and opens the no-video menu.
	/// </summary>
	public void VideoRewardEnergy()
	{
		isRewardEnergy = true;
		isRewardDiamond = false;
		isRewardPotion = false;
		isRewardMarket = false;
		isRewardCustom = false;
		isRewardWheel = false;
		isRewardCoins = false;
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
		else
		{
			LoadRewardVideo();
			SetActive(noVideoPurchaseMenu, false);
			InitNoVideo();
		}
	}

	public void VideoRewardDiamond()
	{
		isRewardEnergy = false;
		isRewardDiamond = true;
		isRewardPotion = false;
		isRewardMarket = false;
		isRewardCustom = false;
		isRewardWheel = false;
		isRewardCoins = false;
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
		else
		{
			LoadRewardVideo();
			SetActive(noVideoPurchaseMenu, false);
			InitNoVideo();
		}
	}

	public void VideoRewardPotion()
	{
		isRewardPotion = true;
		isRewardEnergy = false;
		isRewardDiamond = false;
		isRewardMarket = false;
		isRewardCustom = false;
		isRewardWheel = false;
		isRewardCoins = false;
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
		else
		{
			LoadRewardVideo();
			SetActive(noVideoPurchaseMenu, false);
			InitNoVideo();
		}
	}

	public void VideoRewardMarket()
	{
		isRewardMarket = true;
		isRewardPotion = false;
		isRewardEnergy = false;
		isRewardDiamond = false;
		isRewardCustom = false;
		isRewardWheel = false;
		isRewardCoins = false;
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
		else
		{
			LoadRewardVideo();
			SetActive(noVideoPurchaseMenu, false);
			InitNoVideo();
		}
	}

	public void VideoRewardCustom()
	{
		isRewardMarket = false;
		isRewardPotion = false;
		isRewardEnergy = false;
		isRewardDiamond = false;
		isRewardCustom = true;
		isRewardWheel = false;
		isRewardCoins = false;
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
		else
		{
			LoadRewardVideo();
			// Only the custom variant activates noVideoPurchaseMenu, matching NoVideoPurchase,
			// which grants an item only for custom rewards.
			SetActive(noVideoPurchaseMenu, true);
			InitNoVideo();
		}
	}

	public void VideoRewardWheel()
	{
		isRewardMarket = false;
		isRewardPotion = false;
		isRewardEnergy = false;
		isRewardDiamond = false;
		isRewardCustom = false;
		isRewardWheel = true;
		isRewardCoins = false;
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
		else
		{
			LoadRewardVideo();
			SetActive(noVideoPurchaseMenu, false);
			InitNoVideo();
		}
	}

	public void VideoRewardCoins()
	{
		isRewardMarket = false;
		isRewardPotion = false;
		isRewardEnergy = false;
		isRewardDiamond = false;
		isRewardCustom = false;
		isRewardWheel = false;
		isRewardCoins = true;
		if (Advertising.IsRewardedAdReady())
		{
			Advertising.ShowRewardedAd();
		}
		else
		{
			LoadRewardVideo();
			SetActive(noVideoPurchaseMenu, false);
			InitNoVideo();
		}
	}
	
	/// <summary>
	/// NoVideoCheckMoney sets checkMoney to "NoVideo" and sets the coin warning before the menu
	/// slides in with "Screen_Top".
	/// </summary>
	void InitNoVideo()
	{
		Sound.sound.IAPCancel();
		NoVideoCheckMoney();
		ActiveAnimation.Play(noVideoMenu, "Screen_Top", Direction.Forward, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
		noVideoMenuBG.PlayForward();
		noVideoMenuBG.ResetToBeginning();
	}

	/// <summary>
	/// Takes the coin price from the label with commas removed, then grants the pending custom item
	/// through the same customName dispatch that RewardVideo uses.
	/// </summary>
	public void NoVideoPurchase()
	{
		loader.coinsSubstract = int.Parse(noVideoPriceLabel.text.Replace(",", ""));
		loader.CoinsImmediate();
		if (isRewardCustom)
		{
			if (customName == "Outfits")
			{
				custom.dressingOutfits.ItemPurchased();
			}
			else if (customName == "Skins")
			{
				custom.dressingSkins.ItemPurchased();
			}
			else if (customName == "Eyes")
			{
				custom.dressingEyes.ItemPurchased();
			}
			else if (customName == "Glasses")
			{
				custom.dressingGlasses.ItemPurchased();
			}
			else if (customName == "Hats")
			{
				custom.dressingHats.ItemPurchased();
			}
			else if (customName == "Eyelids")
			{
				custom.dressingEyelids.ItemPurchased();
			}
			else if (customName == "Cheeks")
			{
				custom.dressingCheeks.ItemPurchased();
			}
			else if (customName == "Lips")
			{
				custom.dressingLips.ItemPurchased();
			}
			else if (customName == "Shoes")
			{
				custom.dressingShoes.ItemPurchased();
			}
			else if (customName == "Ears")
			{
				custom.dressingEars.ItemPurchased();
			}
			else if (customName == "Collars")
			{
				custom.dressingCollars.ItemPurchased();
			}
			else if (customName == "Costumes")
			{
				custom.dressingCostumes.ItemPurchased();
			}
			else if (customName == "Hairs")
			{
				custom.dressingHairs.ItemPurchased();
			}
			else if (customName == "HomeWall")
			{
				custom.homeWall.ItemPurchased();
			}
			else if (customName == "HomeGround")
			{
				custom.homeGround.ItemPurchased();
			}
			else if (customName == "HomeCarpet")
			{
				custom.homeCarpet.ItemPurchased();
			}
			else if (customName == "HomeChair")
			{
				custom.homeChair.ItemPurchased();
			}
			else if (customName == "HomeTv")
			{
				custom.homeTv.ItemPurchased();
			}
			else if (customName == "HomeLamp")
			{
				custom.homeLamp.ItemPurchased();
			}
			else if (customName == "HomeDeco")
			{
				custom.homeDeco.ItemPurchased();
			}
			else if (customName == "HomeTable")
			{
				custom.homeTable.ItemPurchased();
			}
			else if (customName == "HomeSink")
			{
				custom.homeSink.ItemPurchased();
			}
			else if (customName == "HomeBath")
			{
				custom.homeBath.ItemPurchased();
			}
			else if (customName == "HomeFood")
			{
				custom.homeFood.ItemPurchased();
			}
			else if (customName == "GardenSky")
			{
				custom.gardenSky.ItemPurchased();
			}
			else if (customName == "GardenIsland")
			{
				custom.gardenIsland.ItemPurchased();
			}
			else if (customName == "GardenHouse")
			{
				custom.gardenHouse.ItemPurchased();
			}
			else if (customName == "GardenTree")
			{
				custom.gardenTree.ItemPurchased();
			}
			else if (customName == "GardenKennel")
			{
				custom.gardenKennel.ItemPurchased();
			}
			else if (customName == "GardenBush")
			{
				custom.gardenBush.ItemPurchased();
			}
			else if (customName == "GardenBarrier")
			{
				custom.gardenBarrier.ItemPurchased();
			}
			else if (customName == "GardenPath")
			{
				custom.gardenPath.ItemPurchased();
			}
			else if (customName == "GardenPlane")
			{
				custom.gardenPlane.ItemPurchased();
			}
			sound.IAPPurchase();
			loader.LoadParticle("Purchase");
		}
	}

	/// <summary>
	/// Pays the reward picked by the flags from the last VideoReward* call. Setting adsTimer to 0
	/// makes the next interstitial wait the full interval. The particle and bonus sound play even
	/// when no flag is set.
	/// </summary>
	public void RewardVideo()
	{
		adsTimer = 0;
		if (isRewardEnergy)
		{
			// A video gives 0.5 energy, where the potion branch gives 1. TooTiredToPLay runs only
			// in the energy branch.
			BarManager.bar.addEnergy = 0.5f;
			BarManager.bar.BarEnergy();
			BarManager.bar.TooTiredToPLay();
		}
		else if (isRewardDiamond)
		{
			ActiveAnimation.Play(diamondAnimation, "Gift", Direction.Reverse, EnableCondition.DoNothing, DisableCondition.DisableAfterReverse);
			loader.diamondsAdd = int.Parse(diamondReward.text);
			loader.DiamondsImmediate();
		}
		else if (isRewardPotion)
		{
			BarManager.bar.addEnergy = 1;
			BarManager.bar.BarEnergy();
			AnimationManager.animationManager.Potions();
			ActiveAnimation.Play(potionAnimation, "Tired_Potions", Direction.Reverse, EnableCondition.DoNothing, DisableCondition.DisableAfterReverse);
			Lamp.isPotionFree = false;
		}
		else if (isRewardMarket)
		{
			// Adds one to the count stored under marketName. The buyer counter below also goes up
			// once per market video reward.
			PlayerPrefs.SetInt(marketName, PlayerPrefs.GetInt(marketName) + 1);
			if (marketName.Contains("Food1"))
			{
				custom.DestroyParticle();
				sound.IAPPurchase();
				custom.LoadParticle(0, marketName);
			}
			else
			{
				sound.IAPPurchase();
				custom.DestroyParticle();
				custom.LoadParticle(1, marketName);
			}
			PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);
		}
		else if (isRewardCustom)
		{
			if (customName == "Outfits")
			{
				custom.dressingOutfits.ItemPurchased();
			}
			else if (customName == "Skins")
			{
				custom.dressingSkins.ItemPurchased();
			}
			else if (customName == "Eyes")
			{
				custom.dressingEyes.ItemPurchased();
			}
			else if (customName == "Glasses")
			{
				custom.dressingGlasses.ItemPurchased();
			}
			else if (customName == "Hats")
			{
				custom.dressingHats.ItemPurchased();
			}
			else if (customName == "Eyelids")
			{
				custom.dressingEyelids.ItemPurchased();
			}
			else if (customName == "Cheeks")
			{
				custom.dressingCheeks.ItemPurchased();
			}
			else if (customName == "Lips")
			{
				custom.dressingLips.ItemPurchased();
			}
			else if (customName == "Shoes")
			{
				custom.dressingShoes.ItemPurchased();
			}
			else if (customName == "Ears")
			{
				custom.dressingEars.ItemPurchased();
			}
			else if (customName == "Collars")
			{
				custom.dressingCollars.ItemPurchased();
			}
			else if (customName == "Costumes")
			{
				custom.dressingCostumes.ItemPurchased();
			}
			else if (customName == "Hairs")
			{
				custom.dressingHairs.ItemPurchased();
			}
			else if (customName == "HomeWall")
			{
				custom.homeWall.ItemPurchased();
			}
			else if (customName == "HomeGround")
			{
				custom.homeGround.ItemPurchased();
			}
			else if (customName == "HomeCarpet")
			{
				custom.homeCarpet.ItemPurchased();
			}
			else if (customName == "HomeChair")
			{
				custom.homeChair.ItemPurchased();
			}
			else if (customName == "HomeTv")
			{
				custom.homeTv.ItemPurchased();
			}
			else if (customName == "HomeLamp")
			{
				custom.homeLamp.ItemPurchased();
			}
			else if (customName == "HomeDeco")
			{
				custom.homeDeco.ItemPurchased();
			}
			else if (customName == "HomeTable")
			{
				custom.homeTable.ItemPurchased();
			}
			else if (customName == "HomeSink")
			{
				custom.homeSink.ItemPurchased();
			}
			else if (customName == "HomeBath")
			{
				custom.homeBath.ItemPurchased();
			}
			else if (customName == "HomeFood")
			{
				custom.homeFood.ItemPurchased();
			}
			else if (customName == "GardenSky")
			{
				custom.gardenSky.ItemPurchased();
			}
			else if (customName == "GardenIsland")
			{
				custom.gardenIsland.ItemPurchased();
			}
			else if (customName == "GardenHouse")
			{
				custom.gardenHouse.ItemPurchased();
			}
			else if (customName == "GardenTree")
			{
				custom.gardenTree.ItemPurchased();
			}
			else if (customName == "GardenKennel")
			{
				custom.gardenKennel.ItemPurchased();
			}
			else if (customName == "GardenBush")
			{
				custom.gardenBush.ItemPurchased();
			}
			else if (customName == "GardenBarrier")
			{
				custom.gardenBarrier.ItemPurchased();
			}
			else if (customName == "GardenPath")
			{
				custom.gardenPath.ItemPurchased();
			}
			else if (customName == "GardenPlane")
			{
				custom.gardenPlane.ItemPurchased();
			}
		}
		else if (isRewardWheel)
		{
			// Starts a wheel spin as the reward, not a currency.
			Wheel.wheelSpin.Spin();
		}
		else if (isRewardCoins)
		{
			loader.coinsAdd = int.Parse(coinReward.text);
			loader.CoinsImmediate();
			// Refreshes the coin screen so its warnings match the new coin total.
			IAPCoinsCheckMoney();
		}
		loader.LoadParticle("Purchase");
		sound.Bonus();
	}

    public void Connect()
    {
		Controller.Connect();
    }

    public void AcceptPolicy()
    {
		SetActive(policyMenu, false);
		PlayerPrefs.SetInt("Policy", 1);
    }

    public void Disconnect()
    {
		Controller.Disconnect();
    }

    /// <summary>
    /// Holds the name prefix of the last *CheckMoney method that set it, e.g. "Stickers". An empty
    /// string means nothing is pending, and the InitLimitedOffer* methods also require it to be
    /// set.
    /// </summary>
    internal string checkMoney = "";

	public void CheckMoneyAfterIAP()
	{
		if (checkMoney != "")
		{
			// Runs the method by building its name, so "Stickers" calls StickersCheckMoney through
			// Unity's Invoke. Renaming a *CheckMoney method or a prefix breaks this lookup without
			// any compile error.
			Invoke(checkMoney + "CheckMoney", 0.0f);
			checkMoney = "";
			// The coin screen is refreshed on every pending recheck, because IAPCoinsCheckMoney
			// never sets checkMoney itself.
			IAPCoinsCheckMoney();
		}
	}

	/// <summary>
	/// Shows the warning when coins fall below the price with commas removed, e.g. 900 coins
	/// against "1,000".
	/// </summary>
	public void NoVideoCheckMoney()
    {
		checkMoney = "NoVideo";
		if (loader.coins >= int.Parse(noVideoPriceLabel.text.Replace(",", "")))
		{
			SetActive(noVideoNoCoins, false);
		}
		else
		{
			SetActive(noVideoNoCoins, true);
		}
	}

	public void GemsCustomCheckMoney()
    {
		checkMoney = "GemsCustom";
		custom.Preview();
	}

	public void UnlockCustomCheckMoney()
    {
		checkMoney = "UnlockCustom";
		custom.UnlockCheck();
		custom.Preview();
	}

	public void CompleteCustomCheckMoney()
    {
		checkMoney = "CompleteCustom";
		custom.CompleteCheck();
		custom.Preview();
	}

	/// <summary>
	/// Hides both warnings first, and a price of 0 means that currency is not charged. The coin
	/// warning wins: when both currencies are short, only noCoin shows.
	/// </summary>
	public void CardCheckMoney()
    {
		checkMoney = "Card";
		SetActive(CardManager.cardManager.noCoin, false);
		SetActive(CardManager.cardManager.noDiamond, false);
		if (loader.coins < CardItem.priceCoins && CardItem.priceCoins != 0)
		{
			SetActive(CardManager.cardManager.noCoin, true);
		}
		else if (loader.diamonds < CardItem.priceDiamonds && CardItem.priceDiamonds != 0)
		{
			SetActive(CardManager.cardManager.noDiamond, true);
		}
	}

	public void MarketFoodCheckMoney()
	{
		// Prices here are parsed without removing commas. Warnings are only switched on in this
		// method, never off.
		checkMoney = "MarketFood";
		custom.InitMarket();
		// Warnings show only for an unlocked island. Each price is checked on its own.
		if (PlayerPrefs.GetInt("Island" + MarketFood.islandOrder) == 1)
		{
			if (loader.coins < int.Parse(Custom.custom.marketPrice1.text))
			{
				SetActive(Custom.custom.marketNoCoin1, true);
			}
			if (loader.coins < int.Parse(Custom.custom.marketPrice2.text))
			{
				SetActive(Custom.custom.marketNoCoin2, true);
			}
		}
	}

	/// <summary>
	/// Each of the five potion prices is compared with diamonds on its own. A warning is only ever
	/// switched on here.
	/// </summary>
	public void MarketPotionCheckMoney()
	{
		checkMoney = "MarketPotion";
		custom.InitMarket();
		if (loader.diamonds < int.Parse(Custom.custom.marketPotionPrice1.text))
		{
			SetActive(Custom.custom.marketNoDiamonds1, true);
		}
		if (loader.diamonds < int.Parse(Custom.custom.marketPotionPrice2.text))
		{
			SetActive(Custom.custom.marketNoDiamonds2, true);
		}
		if (loader.diamonds < int.Parse(Custom.custom.marketPotionPrice3.text))
		{
			SetActive(Custom.custom.marketNoDiamonds3, true);
		}
		if (loader.diamonds < int.Parse(Custom.custom.marketPotionPrice4.text))
		{
			SetActive(Custom.custom.marketNoDiamonds4, true);
		}
		if (loader.diamonds < int.Parse(Custom.custom.marketPotionPrice5.text))
		{
			SetActive(Custom.custom.marketNoDiamonds5, true);
		}
	}

	/// <summary>
	/// Sets the no-currency warning from the diamond price and shows the video option only while a
	/// rewarded ad is ready.
	/// </summary>
	public void IAPCoinsCheckMoney()
	{
		if (loader.diamonds < int.Parse(IAPCoinsPriceLabel.text.Replace(",", "")))
		{
			SetActive(IAPNoCoins, true);
		}
		else
		{
			SetActive(IAPNoCoins, false);
		}
		if (Advertising.IsRewardedAdReady())
		{
			SetActive(IAPCoinsVideoMenu, true);
		}
		else
		{
			SetActive(IAPCoinsVideoMenu, false);
		}
	}

	/// <summary>
	/// Each tier's warning is set on or off from its own diamond price, so all three always match
	/// the current balance.
	/// </summary>
	public void StickersCheckMoney()
	{
		checkMoney = "Stickers";
		if (loader.diamonds < int.Parse(IAPStickers1PriceLabel.text.Replace(",", "")))
		{
			SetActive(IAPStickersNoCoins1, true);
		}
		else
		{
			SetActive(IAPStickersNoCoins1, false);
		}
		if (loader.diamonds < int.Parse(IAPStickers2PriceLabel.text.Replace(",", "")))
		{
			SetActive(IAPStickersNoCoins2, true);
		}
		else
		{
			SetActive(IAPStickersNoCoins2, false);
		}
		if (loader.diamonds < int.Parse(IAPStickers3PriceLabel.text.Replace(",", "")))
		{
			SetActive(IAPStickersNoCoins3, true);
		}
		else
		{
			SetActive(IAPStickersNoCoins3, false);
		}
	}

	/// <summary>
	/// All warnings are hidden first, then each of the six prices is checked on its own, so
	/// noCoinsMenu needs at least six entries.
	/// </summary>
	public void PlantsCheckMoney()
	{
		checkMoney = "Plants";
		for (int i = 0; i < PlantManager.plantManager.noCoinsMenu.Length; i++)
		{
			SetActive(PlantManager.plantManager.noCoinsMenu[i], false);
		}
		if (loader.coins < PlantManager.plantManager.pricePlant0)
		{
			SetActive(PlantManager.plantManager.noCoinsMenu[0], true);
		}
		if (loader.coins < PlantManager.plantManager.pricePlant1)
		{
			SetActive(PlantManager.plantManager.noCoinsMenu[1], true);
		}
		if (loader.coins < PlantManager.plantManager.pricePlant2)
		{
			SetActive(PlantManager.plantManager.noCoinsMenu[2], true);
		}
		if (loader.coins < PlantManager.plantManager.pricePlant3)
		{
			SetActive(PlantManager.plantManager.noCoinsMenu[3], true);
		}
		if (loader.coins < PlantManager.plantManager.pricePlant4)
		{
			SetActive(PlantManager.plantManager.noCoinsMenu[4], true);
		}
		if (loader.coins < PlantManager.plantManager.pricePlant5)
		{
			SetActive(PlantManager.plantManager.noCoinsMenu[5], true);
		}
	}

	public void TravelCheckMoney()
	{
		checkMoney = "Travel";
		// travelCount is the diamond cost here. Equal diamonds count as enough.
		if (loader.diamonds < TravelManager.travel.travelCount)
		{
			SetActive(TravelManager.travel.noDiamonds, true);
		}
		else
		{
			SetActive(TravelManager.travel.noDiamonds, false);
		}
	}

	/// <summary>
	/// With any ticket, both warnings are hidden. With none, the subscription unlock option shows
	/// only for an active, uncancelled subscription. Old island graphics are destroyed before new
	/// ones are built for index.
	/// </summary>
	public void IslandCheckLock(int index)
	{
		if (loader.tickets > 0)
		{
			SetActive(subscriptionUnlockMenu, false);
			SetActive(custom.unlockIslandNoTicket, false);
		}
		else
		{
			if (isSubscriptionEnable && !Controller.isCancelled)
			{
				SetActive(subscriptionUnlockMenu, true);
			}
			else
			{
				SetActive(subscriptionUnlockMenu, false);
			}
			SetActive(custom.unlockIslandNoTicket, true);
		}
		SetActive(custom.unlockIsland, true);
		SetActive(custom.unlockLevel, false);
		loader.IslandsMenuUnlockGraphicsDestroy();
		loader.IslandsMenuUnlockGraphics(index);
	}

	/// <summary>
	/// Shows the waiting view with the subscription time, e.g. 12 shows "12" and 0 shows "30".
	/// </summary>
	public void SubscriptionCheckLock()
	{
		SetActive(subscriptionRewardMenu, false);
		SetActive(subscriptionWaitMenu, true);
		if (subscriptionTime < 1)
		{
			subscriptionReward.text = "30";
		}
		else
		{
			subscriptionReward.text = subscriptionTime.ToString();
		}
		SetActive(subscriptionUnlockMenu, true);
	}

	/// <summary>
	/// An active, uncancelled subscription shows the waiting and unlock views. Otherwise the
	/// subscription objects are hidden and the menu plays in reverse, closing itself when done.
	/// </summary>
	public void SubscriptionCheckMenu()
	{
		if (isSubscriptionEnable && !Controller.isCancelled)
		{
			for (int i = 0; i < idManager.subscription.Length; i++)
			{
				SetActive(idManager.subscription[i], true);
			}
			SetActive(subscriptionPurchaseMenu, false);
			SetActive(subscriptionRewardMenu, false);
			SetActive(subscriptionWaitMenu, true);
			SetActive(subscriptionUnlockMenu, true);
			if (subscriptionTime < 1)
			{
				subscriptionReward.text = "30";
			}
			else
			{
				subscriptionReward.text = subscriptionTime.ToString();
			}
		}
		else
		{
			for (int i = 0; i < idManager.subscription.Length; i++)
			{
				SetActive(idManager.subscription[i], false);
			}
			ActiveAnimation.Play(subscriptionMenu, "Screen_Scale", Direction.Reverse, EnableCondition.DoNothing, DisableCondition.DisableAfterReverse);
			SetActive(subscriptionUnlockMenu, false);
		}
	}
}
