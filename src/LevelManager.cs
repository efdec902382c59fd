/*
 * Tracks the player's level and progress toward the next one. Saved level, progress and pending
 * diamonds are loaded in Awake, and progress becomes the fraction between two levelStep thresholds
 * that drives the fill tween. LevelUp and BarLevel add points, and StopUpdateLevelBar checks
 * whether the next threshold was passed. If so, Level grants rewards, plays a grow sequence on
 * some multiples of 5, and schedules NewLevel, which opens the LevelBonus panel. Other classes
 * reach this instance through the static levelManager, and levels from 100 up all reuse
 * levelStep[100] and levelStep[101].
 */
using UnityEngine;

/// <summary>
/// This code defines the behaviour of the level system. 
/// </summary>

public class LevelManager : MonoBehaviour {

	public UIButton levelButton;
	public UILabel levelLabel;
	public UILabel boostLabelTutorial;
	public UILabel boostLabel;
	public UILabel diamondsLabel;
	public Animation giftAnimation;
	public GameObject levelUpBG;
	internal GameObject particle;
	public GameObject particleParent;
	public GameObject parent;
	public TweenFill fillAnimation;
	public TweenColor colorAnimation;


	/// <summary>
	/// Cumulative thresholds: level n spans levelStep[n] up to levelStep[n + 1], so the array needs
	/// at least 102 entries.
	/// </summary>
	public int[] levelStep;

	private float fillStartValue;
	/// <summary>
	/// The fraction of the current level's span that is filled. It goes above 1 when a level up is
	/// pending.
	/// </summary>
	internal float levelToReach;
	internal int addLevel;
	internal int levelProgress;
	internal int currentLevel;
	internal float boost;
	internal int levelBonusDiamond;
	/// <summary>
	/// The level shown on the shared 100 bonus panel.
	/// </summary>
	internal int levelPrefab;
	/// <summary>
	/// Read and cleared by LevelBonus.Start to play the reward reveal.
	/// </summary>
	internal bool isLevelUp;
	/// <summary>
	/// Read and cleared by LevelBonus.Destroy to decide on the rating prompt or ad.
	/// </summary>
	internal bool IslevelUpForAds;
	internal bool isWaitingLevelUp;
	internal bool isShowBonus;

	public LevelManager levelManagerGO;
	public static LevelManager levelManager; 

	void Awake ()
	{
		// Copies the inspector reference into the static, so other scripts can use it from Start
		// on.
		levelManager = levelManagerGO;

		levelBonusDiamond = PlayerPrefs.GetInt ("Level_Diamonds_Bonus");
		currentLevel = PlayerPrefs.GetInt ("Level");
		levelProgress = PlayerPrefs.GetInt ("BarLevel");
		levelLabel.text = currentLevel.ToString ();

		if (currentLevel < 100) 
		{
			// Example: levelStep[3] = 300 and levelStep[4] = 500 with progress 400 gives 0.5.
			// Mathf.Abs keeps the fraction positive even when progress is below the level's start.
			levelToReach = (float) Mathf.Abs (levelProgress - levelStep [currentLevel]) / (float) (levelStep [currentLevel + 1] - levelStep [currentLevel]);
			// Progress already past the next level's step at load means a level-up was pending when
			// the game closed.
			if (levelProgress > levelStep [currentLevel + 1]) {
				isWaitingLevelUp = true;
			}
		} 
		else 
		{
			// Above 100, every level uses the same span, and Level resets progress to
			// levelStep[100] after each one.
			levelToReach = (float) Mathf.Abs (levelProgress - levelStep [100]) / (float) (levelStep [100 + 1] - levelStep [100]);
			if (levelProgress > levelStep [101]) {
				isWaitingLevelUp = true;
			}
		}
	}

