/*
 * Shows one level's reward panel and routes the player onward from it. The GameObject's name gives
 * the level, except that a panel named "100" stands for every level from 100 up and shows
 * LevelManager.levelPrefab instead. Right after a level up, Start hides up to five reward
 * animations and reveals them in turn through Invoke, 0.5 s apart. Next and Previous rebuild the
 * panel for the neighbouring level through Loader. Every exit path runs Destroy, which may show a
 * rating prompt or an ad once per level up and then removes both bonus graphics.
 */
using UnityEngine;


/// <summary>
/// This code manages the level up bonus display and gain when managing Bonus Level.
/// </summary>

public class LevelBonus : MonoBehaviour {

	public UILabel level;
	public UILabel bonus;

	public GameObject coin;
	public GameObject diamond;
	public GameObject locked;

	public Animation[] bonusAnimation;

	private void Start () {

		// int.Parse throws unless the GameObject's name is numeric, so each panel must be named
		// after its level number.
		if (int.Parse (name) == 100)
		{
			level.text = LevelManager.levelManager.levelPrefab.ToString ();
		}
		else 
		{
			level.text = name;
		}
		// The flag is cleared at once, so only the first panel after a level up plays the reveal,
		// not panels reached with Next or Previous.
		if(LevelManager.levelManager.isLevelUp){
			LevelManager.levelManager.isLevelUp = false;
			// A null slot is skipped. Zero scale hides the slot until its Invoke plays it, at 1,
			// 1.5, 2, 2.5 and 3 s for slots 0 to 4. The array needs at least five entries.
			if (bonusAnimation[0] != null)
			{
				bonusAnimation[0].transform.localScale = Vector3.zero;
				Invoke ("Bonus0", 1f);
			}
			if (bonusAnimation[1] != null)
			{
				bonusAnimation[1].transform.localScale = Vector3.zero;
				Invoke ("Bonus1", 1.5f);
			}
			if (bonusAnimation[2] != null)
			{
				bonusAnimation[2].transform.localScale = Vector3.zero;
				Invoke ("Bonus2", 2f);
			}
			if (bonusAnimation[3] != null)
			{
				bonusAnimation[3].transform.localScale = Vector3.zero;
				Invoke ("Bonus3", 2.5f);
			}
			if (bonusAnimation[4] != null)
			{

				bonusAnimation[4].transform.localScale = Vector3.zero;
				Invoke ("Bonus4", 3f);
			}
		}

		// level.text holds the real level even on the shared 100 panel, so the lock and reward
		// checks below work for levels above 100.
		if (int.Parse (level.text) > LevelManager.levelManager.currentLevel)
			NGUITools.SetActive (locked, true);
		
		// These match what LevelManager.Level grants. Level 15 shows a diamond and "+15", and
		// level 7 shows a coin and "+170" (100 + 7 × 10).
		if (int.Parse (level.text) % 5 == 0)
		{
			NGUITools.SetActive (diamond, true);
			bonus.text = "+" + int.Parse (level.text).ToString();
		}else
		{
			NGUITools.SetActive (coin, true);
			bonus.text = "+" + (100 + int.Parse (level.text) * 10).ToString();
		}
	}

	/// <summary>
	/// Next this instance.
	/// </summary>
	public void Next()
	{
		Sound.sound.Button ();
		// The current panel is removed before Loader builds the next one.
		Destroy ();
		// Below 100 each level has its own panel, so 99 goes to panel 100 with levelPrefab reset
		// to 100. From 100 up, panel 100 is reused and levelPrefab is stepped, for example 104 to
		// 105.
		if (int.Parse (level.text) < 100)
		{
			LevelManager.levelManager.levelPrefab = 100;
			Loader.loader.LevelBonusGraphics (int.Parse (level.text) + 1);
		} else
		{
			LevelManager.levelManager.levelPrefab ++;
			Loader.loader.LevelBonusGraphics (100);
		}
	}

