/*
 * Visits are driven by starting the game with unlocked islands, calling Loader.Visitor through
 * host commands and then reading the visit scene's statics, components and saved PlayerPrefs.
 * AssertAllowed reads a part's levelRequired and islandRequired arrays by reflection to check a
 * drawn index against the unlocked islands and the visitor's level. StartFresh resets the parts'
 * static picks before each start, because the draw test repeats many loads within one process.
 */
using EasyMobile;
using UnityEngine;
using Xunit;

public class VisitTests
{
	/// <summary>
	/// Island1 and Island2 seeded as unlocked, so picks from either island are allowed.
	/// </summary>
	static readonly (string, object)[] TwoIslands = { ("Island1", 1), ("Island2", 1) };

	/// <summary>Each drawn index must come from an unlocked island (or the base one) and be within the visitor's level.</summary>
	static void AssertAllowed(int drawn, int[] levelRequired, int[] islandRequired, string part)
	{
		// An islandRequired of 0 marks the base island and always passes; an index needing island
		// 2 passes only while the key Island2 holds 1.
		int island = islandRequired[drawn];
		Assert.True(island == 0 || PlayerPrefs.GetInt("Island" + island) == 1, part + " " + drawn + " from locked island " + island);
		Assert.True(levelRequired[drawn] <= VisitorLevelManager.currentLevel, part + " " + drawn + " above level " + VisitorLevelManager.currentLevel);
	}

	static void AssertAllowed<T>(int drawn) where T : MonoBehaviour
	{
		T part = TestGame.Get<T>();
		// Every T given here must expose public fields named levelRequired and islandRequired
		// holding int arrays, or GetField returns null and the call throws.
		AssertAllowed(drawn, (int[])typeof(T).GetField("levelRequired").GetValue(part), (int[])typeof(T).GetField("islandRequired").GetValue(part), typeof(T).Name);
	}

	/// <summary>
	/// The parts' picks are statics that a refused draw leaves as they were, so each try starts
	/// them as a new run of the game does.
	/// </summary>
	static void StartFresh(params (string, object)[] prefs)
	{
		foreach (System.Type t in typeof(VisitorManager).Assembly.GetTypes())
		{
			// Only VisitorDressing types that declare a static randomCharacter are reset, to index
			// 0.
			if (t.Name.StartsWith("VisitorDressing") && t.GetField("randomCharacter") != null) t.GetField("randomCharacter").SetValue(null, 0);
			// Every VisitorHome or VisitorGarden type must declare a static field named random,
			// here reset to 1.
			if (t.Name.StartsWith("VisitorHome") || t.Name.StartsWith("VisitorGarden")) t.GetField("random").SetValue(null, 1);
		}
		// The hair prefabs are static too, so they are cleared with the picks.
		VisitorDressingHairs.prefab = null;
		VisitorDressingHairs.prefabBS = null;
		TestGame.Start(prefs);
	}

