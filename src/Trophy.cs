/*
 * Pushes saved progress counters and unlock flags to EasyMobile GameServices achievements and
 * opens the achievements screen. If the service is not initialized, Reussites calls
 * Controller.Connect and subscribes LoginSucceeded. After a successful login, LoginSucceeded
 * reruns Reussites and then unsubscribes itself, so it fires once per request.
 */
using UnityEngine;
using EasyMobile;

public class Trophy : MonoBehaviour {

	void LoginSucceeded()
	{
		Reussites();
		GameServices.UserLoginSucceeded -= LoginSucceeded;
	}

	public void Reussites()
	{
		if (GameServices.IsInitialized())
		{
			// Progress is the saved counter as a percentage of its goal, so 75 "fashion" events
			// reports 100.
			GameServices.ReportAchievementProgress("fashion", PlayerPrefs.GetInt("fashion") * 100f / 75f);

			GameServices.ReportAchievementProgress("homeDesigner", PlayerPrefs.GetInt("homeDesigner") * 100f / 50f);

			GameServices.ReportAchievementProgress("feeder", PlayerPrefs.GetInt("feeder") * 100f / 150f);

			GameServices.ReportAchievementProgress("wash", PlayerPrefs.GetInt("wash") * 100f / 100f);

			GameServices.ReportAchievementProgress("sleeper", PlayerPrefs.GetInt("sleeper") * 100f / 100f);

			GameServices.ReportAchievementProgress("gamer", PlayerPrefs.GetInt("gamer") * 100f / 100f);

			GameServices.ReportAchievementProgress("traveler", PlayerPrefs.GetInt("traveler") * 100f / 50f);

			// The challenger counter is raised by ChallengeManager.GetReward, so 25 claimed
			// rewards give 100.
			GameServices.ReportAchievementProgress("challenger", PlayerPrefs.GetInt("challenger") * 100f / 25f);

			GameServices.ReportAchievementProgress("wheelOfFortune", PlayerPrefs.GetInt("wheelOfFortune") * 100f / 50f);

			GameServices.ReportAchievementProgress("teeth", PlayerPrefs.GetInt("teeth") * 100f / 50f);

			GameServices.ReportAchievementProgress("buyer", PlayerPrefs.GetInt("buyer") * 100f / 200f);

			// The achievements screen is opened before the unlocks below are reported.
			GameServices.ShowAchievementsUI();

			// Count-based unlocks need at least 5; the flag-based ones below need their key to be
			// exactly 1.
			if(PlayerPrefs.GetInt("AnimalsUnlocked") >= 5)
			{
				GameServices.UnlockAchievement("animals");
			}
			if(PlayerPrefs.GetInt("IslandsUnlocked") >= 5)
			{
				GameServices.UnlockAchievement("islands");
			}
			if(PlayerPrefs.GetInt("plantsSowed") >= 5)
			{
				GameServices.UnlockAchievement("plants");
			}
			if(PlayerPrefs.GetInt("diamondsCollector") == 1)
			{
				GameServices.UnlockAchievement("diamondsCollector");
			}
			if(PlayerPrefs.GetInt("coinsCollector") == 1)
			{
				GameServices.UnlockAchievement("coinsCollector");
			}
			if(PlayerPrefs.GetInt("photographer") == 1)
			{
				GameServices.UnlockAchievement("photographer");
			}
			if(PlayerPrefs.GetInt("like") == 1)
			{
				GameServices.UnlockAchievement("like");
			}
		}
		else
		{
			Controller.Connect();
			GameServices.UserLoginSucceeded += LoginSucceeded;
		}
	}
}