	/// <summary>
	/// Previous this instance.
	/// </summary>
	public void Previous()
	{
		Sound.sound.Button ();
		Destroy ();
		// At 100 or below, the panel for the level below is built, so 100 goes back to 99. Above
		// 100, panel 100 is reused showing levelPrefab minus one.
		if (int.Parse (level.text) <= 100)
		{
			LevelManager.levelManager.levelPrefab = 100;
			Loader.loader.LevelBonusGraphics (int.Parse (level.text) - 1);
		} else
		{
			LevelManager.levelManager.levelPrefab --;
			Loader.loader.LevelBonusGraphics (100);
		}
	}
	private void Bonus0()
	{
		bonusAnimation[0].Play ();
		Sound.sound.Achievement ();
	}
	private void Bonus1()
	{
		bonusAnimation[1].Play ();
		Sound.sound.Achievement ();
	}
	private void Bonus2()
	{
		bonusAnimation[2].Play ();
		Sound.sound.Achievement ();
		// At level 2, LevelManager.NewLevel leaves input blocked. This third reveal starts the
		// tutorial and unblocks input.
		if(LevelManager.levelManager.currentLevel == 2){
			TutoManager.tuto.EnableTutoLevel();
			NGUITools.SetActive (Loader.loader.disableInput, false);
		}
	}
	private void Bonus3()
	{
		bonusAnimation[3].Play ();
		Sound.sound.Achievement ();
	}
	private void Bonus4()
	{
		bonusAnimation[4].Play ();
		Sound.sound.Achievement ();
	}
	/// <summary>
	/// Quit this instance.
	/// </summary>
	public void Quit () 
	{
		Sound.sound.Button ();
		TutoManager.tuto.TutoGarden();
		// Marks the bonus panel as closed before it is removed.
		LevelManager.levelManager.isShowBonus = false;
		Destroy ();
	}

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	void Destroy () 
	{
		// LevelManager.NewLevel sets this flag, and it is cleared here, so the prompt runs once
		// per level up. The rating prompt wins when "Rate" is 1 and the level is at least 4.
		// Otherwise an ad shows at level 3 or more, except on multiples of 5. For example, level 7
		// shows an ad and level 10 shows neither.
		if (LevelManager.levelManager.IslevelUpForAds)
		{
			NotifsManager.notifs.DressingNotifs ();

			if (PlayerPrefs.GetInt ("Rate") == 1 && LevelManager.levelManager.currentLevel >= 4)
				RateManager.RatePrompt ();
			else if (LevelManager.levelManager.currentLevel >= 3 && LevelManager.levelManager.currentLevel % 5 != 0)
				IDManager.ShowAdsImmediate ();
			LevelManager.levelManager.IslevelUpForAds = false;
		}
		// Both bonus graphics are removed whether or not the prompt ran.
		Loader.loader.BonusGraphicsDestroy ();
		Loader.loader.LevelBonusGraphicsDestroy ();
	}


	public void IslandOpen()
	{
		Sound.sound.IslandOpen ();
		Loader.loader.IslandOpen ();
		// Quit closes this panel and runs the tutorial garden step after the island opens.
		Quit ();
	}

	public void Skins()
	{
		Sound.sound.IslandOpen ();

		// The first animation whose name contains "Skins_" gives the item to focus, so "Skins_3"
		// sets 3. If none matches, fastAccessItemOrder keeps its old value. int.Parse throws if
		// the rest of the name is not a number.
		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Skins_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Skins_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Skins");
		Quit ();
	}

	public void Eyes()
	{
		Sound.sound.IslandOpen ();

		// Same lookup as in Skins, keyed on the "Eyes_" prefix. The other dressing shortcuts below
		// repeat it with their own prefixes.
		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Eyes_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Eyes_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Eyes");
		Quit ();
	}

	public void Hats()
	{
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Hats_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Hats_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Hats");
		Quit ();
	}

	public void Outfits()
	{
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Outfits_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Outfits_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Outfits");
		Quit ();
	}

	public void Glasses()
	{
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Glasses_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Glasses_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Glasses");
		Quit ();
	}

	public void Hairs()
	{
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Hairs_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Hairs_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Hairs");
		Quit ();
	}

	public void Collars()
	{
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Collars_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Collars_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Collars");
		Quit ();
	}

	public void Ears()
	{
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Ears_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Ears_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Ears");
		Quit ();
	}

	public void Shoes()
	{
		Sound.sound.IslandOpen ();
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Shoes_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Shoes_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Shoes");
		Quit ();
	}

	public void Costumes()
	{
		Sound.sound.IslandOpen ();

		for (int i = 0; i < bonusAnimation.Length; i++)
		{
			if (bonusAnimation [i].name.Contains ("Costumes_"))
			{
				Custom.custom.fastAccessItemOrder = int.Parse (bonusAnimation [i].name.Replace ("Costumes_", ""));
				break;
			}
		}
		Loader.loader.DressingOpen ("Costumes");
		Quit ();
	}

	public void Album()
	{
		Sound.sound.Album ();
		Loader.loader.AlbumOpen ();
		Quit ();
	}

	/// <summary>
	/// Called by LevelManager.Level on reaching level 5. Each later step, 10 to 40, stores a grow
	/// stage one higher in "Character_Grow". LevelUpGrowDisplay reads that stage.
	/// </summary>
	public static void Level_5_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 2);
		AnimationManager.animationManager.Tall02 ();
	}

	public static void Level_10_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 3);
		AnimationManager.animationManager.Tall03 ();
	}

	public static void Level_15_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 4);
		AnimationManager.animationManager.Tall04 ();
	}

	public static void Level_20_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 5);
		AnimationManager.animationManager.Tall05 ();
	}

	public static void Level_25_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 6);
		AnimationManager.animationManager.Tall06 ();
	}

	public static void Level_30_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 7);
		AnimationManager.animationManager.Tall07 ();
	}

	public static void Level_35_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 8);
		AnimationManager.animationManager.Tall08 ();
	}

	public static void Level_40_Grow () 
	{
		PlayerPrefs.SetInt ("Character_Grow", 9);
		AnimationManager.animationManager.Tall08 ();
	}
}