	void Start () 
	{
		Init ();
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	private void Init () 
	{
		// Diamonds earned by earlier level ups that OpenGift has not yet paid out replay the gift
		// at speed 10 on start.
		if (levelBonusDiamond != 0 && !TutoManager.tuto.isTutoEnable)
		{
			diamondsLabel.text = "+" + levelBonusDiamond.ToString ();
			AnimationManager.animationManager.Gift ();
			giftAnimation ["Cake"].speed = 10;
			Sound.sound.Gift ();
			ActiveAnimation.Play (giftAnimation, "Cake");
		}
		else if (!TutoManager.tuto.isTutoEnable)
		{
			AnimationManager.animationManager.NoGift();
		}

		levelLabel.text = currentLevel.ToString ();

		if (currentLevel < 100) 
		{
			levelToReach = (float) Mathf.Abs (levelProgress - levelStep [currentLevel]) / (float) (levelStep [currentLevel + 1] - levelStep [currentLevel]);
		} 
		else 
		{
			levelToReach = (float) Mathf.Abs (levelProgress - levelStep [100]) / (float) (levelStep [100 + 1] - levelStep [100]);
		}

		if(currentLevel >= 1){
			fillStartValue = Mathf.Clamp(levelToReach, 0.65f, 0.85f);
		}else {
			fillStartValue = 0.85f;
		}

		if (!TutoManager.tuto.isTutoEnable)
		{
			UpdateLevelBar ();
		}

		GetBoostValue ();
	}
		
	/// <summary>
	/// Updates the level bar.
	/// </summary>
	private void UpdateLevelBar () 
	{
		// The old fraction is kept before recomputing, so the tween runs from the old fill to the
		// new one. Input stays blocked until StopUpdateLevelBar.
		fillStartValue = levelToReach;
		NGUITools.SetActive (Loader.loader.disableInput, true);

		colorAnimation.enabled = true;
		colorAnimation.PlayForward ();
		colorAnimation.ResetToBeginning ();
		if (currentLevel < 100) {
			levelToReach = (float) Mathf.Abs (levelProgress - levelStep [currentLevel]) / (float) (levelStep [currentLevel + 1] - levelStep [currentLevel]);
		} else 
		{
			levelToReach = (float) Mathf.Abs (levelProgress - levelStep[100]) / (float) (levelStep [101] - levelStep[100]);
		}
		fillAnimation.enabled = true;
		fillAnimation.from = fillStartValue;
		fillAnimation.to = levelToReach;
		fillAnimation.PlayForward ();
		fillAnimation.ResetToBeginning ();
	}

	/// <summary>
	/// Stops the updating of the level bar.
	/// </summary>
	public void StopUpdateLevelBar () 
	{
		colorAnimation.enabled = false;
		fillAnimation.enabled = false;

		// Progress is never reduced, because thresholds are cumulative, and at most one level is
		// gained per call. Example: at level 4 with levelStep[5] = 800 and progress 850, the level
		// becomes 5.
		fillStartValue = levelToReach;
		if (currentLevel < 100) {
			if (levelProgress > levelStep [currentLevel + 1])
			{
				currentLevel += 1;
				fillStartValue = 0;
				isWaitingLevelUp = false;
				NGUITools.SetActive (Loader.loader.disableInput, true);
				isLevelUp = true;
				Level ();
			}else
				NGUITools.SetActive (Loader.loader.disableInput, false);
			
		}else if(levelProgress > levelStep[101]){
			currentLevel += 1;
			fillStartValue = 0;
			isWaitingLevelUp = false;
			NGUITools.SetActive (Loader.loader.disableInput, true);
			isLevelUp = true;
			Level ();
		}else
		{
			NGUITools.SetActive (Loader.loader.disableInput, false);
		}
	}
		
	/// <summary>
	/// Ups the level.
	/// </summary>
	public void LevelUp () 
	{
		if(!TutoManager.tuto.isTutoEnable){
			if (BarManager.bar.isSleeping)
			{
				if (BarManager.bar.energyNow > BarManager.bar.energyDiff)
				{
					// Energy gained while sleeping is worth 100 points per unit, so 0.6 after 0.4
					// gives 20 points. A gain of zero or less leaves addLevel at 0, because
					// BarLevel resets it.
					addLevel = (int) ((BarManager.bar.energyNow - BarManager.bar.energyDiff) * 100);
				}
				if (addLevel > 25)
					PlayerPrefs.SetInt ("sleeper", PlayerPrefs.GetInt ("sleeper") + 1);
				BarLevel ();
			}

			if (BarManager.bar.isPlaying)
			{
					if (BarManager.bar.joyNow > BarManager.bar.joyDiff)
					{
						// Joy gained while playing is worth 25 points per unit. addLevel was reset
						// by the sleeping branch, so nothing is added twice.
						addLevel = (int) ((BarManager.bar.joyNow - BarManager.bar.joyDiff) * 25);
					}
					if (addLevel > 5)
						PlayerPrefs.SetInt ("gamer", PlayerPrefs.GetInt ("gamer") + 1);
					BarLevel ();
			}
		}
		// The bar tweens even during the tutorial, when no points were added.
		UpdateLevelBar ();
	}

	/// <summary>
	/// Defines the behaviour of the level bar.
	/// </summary>
	public void BarLevel () 
	{
		// boost is a percentage. Adding 20 points with boost 50 gives 20 + round(10) = 30. The
		// total is saved, then read back into levelProgress.
		PlayerPrefs.SetInt ("BarLevel", levelProgress + addLevel + Mathf.RoundToInt (addLevel * (boost / 100)));
		levelProgress = PlayerPrefs.GetInt ("BarLevel");
		if (addLevel != 0)
			addLevel = 0;
		UpdateLevelBar ();
	}

	public void GetBoostValue () 
	{
		// The saved boost is shown without a percent sign here, while LevelMenuTutorial adds "+"
		// and "%".
		boost = PlayerPrefs.GetFloat ("Level_Boost") ;

		boostLabel.text = boost.ToString();
	}

	public void LevelMenuTutorial()
	{
		boostLabelTutorial.text = "+" + boost.ToString() + "%";
	}

	private void Level()
	{
		Controller.Level_Funnel (currentLevel);
		// Stickers_Won rises by 5 per level up but is capped at 10.
		PlayerPrefs.SetInt ("Level", currentLevel);
		levelLabel.text = currentLevel.ToString ();
		PlayerPrefs.SetInt ("Stickers_Won", Mathf.Clamp (PlayerPrefs.GetInt ("Stickers_Won") + 5, 0, 10));
		NotifsManager.notifs.AlbumNotifs ();

		NGUITools.SetActive (Loader.loader.disableInput, true);	
		// On multiples of 5, diamonds equal to the level build up as a pending bonus that OpenGift
		// pays out. Other levels pay coins at once, for example 220 at level 12.
		if (currentLevel % 5 == 0)
		{
			levelBonusDiamond = levelBonusDiamond + currentLevel;
			diamondsLabel.text = "+" + levelBonusDiamond.ToString ();
            Sound.sound.Gift();
			ActiveAnimation.Play (giftAnimation, "Cake");
		}else
		{
			Loader.loader.coinsAdd = 100 + (currentLevel * 10);
			Loader.loader.CoinsImmediate ();
		}
		if(currentLevel == 2)
		{
			Loader.loader.ticketsAdd = 1;
			Loader.loader.TicketsImmediate ();
		}

		// The grow sequence runs on levels 5 to 40 that are multiples of 5, while Character_Grow
		// is below 10. Levels 10, 20, 30 and 40 add a ticket, and NewLevel waits 8 s here instead
		// of 3.5 s.
		if (currentLevel % 5 == 0 && currentLevel < 45 && PlayerPrefs.GetInt ("Character_Grow") < 10)
		{
			NGUITools.SetActive (levelUpBG, true);
			Loader.loader.LevelUpGraphics ();
			Loader.loader.fade.enabled = true;
			Loader.loader.FadeOut (2.5f);
			Sound.sound.BabyOrGrow ();
			if(currentLevel % 10 == 0 && currentLevel < 50){
				Loader.loader.ticketsAdd = 1;
				Loader.loader.TicketsImmediate ();
			}
			Sound.sound.Gift ();
			ActiveAnimation.Play (giftAnimation, "Cake");
			AnimationManager.animationManager.Gift ();
			switch (currentLevel)
			{
			case 5:
				LevelBonus.Level_5_Grow ();
				break;
			case 10:
				LevelBonus.Level_10_Grow ();
				break;
			case 15:
				LevelBonus.Level_15_Grow ();
				break;
			case 20:
				LevelBonus.Level_20_Grow ();
				break;
			case 25:
				LevelBonus.Level_25_Grow ();
				break;
			case 30:
				LevelBonus.Level_30_Grow ();
				break;
			case 35:
				LevelBonus.Level_35_Grow ();
				break;
			case 40:
				LevelBonus.Level_40_Grow ();
				break;
			}
			Invoke ("NewLevel", 8);
			NGUITools.SetActive (Loader.loader.background, false);
		} else
		{
			// Above 100, progress drops back to levelStep[100], so each further level needs the
			// same span again.
			if(currentLevel > 100){
				PlayerPrefs.SetInt ("BarLevel", levelStep[100]);
				levelProgress = levelStep[100];
			}
			Sound.sound.Level ();
			LoadParticle ();
			Invoke ("NewLevel", 3.5f);
		}
	}

	private void NewLevel()
	{
		NGUITools.SetActive (levelUpBG, false);
		Loader.loader.LevelUpGraphicsDestroy ();

		// At level 2, input stays blocked and the tutorial menu opens. LevelBonus.Bonus2 unblocks
		// input later.
		if(currentLevel != 2){
			NGUITools.SetActive (Loader.loader.disableInput, false);
		}else {
			TutoManager.tuto.EnableMenu ();
		}
		DestroyParticle ();
		Loader.loader.fade.enabled = true;
		Loader.loader.FadeOut (2.5f);
		NGUITools.SetActive (Loader.loader.background, true);

		// Saves the pending diamonds so Init can show them after a restart.
		PlayerPrefs.SetInt ("Level_Diamonds_Bonus", levelBonusDiamond);
		Loader.loader.fade.enabled = true;
		Loader.loader.FadeOut (2.5f);

		levelLabel.text = currentLevel.ToString ();
		IslevelUpForAds = true;
		isShowBonus = true;
		// Levels from 100 up share panel 100, with levelPrefab carrying the real number.
		if (currentLevel < 100)
		{
			Loader.loader.LevelBonusGraphics (currentLevel);
		}else
		{
			levelPrefab = currentLevel;
			Loader.loader.LevelBonusGraphics (100);
		}
	}


	/// <summary>
	/// Loads the particle VFX.
	/// </summary>
	public void LoadParticle () 
	{
		// Only one firework exists at a time. DestroyParticle nulls the reference so the next
		// level up can create one again.
		if (particle == null) {
			particle = NGUITools.AddChild (particleParent , Resources.Load ("Particles/Particle - Firework") as GameObject);
		}
	}

	/// <summary>
	/// Destroys the particle VFX.
	/// </summary>
	public void DestroyParticle () 
	{
		if (particle != null) {
			NGUITools.Destroy (particle);
			particle = null;
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// Show the bonus level.
	/// </summary>
	public void ShowBonus () 
	{
		isShowBonus = true;
		// Nothing opens at levels 0 and 1.
		if (currentLevel < 100 && currentLevel > 1)
		{
			Loader.loader.LevelBonusGraphics (currentLevel);
		}else if(currentLevel > 1)
		{
			levelPrefab = currentLevel;
			Loader.loader.LevelBonusGraphics (100);
		}
	}

	public void OpenGift()
	{
		Sound.sound.Bonus ();
		// Pays out all pending diamonds, then clears them in memory and in PlayerPrefs.
		Loader.loader.diamondsAdd = levelBonusDiamond;
		Loader.loader.DiamondsImmediate ();
		levelBonusDiamond = 0;
		PlayerPrefs.SetInt ("Level_Diamonds_Bonus", 0);
	}
}