	[Fact]
	public void VisitDrawsAPetFromTheUnlockedIslandsAndLevels()
	{
		int costumeCollars = 0;
		// Thirty visits, each seeded with its own index after the island switch and before the
		// load, give varied draws that repeat from run to run.
		for (int visit = 0; visit < 30; visit++)
		{
			StartFresh(TwoIslands);
			TestGame.Run("call IslandManager.OrientalIsland");
			Random.InitState(visit);
			TestGame.Run("call Loader.Visitor");
			Assert.Equal("Visit_Player", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Equal(VisitorLevelManager.currentLevel.ToString(), TestGame.Get<VisitorLevelManager>().levelLabel.text);
			AssertAllowed<VisitorDressingCostumes>(VisitorDressingCostumes.randomCharacter);
			AssertAllowed<VisitorDressingOutfits>(VisitorDressingOutfits.randomCharacter);
			AssertAllowed<VisitorDressingSkins>(VisitorDressingSkins.randomCharacter);
			AssertAllowed<VisitorDressingEyes>(VisitorDressingEyes.randomCharacter);
			AssertAllowed<VisitorDressingHats>(VisitorDressingHats.randomCharacter);
			AssertAllowed<VisitorDressingGlasses>(VisitorDressingGlasses.randomCharacter);
			AssertAllowed<VisitorDressingHairs>(VisitorDressingHairs.randomCharacter);
			AssertAllowed<VisitorDressingCollars>(VisitorDressingCollars.randomCharacter);
			AssertAllowed<VisitorDressingEars>(VisitorDressingEars.randomCharacter);
			AssertAllowed<VisitorDressingShoes>(VisitorDressingShoes.randomCharacter);
			// A costume's collar is the costume's own, as every other costume piece.
			int costume = VisitorDressingCostumes.randomCharacter;
			// Only costumes whose collars flag is set are checked, for example costume 3 must give
			// both the collar texture and the first collar child the name Costumes_3.
			if (VisitorDressingCollars.isCostumes && TestGame.Get<VisitorDressingCostumes>().collars[costume])
			{
				Assert.Equal("Costumes_" + costume, VisitorCharacterManager.characterManager.collar.GetTexture("_MainTex").name);
				Assert.Equal("Costumes_" + costume, TestGame.Get<VisitorCustom>().dressingCollars.parent.transform.GetChild(0).name);
				costumeCollars++;
			}
			AssertAllowed<VisitorHomeWall>(VisitorHomeWall.random);
			AssertAllowed<VisitorHomeTv>(VisitorHomeTv.random);
			AssertAllowed<VisitorHomeBath>(VisitorHomeBath.random);
			AssertAllowed<VisitorGardenSky>(VisitorGardenSky.random);
			AssertAllowed<VisitorGardenHouse>(VisitorGardenHouse.random);
			AssertAllowed<VisitorGardenPlane>(VisitorGardenPlane.random);
			// The companion pet and the plant come from set 1 or the player's island.
			Assert.Contains(TestGame.Get<AnimalAnimator>().name, new[] { "Animal_1", "Animal_2" });
			Assert.Contains(TestGame.Get<PlantItem>().name, new[] { "Plant_1", "Plant_2" });
		}
		// At least one of the thirty seeds must reach the costume collar case, otherwise its
		// checks never ran.
		Assert.True(costumeCollars > 0);
	}

	[Fact]
	public void LikeAddsToTheShownCountAndTheSavedTotal()
	{
		TestGame.Start(("Island1", 1), ("Travel_Like_Give", 4));
		TestGame.Run("call Loader.Visitor");
		VisitorManager visit = TestGame.Get<VisitorManager>();
		// The label's count is read first, so two likes must raise it by exactly 2 while the saved
		// total goes from 4 to 6.
		int shown = int.Parse(visit.like.text);
		TestGame.Run("call VisitorManager.Like");
		TestGame.Run("call VisitorManager.Like");
		Assert.Equal((shown + 2).ToString(), visit.like.text);
		Assert.Equal(6, PlayerPrefs.GetInt("Travel_Like_Give"));
	}

	[Fact]
	public void ChestPaysFiveStickersOrOneToFourDiamonds()
	{
		// The chest is random, so ten loads give both outcomes a chance to be checked.
		for (int i = 0; i < 10; i++)
		{
			TestGame.Start(("Island1", 1), ("Diamonds", 10), ("Stickers_Won", 2));
			TestGame.Run("call Loader.Visitor");
			VisitorManager visit = TestGame.Get<VisitorManager>();
			TestGame.Run("call VisitorManager.Reward");
			Assert.False(visit.coffer.activeSelf);
			int paid = int.Parse(visit.rewardLabel.text);
			if (visit.sticker.activeSelf)
			{
				Assert.False(visit.diamonds.activeSelf);
				// A sticker prize shows 5, takes Stickers_Won from 2 to 7 and leaves Diamonds at
				// 10.
				Assert.Equal((5, 7, 10), (paid, PlayerPrefs.GetInt("Stickers_Won"), PlayerPrefs.GetInt("Diamonds")));
			}
			else
			{
				Assert.True(visit.diamonds.activeSelf);
				Assert.InRange(paid, 1, 4);
				// A diamond prize adds the shown 1 to 4 to the 10 diamonds and leaves Stickers_Won
				// at 2.
				Assert.Equal((2, 10 + paid), (PlayerPrefs.GetInt("Stickers_Won"), PlayerPrefs.GetInt("Diamonds")));
			}
		}
	}

	[Fact]
	public void QuitGoesBackToMainWithTheLikesAndRewardsSaved()
	{
		TestGame.Start(("Island1", 1), ("Diamonds", 3));
		TestGame.Run("call Loader.Visitor");
		TestGame.Run("call VisitorManager.Like");
		TestGame.Run("call VisitorManager.Reward");
		// Read after the chest pays, so the main scene's display must show whatever the reward
		// added.
		int diamonds = PlayerPrefs.GetInt("Diamonds");
		TestGame.Run("call VisitorManager.Quit");
		Assert.Equal("_Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.False(Controller.isGame);
		Assert.False(Controller.isVisitor);
		Assert.Equal(diamonds.ToString(), TestGame.Get<Loader>().diamondDisplay[0].text);
		TestGame.Run("quit");
		// The key was never seeded, so the single like brings the saved total from 0 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Travel_Like_Give"));
	}

	[Fact]
	public void LikeTipShowsOnTheFirstVisitUntilItsTimerEnds()
	{
		TestGame.Start(("Island1", 1));
		TestGame.Run("call Loader.Visitor");
		VisitorManager visit = TestGame.Get<VisitorManager>();
		Assert.True(visit.tutoLike.activeSelf);
		// Six seconds let the tip's timer end; the second visit in the same run shows no tip at
		// all.
		TestGame.Run("wait 6");
		Assert.False(visit.tutoLike.activeSelf);
		TestGame.Run("call VisitorManager.Quit");
		TestGame.Run("call Loader.Visitor");
		Assert.False(TestGame.Get<VisitorManager>().tutoLike.activeSelf);
	}

	[Fact]
	public void IslandThreeMissionUnlocksItsPetOnlyWhereItsRulesHold()
	{
		TestGame.Start(("Island3", 1), ("TutoAnimal", 1));
		TestGame.Run("call IslandManager.CandiesIsland");
		TestGame.Run("call Loader.Visitor");
		VisitorMissionOrder mission = TestGame.Get<VisitorMissionOrder>();
		// Island3 unlocked with the candies island chosen gives mission order 3, whose mission
		// sets both Animal3 and AnimalsUnlocked to 1.
		Assert.Equal(3, mission.missionOrder);
		TestGame.Run("call VisitorMissionOrder.Mission");
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Animal3"), PlayerPrefs.GetInt("AnimalsUnlocked")));
		TestGame.Run("wait 3");
		// Unity's overloaded == reports a destroyed object as null, so this checks the mission was
		// destroyed during the wait.
		Assert.True(mission == null);
		// Once the pet is unlocked, or on another island, no mission comes.
		TestGame.Run("call VisitorManager.Quit");
		TestGame.Run("call Loader.Visitor");
		Assert.Equal(0, TestGame.Get<VisitorAnimalManager>().missionParent.transform.childCount);
		// A fresh start with the oriental island chosen shows that Island3 being unlocked alone
		// brings no mission.
		TestGame.Start(("Island2", 1), ("Island3", 1), ("TutoAnimal", 1));
		TestGame.Run("call IslandManager.OrientalIsland");
		TestGame.Run("call Loader.Visitor");
		Assert.Equal(0, TestGame.Get<VisitorAnimalManager>().missionParent.transform.childCount);
	}

	[Fact]
	public void AdOrPurchaseEndingDuringAVisitReachesTheVisitScene()
	{
		TestGame.Start(("Island1", 1), ("Coins", 50));
		TestGame.Run("call Loader.Visitor");
		Controller.LoadRewardVideo();
		Advertising.ShowRewardedAd();
		// The rewarded ad shown during the visit leaves the 50 coins unchanged.
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
		InAppPurchasing.CompletePurchaseForTest("com.garvevel.inu.coinsx2ingames");
		Assert.Equal(1, PlayerPrefs.GetInt("Game_CoinX2"));
		// The completed purchase sets Game_CoinX2 to 1 and hides the game's coins x2 menu before
		// the visit is left.
		Assert.False(TestGame.Get<LoaderGame>().coinsX2Menu.activeSelf);
		TestGame.Run("call VisitorManager.Quit");
		Assert.Equal("_Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
