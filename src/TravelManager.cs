using UnityEngine;
using System;
using EasyMobile;

/// <summary>
/// Runs the travel fee, the countdown that resets it, and the daily like gain with its bonus popup.
/// </summary>
public class TravelManager : MonoBehaviour
{	
	public GameObject noDiamonds;
	public UILabel travelPrice;
	internal int travelCount;
	public UILabel likeLabel;
	public UILabel likeBonusLabel;
	public UILabel travelTimer;
	public Animation bonusMenu;
	public TweenAlpha bonusMenuBG;

	internal int likeGet;
	internal int likeBonus;
	internal int timer;
	public TravelManager travelGO;
    public static TravelManager travel;

    void Awake()
    {
        // The static points at the inspector-assigned instance, so other scripts reach whichever
        // object is wired here.
        travel = travelGO;
    }
    void Start ()
    {
		likeGet = PlayerPrefs.GetInt("Travel_Like_Get");
		// Likes grow only once per new day and never while the tutorial runs.
		if(TimeCompare.newDay && !TutoManager.tuto.isTutoEnable)
		{
			LikeAlgorythm();
		}	
        
        // Time spent away is subtracted and saved at once, so the countdown keeps running while
        // the game is closed, even after a short stay; it can go negative and then resets on the
        // first tick.
        timer = PlayerPrefs.GetInt("Travel_Timer") - (int)TimeCompare.timeDiff;
        PlayerPrefs.SetInt("Travel_Timer", timer);
        // Start is called again on resume, so the old repeat is cancelled first to avoid two
        // timers ticking.
        CancelInvoke("TravelTimer");
        InvokeRepeating("TravelTimer", 0f, 10f);
    }
	public void Init ()
	{
		// A stored count of zero means the next trip is free, so the label shows the localized
		// free text.
		if(PlayerPrefs.GetInt("TravelCount")!=0)
		{
			travelCount = PlayerPrefs.GetInt("TravelCount");
			travelPrice.text = travelCount.ToString();
			IDManager.idManager.TravelCheckMoney();
		}
		else
		{
			travelCount = 0;
			travelPrice.text = Localization.Get("Gratuit");
		}

		likeBonus = PlayerPrefs.GetInt("Travel_Like_Bonus");
		if(likeBonus>0)
		{
			// The bonus is cleared from storage before showing it, so the popup appears once per
			// gain.
			PlayerPrefs.SetInt("Travel_Like_Bonus",0);
			Sound.sound.Bonus();
			likeBonusLabel.text = likeBonus.ToString();
			likeBonus = 0;
			ActiveAnimation.Play (bonusMenu, "Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			bonusMenuBG.PlayForward();
			bonusMenuBG.ResetToBeginning();
		}
		likeLabel.text = likeGet.ToString();
	}

	public void Travel ()
	{
		PlayerPrefs.SetInt("traveler",PlayerPrefs.GetInt("traveler") + 1);
		// The fee charged is the count before the increment: the first trip costs 0, then 1, 2, 3
		// diamonds.
		PlayerPrefs.SetInt("Diamonds", PlayerPrefs.GetInt("Diamonds") - travelCount);
		travelCount = travelCount + 1;
		PlayerPrefs.SetInt("TravelCount", travelCount);
	}
	
	void TravelTimer()
	{
		if(timer>0)
		{
			timer-=10;
			// Steps are 10 s, so the value is saved on every other tick, whatever the time away
			// left it at.
			if((timer/10)%2==0)
			{
				PlayerPrefs.SetInt("Travel_Timer",timer);
			}
			
			TimeSpan time = TimeSpan.FromSeconds(timer);
			string str = string.Format ("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
			travelTimer.text = str;
		}
		else
		{
			PlayerPrefs.SetInt("TravelCount", 0);
			
			NGUITools.SetActive(noDiamonds, false);
			// Reset to 5 hours (18000 s); Init then shows the free price again because the count
			// is zero.
			timer = 5 * 3600;
			PlayerPrefs.SetInt("Travel_Timer", 5 * 3600);
			Init();
		}
	}

	void LikeAlgorythm ()
	{
		likeBonus = likeGet;

		// Gain mixes time away in 3-hour units, likes given and the level boost, divided by 1 to
		// 3; int Random.Range excludes the max, so boost 1 adds nothing.
		likeGet += (int)((TimeCompare.timeDiff / 10800f / UnityEngine.Random.Range (0f, TimeCompare.timeDiff / 10800f) + PlayerPrefs.GetInt("Travel_Like_Give")*UnityEngine.Random.Range (0, PlayerPrefs.GetInt("Travel_Like_Give")))/ UnityEngine.Random.Range (1,4))+ UnityEngine.Random.Range (0, (int)LevelManager.levelManager.boost);
		// Bonus holds only the increase; with no increase nothing is stored for the popup.
		if(likeGet>likeBonus)
		{
			likeBonus = likeGet - likeBonus;
			PlayerPrefs.SetInt("Travel_Like_Bonus", likeBonus);
		}
		else
		{
			likeBonus = 0;
		}
		PlayerPrefs.SetInt("Travel_Like_Give", 0);
		PlayerPrefs.SetInt("Travel_Like_Get", likeGet);
	}
	
	public void ShowLeaderBoars()
	{
		// When not signed in, the listener re-enters this method after login so the score is
		// reported then.
		if (!GameServices.IsInitialized ())
		{
			//log user in
			Controller.Connect ();
			GameServices.UserLoginSucceeded += LoginSucceeded;
		}
		else
		{
			//show leaderboard
			GameServices.ReportScore (likeGet, "leaderboard_inu_likes", null);
			GameServices.ShowLeaderboardUI ("leaderboard_inu_likes");
		}
	}
	void LoginSucceeded ()
	{
		//user logged in sucessfully, now proceed to show leaderboard
		ShowLeaderBoars();
		//remove the user logged in listener
		GameServices.UserLoginSucceeded -= LoginSucceeded;
	}
	
	
	void OnApplicationPause(bool paused)
	{
		if(!paused)
		{
			// Resuming reruns Start so the away time is applied to likes and the countdown.
			Start();
		}
	}
}
