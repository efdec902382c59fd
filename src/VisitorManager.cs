/*
 * Builds a randomised visitor scene. Start chooses an index for every character slot, home item,
 * garden item, pet and plant, stores each choice in a static field of the matching Visitor class,
 * and then calls the Create and CreateGarden methods that follow those choices. Each group is
 * filled by one of three strategies. Same uses the first item tied to Controller.islandIndex.
 * Random rolls an index and applies it only when its level and island are unlocked. Mix flips a
 * coin per slot between the two. Like, Reward and Quit are the player's actions: the first two add
 * to PlayerPrefs counters, and Quit frees the visit's assets and loads the main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One instance drives one visit. Awake sets visitor mode, Start randomises and builds the scene,
/// and the public Like, Reward and Quit methods respond to the player afterwards.
/// </summary>
public class VisitorManager : MonoBehaviour {

	/// <summary>
	/// Shows the amount Reward granted: the fixed 5 for stickers, or the rolled 1 to 4 for
	/// diamonds.
	/// </summary>
	public UILabel rewardLabel;

	/// <summary>
	/// Reward hides coffer and then activates exactly one of diamonds or sticker, depending on its
	/// coin flip.
	/// </summary>
	public GameObject diamonds;
	public GameObject sticker;
	public GameObject coffer;
	/// <summary>
	/// Hint shown only while the PlayerPrefs key TutoVisit reads 0; DisableTutoVisit hides it and
	/// sets the key to 1.
	/// </summary>
	public GameObject tutoLike;

	/// <summary>
	/// Diamond amount from the last Reward call, always 1 to 4 when set.
	/// </summary>
	private int reward;

	/// <summary>
	/// Its sprite name is set once in Start to a random name between Flag1 and Flag28.
	/// </summary>
	public UISprite flag;

	public UILabel like;
	/// <summary>
	/// Like count shown in the like label; RandomLikeAlgorythm seeds it and each Like call adds
	/// one.
	/// </summary>
	private int randomLike;

	/// <summary>
	/// Last rolled index for each character slot. randomCostumes and randomOutfits are also read
	/// later in the same method to set isCostumes flags and to decide whether shoes are rolled.
	/// They keep a roll even when the lock test rejects it.
	/// </summary>
	private int randomHats;
	private int randomOutfits;
	private int randomSkins;
	private int randomEyes;
	private int randomGlasses;
	private int randomHairs;
	private int randomCollars;
	private int randomEars;
	private int randomPaintings;
	private int randomShoes;
	private int randomCostumes;
	/// <summary>
	/// Rolled only by MakeUpRandom, which checks the level but not the island unlock.
	/// </summary>
	private int randomLips;
	private int randomEyelids;
	private int randomCheeks;

	/// <summary>
	/// Indices rolled by AnimalRandom. They index the character's hats, glasses and collars tables,
	/// so a pet accessory index means the same entry as a character one.
	/// </summary>
	private int randomAnimalHats;
	private int randomAnimalGlasses;
	private int randomAnimalCollars;

	/// <summary>
	/// Indices rolled by HomeRandom and HomeMix; every roll starts at 1, so each lies between 1 and
	/// its table's length minus one.
	/// </summary>
	private int randomHomeWall;
	private int randomHomeGround;
	private int randomHomeCarpet;
	private int randomHomeTv;
	private int randomHomeChair;
	private int randomHomeLamp;
	private int randomHomeTable;
	private int randomHomeDeco;
	private int randomHomeSink;
	private int randomHomeBath;
	private int randomHomeFood;

	/// <summary>
	/// Garden counterparts of the home indices, rolled from 1 upward by GardenRandom and GardenMix.
	/// </summary>
	private int randomGardenSky;
	private int randomGardenIsland;
	private int randomGardenHouse;
	private int randomGardenTree;
	private int randomGardenBush;
	private int randomGardenBarrier;
	private int randomGardenPath;
	private int randomGardenPlane;
	private int randomGardenKennel;

	/// <summary>
	/// Each parent receives one plane instance in Start. plane has only two slots, so this array
	/// must hold at most two entries.
	/// </summary>
	public GameObject[] planeParent;
	/// <summary>
	/// Planes added in Start, kept so Quit can destroy them; slot i belongs to planeParent[i].
	/// </summary>
	private GameObject[] plane = new GameObject[2];

	/// <summary>
	/// Loaded in Start and released in Quit; holding it in a field is what lets Quit clear its
	/// material before unloading assets.
	/// </summary>
	private NGUIAtlas visitorAtlas;

	/// <summary>
	/// Unity runs Awake before any Start in the loaded scene, so components that check
	/// Controller.isVisitor in their own Start already see visitor mode.
	/// </summary>
	private void Awake(){
		Controller.isVisitor = true;
	}

	/// <summary>
	/// Order matters here. The character picks run before RandomAnimalAlgorythm because AnimalSame
	/// copies the character's hat, glasses and collar indices. The character and deco steps each
	/// set their statics before their own Create calls.
	/// </summary>
	void Start () {
		RandomCharacterAlgorythm ();
		RandomDecoAlgorythm ();
		RandomAnimalAlgorythm ();
		RandomPlantAlgorythm ();

		// Every parent gets the same plane prefab, selected by the saved Custom_PlaneInit value.
		// For example, a stored 3 loads Islands/Plane/Plane_3, and an unset key reads as 0, giving
		// Plane_0.
		for (int i = 0; i < planeParent.Length; i++) {
			plane [i] = NGUITools.AddChild (planeParent [i], Resources.Load ("Islands/Plane/Plane_" + PlayerPrefs.GetInt ("Custom_PlaneInit")) as GameObject);
		}

		// The atlas and its material share one resource path and are told apart by the requested
		// type. The material is assigned by hand here and cleared again in Quit.
		visitorAtlas = Resources.Load("Atlas/Visitor/Visitor", typeof(NGUIAtlas)) as NGUIAtlas;
		visitorAtlas.spriteMaterial = Resources.Load("Atlas/Visitor/Visitor", typeof(Material)) as Material;

		// Integer Random.Range excludes its maximum, so the name runs from Flag1 to Flag28.
		flag.spriteName = "Flag" + Random.Range (1, 29);

		// Runs after the level-dependent picks above, but it depends only on VisitorLevelManager's
		// level and boost.
		RandomLikeAlgorythm ();
		// An unset TutoVisit reads 0, so the hint appears on a first visit. The key becomes 1 only
		// when the invoked method actually runs.
		if (PlayerPrefs.GetInt ("TutoVisit") == 0) {
			NGUITools.SetActive (tutoLike, true);
			// Invoke finds the method by its name string, so renaming DisableTutoVisit means
			// changing this string as well. If the scene is left before five seconds pass, the
			// call does not run and the key stays 0.
			Invoke ("DisableTutoVisit", 5);
		}
	}

	/// <summary>
	/// Marks the like hint as seen in PlayerPrefs, then hides it.
	/// </summary>
	private void DisableTutoVisit(){
		PlayerPrefs.SetInt ("TutoVisit", 1);
		NGUITools.SetActive (tutoLike, false);
	}

	/// <summary>
	/// Each call adds one to the visitor's shown count and one to the lifetime Travel_Like_Give
	/// total. The count is kept only in this instance, while the total is saved.
	/// </summary>
	public void Like(){
		randomLike++;
		like.text = randomLike.ToString ();
		PlayerPrefs.SetInt ("Travel_Like_Give", PlayerPrefs.GetInt ("Travel_Like_Give")+1);
	}

	/// <summary>
	/// Opens the coffer and grants one prize. It hides coffer, flips a coin, shows the matching
	/// icon and amount, and adds that amount to the saved total. Calling it again grants again.
	/// </summary>
	public void Reward(){
		NGUITools.SetActive (coffer, false);
		// Random.Range(0, 2) returns only 0 or 1, so stickers and diamonds each have even odds.
		if (Random.Range (0, 2) == 1) {
			NGUITools.SetActive (sticker, true);
			rewardLabel.text = "5";
			// Stickers always come in a fixed batch of 5, added to the saved Stickers_Won total.
			PlayerPrefs.SetInt ("Stickers_Won", PlayerPrefs.GetInt ("Stickers_Won") + 5);
		} else {
			NGUITools.SetActive (diamonds, true);
			// The upper bound is exclusive, so the diamond reward is 1, 2, 3 or 4.
			reward = Random.Range (1, 5);
			rewardLabel.text = reward.ToString ();
			PlayerPrefs.SetInt ("Diamonds", PlayerPrefs.GetInt ("Diamonds") + reward);
		}

	}

	/// <summary>
	/// The fake like count is a boost term plus a random base chosen by level tier. GetBoostValue
	/// runs first so that boost is current when it is multiplied. Example: a roll of 3 with a boost
	/// of 2 gives 6; at level 25 the tier adds 5000 to 14999, so the label shows a value from 5006
	/// to 15005.
	/// </summary>
	private void RandomLikeAlgorythm(){
		VisitorLevelManager.GetBoostValue ();
		// Range(0, 5) yields 0 to 4, so this term lies between zero and four times the boost.
		randomLike = Random.Range (0, 5)*VisitorLevelManager.boost;
		// Tiers are tested from the lowest level upward, so the first bound the level does not
		// exceed chooses the range. Each range's upper value is exclusive.
		if (VisitorLevelManager.currentLevel <= 10) {
			randomLike += Random.Range (0, 500);
		} else if (VisitorLevelManager.currentLevel <= 20) {
			randomLike += Random.Range (5000, 10000);
		}else if (VisitorLevelManager.currentLevel <= 30) {
			randomLike += Random.Range (5000, 15000);
		} else if (VisitorLevelManager.currentLevel <= 40) {
			randomLike += Random.Range (5000, 20000);
		} else if (VisitorLevelManager.currentLevel <= 50) {
			randomLike += Random.Range (5000, 100000);
		} else if (VisitorLevelManager.currentLevel <= 60) {
			randomLike += Random.Range (10000, 200000);
		} else if (VisitorLevelManager.currentLevel <= 70) {
			randomLike += Random.Range (10000, 400000);
		} else if (VisitorLevelManager.currentLevel <= 80) {
			randomLike += Random.Range (25000, 600000);
		} else if (VisitorLevelManager.currentLevel <= 90) {
			randomLike += Random.Range (50000, 800000);
		} else if (VisitorLevelManager.currentLevel <= 99) {
			randomLike += Random.Range (75000, 100000);
		} else {
			// Levels of 100 and above use the widest range, 100000 to 999999.
			randomLike += Random.Range (100000, 1000000);
		}


		// Written once here. After this, only Like changes the label.
		like.text = randomLike.ToString ();
	}

	/// <summary>
	/// Sets only the static plant choice; no create call is made in this method. Half the time the
	/// choice is 1, and otherwise it is the current island index. In the inner branch both arms end
	/// with the island index, because the else arm runs only when that index is 0.
	/// </summary>
	private void RandomPlantAlgorythm(){
		switch (Random.Range (0, 2)) {
		case 0:
			VisitorPlantManager.random = 1;
			break;
		case 1:
			if (Controller.islandIndex != 0) {
				VisitorPlantManager.random = Controller.islandIndex;
			} else {
				VisitorPlantManager.random = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Uses the same coin flip as the plant choice, except that an island index of 0 falls back to
	/// 1. After Create, a second coin chooses with equal odds whether the pet's accessories copy
	/// the character's or are rolled separately.
	/// </summary>
	private void RandomAnimalAlgorythm(){
		switch (Random.Range (0, 2)) {
		case 0:
			VisitorAnimalManager.animalManager.random = 1;
			break;
		case 1:
			if (Controller.islandIndex != 0) {
				VisitorAnimalManager.animalManager.random = Controller.islandIndex;
			} else {
				VisitorAnimalManager.animalManager.random = 1;
			}
			break;
		}
		// Create is called after the animal index is set and before the accessory statics below
		// are chosen.
		VisitorAnimalManager.animalManager.Create ();

		switch (Random.Range (0, 2)) {
		case 0:
			// Valid only because Start ran RandomCharacterAlgorythm earlier, since AnimalSame
			// reads the character's static indices.
			AnimalSame ();
			break;
		case 1:
			AnimalRandom ();
			break;
		}
	}

	/// <summary>
	/// Fills every character slot with one of three strategies, each with equal odds. It may then
	/// reroll makeup, and finally builds every dressing component from the resulting statics.
	/// </summary>
	private void RandomCharacterAlgorythm(){
		// Range(0, 3) returns 0, 1 or 2, one value for each strategy.
		switch (Random.Range (0, 3)) {
		case 0:
			CharacterSame ();
			break;
		case 1:
			CharacterRandom ();
			break;
		case 2:
			CharacterMix ();
			break;
		}

		// Two of the three outcomes do nothing. Makeup is rerolled only about a third of the time;
		// otherwise eyelids, cheeks and lips keep whatever static values they already hold.
		switch (Random.Range (0, 3)) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			MakeUpRandom ();
			break;
		}
			
		// Every component is built, including slots whose static was left at an earlier value
		// because a roll was rejected or an island match failed.
		VisitorCustom.custom.dressingSkins.Create ();
		VisitorCustom.custom.dressingEyes.Create ();
		VisitorCustom.custom.dressingHats.Create ();
		VisitorCustom.custom.dressingGlasses.Create ();
		VisitorCustom.custom.dressingOutfits.Create ();
		VisitorCustom.custom.dressingCollars.Create ();
		VisitorCustom.custom.dressingEars.Create ();
		VisitorCustom.custom.dressingEyelids.Create ();
		VisitorCustom.custom.dressingCheeks.Create ();
		VisitorCustom.custom.dressingLips.Create ();
		VisitorCustom.custom.dressingShoes.Create ();
		VisitorCustom.custom.dressingCostumes.Create ();
		VisitorCustom.custom.dressingHairs.Create ();
	}

	/// <summary>
	/// Home and garden always use the same strategy as each other. After the statics are set,
	/// CreateGarden builds the scene.
	/// </summary>
	private void RandomDecoAlgorythm(){
		switch (Random.Range (0, 3)) {
		case 0:
			HomeSame ();
			GardenSame ();
			break;
		case 1:
			HomeRandom ();
			GardenRandom ();
			break;
		case 2:
			HomeMix ();
			GardenMix ();
			break;
		}
		VisitorCustom.custom.CreateGarden ();
	}

	/// <summary>
	/// Eyelids, cheeks and lips each have even odds of being rolled or cleared to 0. A roll is kept
	/// only when its levelRequired is at or below the current level; no island unlock is checked. A
	/// rejected roll leaves the earlier static value. Example: with levelRequired {0, 5, 20} at
	/// level 10, a roll of 2 is ignored and a roll of 1 is applied.
	/// </summary>
	private void MakeUpRandom(){
		if (Random.Range (0, 2) == 1) {
			// The roll covers the whole table, from index 0 to its length minus one.
			randomEyelids = Random.Range (0, VisitorCustom.custom.dressingEyelids.levelRequired.Length);
			if (VisitorCustom.custom.dressingEyelids.levelRequired [randomEyelids] <= VisitorLevelManager.currentLevel) {
				VisitorDressingEyelids.randomCharacter = randomEyelids;
			}
		} else {
			VisitorDressingEyelids.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			randomCheeks = Random.Range (0, VisitorCustom.custom.dressingCheeks.levelRequired.Length);
			if (VisitorCustom.custom.dressingCheeks.levelRequired [randomCheeks] <= VisitorLevelManager.currentLevel) {
				VisitorDressingCheeks.randomCharacter = randomCheeks;
			}
		} else {
			VisitorDressingCheeks.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			randomLips = Random.Range (0, VisitorCustom.custom.dressingLips.levelRequired.Length);
			if (VisitorCustom.custom.dressingLips.levelRequired [randomLips] <= VisitorLevelManager.currentLevel) {
				VisitorDressingLips.randomCharacter = randomLips;
			}
		} else {
			VisitorDressingLips.randomCharacter = 0;
		}
	}

	/// <summary>
	/// Rolls each slot on its own. A pick applies only when its levelRequired is at or below the
	/// current level and the PlayerPrefs key Island plus its islandRequired value holds 1.
	/// Otherwise the earlier static stays, except for eyes and skins, which reset to 0. A slot that
	/// loses its on/off coin is set to 0 with isCostumes true.
	/// </summary>
	private void CharacterRandom(){
		if (Random.Range (0, 2) == 1) {
			// randomCostumes keeps this roll even when the test below rejects it, and the later
			// isCostumes tests read the field, not the applied costume.
			randomCostumes = Random.Range (0, VisitorCustom.custom.dressingCostumes.levelRequired.Length);
			// Example: an islandRequired value of 4 means the key Island4 must read 1. An unset
			// key reads 0 and blocks the pick.
			if (VisitorCustom.custom.dressingCostumes.levelRequired [randomCostumes] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingCostumes.islandRequired[randomCostumes]) == 1) {
				VisitorDressingCostumes.randomCharacter = randomCostumes;
			}
		} else {
			VisitorDressingCostumes.randomCharacter = 0;
		}
		// Eyes and skins have no on/off coin. They are always rolled, and a locked roll falls back
		// to index 0.
		randomEyes = Random.Range (0, VisitorCustom.custom.dressingEyes.levelRequired.Length);
		if (VisitorCustom.custom.dressingEyes.levelRequired [randomEyes] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingEyes.islandRequired[randomEyes]) == 1) {
			VisitorDressingEyes.randomCharacter = randomEyes;
		} else {
			VisitorDressingEyes.randomCharacter = 0;
		}
		randomSkins = Random.Range (0, VisitorCustom.custom.dressingSkins.levelRequired.Length);
		if (VisitorCustom.custom.dressingSkins.levelRequired [randomSkins] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingSkins.islandRequired[randomSkins]) == 1) {
			VisitorDressingSkins.randomCharacter = randomSkins;
		} else {
			VisitorDressingSkins.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			// isCostumes becomes true nine times in ten, on any roll except 1, but only when
			// randomCostumes is nonzero. With no costume it is always false.
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingHats.isCostumes = true;
			} else {
				VisitorDressingHats.isCostumes = false;
			}
			randomHats = Random.Range (0, VisitorCustom.custom.dressingHats.levelRequired.Length);
			// A roll that fails the level or island test leaves
			// VisitorDressingHats.randomCharacter at its earlier value, while isCostumes has
			// already been updated.
			if (VisitorCustom.custom.dressingHats.levelRequired [randomHats] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingHats.islandRequired[randomHats]) == 1) {
				VisitorDressingHats.randomCharacter = randomHats;
			}
		} else {
			// When the slot is skipped, index 0 is stored together with isCostumes set to true.
			VisitorDressingHats.isCostumes = true;
			VisitorDressingHats.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingGlasses.isCostumes = true;
			} else {
				VisitorDressingGlasses.isCostumes = false;
			}
			randomGlasses = Random.Range (0, VisitorCustom.custom.dressingGlasses.levelRequired.Length);
			if (VisitorCustom.custom.dressingGlasses.levelRequired [randomGlasses] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingGlasses.islandRequired[randomGlasses]) == 1) {
				VisitorDressingGlasses.randomCharacter = randomGlasses;
			}
		}else{
			VisitorDressingGlasses.isCostumes = true;
			VisitorDressingGlasses.randomCharacter = 0;
		}
		// From level 15 upward an outfit is always rolled; below that the odds are even.
		// randomOutfits then feeds the shoes test.
		if (Random.Range (0, 2) == 1 || VisitorLevelManager.currentLevel >= 15) {
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingOutfits.isCostumes = true;
			} else {
				VisitorDressingOutfits.isCostumes = false;
			}
			randomOutfits = Random.Range (0, VisitorCustom.custom.dressingOutfits.levelRequired.Length);
			if (VisitorCustom.custom.dressingOutfits.levelRequired [randomOutfits] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingOutfits.islandRequired[randomOutfits]) == 1) {
				VisitorDressingOutfits.randomCharacter = randomOutfits;
			}
		} else {
			VisitorDressingOutfits.isCostumes = true;
			VisitorDressingOutfits.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			// Hairs reverse the costume test. isCostumes is true only on a roll of 1, about one
			// time in ten, and only with a nonzero randomCostumes.
			if (Random.Range (0, 10) == 1 && randomCostumes != 0) {
				VisitorDressingHairs.isCostumes = true;
			} else {
				VisitorDressingHairs.isCostumes = false;
			}
			// The range starts at 1, so a random roll never picks hair 0. Index 0 comes only from
			// the skip branch.
			randomHairs = Random.Range (1, VisitorCustom.custom.dressingHairs.levelRequired.Length);
			if (VisitorCustom.custom.dressingHairs.levelRequired [randomHairs] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingHairs.islandRequired[randomHairs]) == 1) {
				VisitorDressingHairs.randomCharacter = randomHairs;
			}
		} else {
			VisitorDressingHairs.isCostumes = true;
			VisitorDressingHairs.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingCollars.isCostumes = true;
			} else {
				VisitorDressingCollars.isCostumes = false;
			}
			randomCollars = Random.Range (0, VisitorCustom.custom.dressingCollars.levelRequired.Length);
			if (VisitorCustom.custom.dressingCollars.levelRequired [randomCollars] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingCollars.islandRequired[randomCollars]) == 1) {
				VisitorDressingCollars.randomCharacter = randomCollars;
			}
		} else {
			VisitorDressingCollars.isCostumes = true;
			VisitorDressingCollars.randomCharacter = 0;
		}
		// Ears have no isCostumes flag and follow the plain roll-or-clear pattern.
		if (Random.Range (0, 2) == 1) {
			randomEars = Random.Range (0, VisitorCustom.custom.dressingEars.levelRequired.Length);
			if (VisitorCustom.custom.dressingEars.levelRequired [randomEars] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingEars.islandRequired[randomEars]) == 1) {
				VisitorDressingEars.randomCharacter = randomEars;
			}
		} else {
			VisitorDressingEars.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			// Shoes are considered only when randomOutfits or randomCostumes is nonzero. Both hold
			// the raw rolls, which may include picks the lock test rejected.
			if (randomOutfits != 0 || randomCostumes != 0) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingShoes.isCostumes = true;
				} else {
					VisitorDressingShoes.isCostumes = false;
				}
				randomShoes = Random.Range (0, VisitorCustom.custom.dressingShoes.levelRequired.Length);
				if (VisitorCustom.custom.dressingShoes.levelRequired [randomShoes] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingShoes.islandRequired[randomShoes]) == 1) {
					VisitorDressingShoes.randomCharacter = randomShoes;
				}
			} else {
				VisitorDressingShoes.isCostumes = true;
				VisitorDressingShoes.randomCharacter = 0;
			}
		} else {
			VisitorDressingShoes.isCostumes = true;
			VisitorDressingShoes.randomCharacter = 0;
		}
	}

	/// <summary>
	/// Every slot first flips a coin between a random roll, gated as in CharacterRandom, and the
	/// island match used by CharacterSame. A second coin then chooses between filling and clearing
	/// the slot. Eyes and skins skip the second coin. The level-15 rule for outfits and the shoes
	/// dependency work as in the other strategies.
	/// </summary>
	private void CharacterMix(){
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 2) == 1) {
				// Random mode for the costume, with the same level and island gate as
				// CharacterRandom.
				randomCostumes = Random.Range (0, VisitorCustom.custom.dressingCostumes.levelRequired.Length);
				if (VisitorCustom.custom.dressingCostumes.levelRequired [randomCostumes] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingCostumes.islandRequired[randomCostumes]) == 1) {
					VisitorDressingCostumes.randomCharacter = randomCostumes;
				}
			} else {
				VisitorDressingCostumes.randomCharacter = 0;
			}
		}else{
			// Island mode uses the first costume whose islandRequired equals the current island.
			// randomCostumes is set as well, so later isCostumes tests see the costume.
			if (Random.Range (0, 2) == 1) {
				for (int i = 0; i < VisitorCustom.custom.dressingCostumes.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingCostumes.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingCostumes.randomCharacter = i;
						randomCostumes = i;
						break;
					}
				}
			} else {
				VisitorDressingCostumes.randomCharacter = 0;
			}
		}
		if (Random.Range (0, 2) == 1) {
			// Random mode for eyes; a locked roll resets to 0 here too.
			randomEyes = Random.Range (0, VisitorCustom.custom.dressingEyes.levelRequired.Length);
			if (VisitorCustom.custom.dressingEyes.levelRequired [randomEyes] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingEyes.islandRequired[randomEyes]) == 1) {
				VisitorDressingEyes.randomCharacter = randomEyes;
			} else {
				VisitorDressingEyes.randomCharacter = 0;
			}
		}else{
			// The island lookup takes the first matching index and stops. If nothing matches, the
			// earlier static value remains.
			for (int i = 0; i < VisitorCustom.custom.dressingEyes.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingEyes.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingEyes.randomCharacter = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomSkins = Random.Range (0, VisitorCustom.custom.dressingSkins.levelRequired.Length);
			if (VisitorCustom.custom.dressingSkins.levelRequired [randomSkins] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingSkins.islandRequired[randomSkins]) == 1) {
				VisitorDressingSkins.randomCharacter = randomSkins;
			} else {
				VisitorDressingSkins.randomCharacter = 0;
			}
		}else{
			for (int i = 0; i < VisitorCustom.custom.dressingSkins.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingSkins.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingSkins.randomCharacter = i;
					break;
				}
			}
		}
		// For hats, the outer coin picks the mode and the inner coin picks fill or clear. The
		// isCostumes rule is the same in both modes.
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 2) == 1) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingHats.isCostumes = true;
				} else {
					VisitorDressingHats.isCostumes = false;
				}
				randomHats = Random.Range (0, VisitorCustom.custom.dressingHats.levelRequired.Length);
				if (VisitorCustom.custom.dressingHats.levelRequired [randomHats] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingHats.islandRequired[randomHats]) == 1) {
					VisitorDressingHats.randomCharacter = randomHats;
				}
			} else {
				VisitorDressingHats.isCostumes = true;
				VisitorDressingHats.randomCharacter = 0;
			}
		}else{
			if (Random.Range (0, 2) == 1) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingHats.isCostumes = true;
				} else {
					VisitorDressingHats.isCostumes = false;
				}
				// The island match sets only the static index; randomHats is not updated in this
				// mode.
				for (int i = 0; i < VisitorCustom.custom.dressingHats.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingHats.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingHats.randomCharacter = i;
						break;
					}
				}
			} else {
				VisitorDressingHats.isCostumes = true;
				VisitorDressingHats.randomCharacter = 0;
			}
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 2) == 1) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingGlasses.isCostumes = true;
				} else {
					VisitorDressingGlasses.isCostumes = false;
				}
				randomGlasses = Random.Range (0, VisitorCustom.custom.dressingGlasses.levelRequired.Length);
				if (VisitorCustom.custom.dressingGlasses.levelRequired [randomGlasses] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingGlasses.islandRequired[randomGlasses]) == 1) {
					VisitorDressingGlasses.randomCharacter = randomGlasses;
				}
			}else{
				VisitorDressingGlasses.isCostumes = true;
				VisitorDressingGlasses.randomCharacter = 0;
			}
		}else{
			if (Random.Range (0, 2) == 1) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingGlasses.isCostumes = true;
				} else {
					VisitorDressingGlasses.isCostumes = false;
				}
				for (int i = 0; i < VisitorCustom.custom.dressingGlasses.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingGlasses.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingGlasses.randomCharacter = i;
						break;
					}
				}
			} else {
				VisitorDressingGlasses.isCostumes = true;
				VisitorDressingGlasses.randomCharacter = 0;
			}
		}
		if (Random.Range (0, 2) == 1) {
			// At level 15 and above the inner coin is ignored, and an outfit is always chosen, in
			// either mode.
			if (Random.Range (0, 2) == 1 ||  VisitorLevelManager.currentLevel >= 15) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingOutfits.isCostumes = true;
				} else {
					VisitorDressingOutfits.isCostumes = false;
				}
				randomOutfits = Random.Range (0, VisitorCustom.custom.dressingOutfits.levelRequired.Length);
				if (VisitorCustom.custom.dressingOutfits.levelRequired [randomOutfits] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingOutfits.islandRequired[randomOutfits]) == 1) {
					VisitorDressingOutfits.randomCharacter = randomOutfits;
				}
			} else {
				VisitorDressingOutfits.isCostumes = true;
				VisitorDressingOutfits.randomCharacter = 0;
			}
		}else{
			if (Random.Range (0, 2) == 1 ||  VisitorLevelManager.currentLevel >= 15) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingOutfits.isCostumes = true;
				} else {
					VisitorDressingOutfits.isCostumes = false;
				}
				for (int i = 0; i < VisitorCustom.custom.dressingOutfits.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingOutfits.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingOutfits.randomCharacter = i;
						// The outfit island lookup also updates randomOutfits, because the shoes
						// test below reads it.
						randomOutfits = i;
						break;
					}
				}
			} else {
				VisitorDressingOutfits.isCostumes = true;
				VisitorDressingOutfits.randomCharacter = 0;
			}
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 2) == 1) {
				// As in CharacterRandom, hairs are flagged as costume only on a roll of 1 with a
				// nonzero costume.
				if (Random.Range (0, 10) == 1 && randomCostumes != 0) {
					VisitorDressingHairs.isCostumes = true;
				} else {
					VisitorDressingHairs.isCostumes = false;
				}
				// Hair index 0 is excluded from random rolls in this mode too.
				randomHairs = Random.Range (1, VisitorCustom.custom.dressingHairs.levelRequired.Length);
				if (VisitorCustom.custom.dressingHairs.levelRequired [randomHairs] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingHairs.islandRequired[randomHairs]) == 1) {
					VisitorDressingHairs.randomCharacter = randomHairs;
				}
			} else {
				VisitorDressingHairs.isCostumes = true;
				VisitorDressingHairs.randomCharacter = 0;
			}
		}else{
			if (Random.Range (0, 2) == 1) {
				if (Random.Range (0, 10) == 1 && randomCostumes != 0) {
					VisitorDressingHairs.isCostumes = true;
				} else {
					VisitorDressingHairs.isCostumes = false;
				}
				for (int i = 0; i < VisitorCustom.custom.dressingHairs.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingHairs.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingHairs.randomCharacter = i;
						break;
					}
				}
			} else {
				VisitorDressingHairs.isCostumes = true;
				VisitorDressingHairs.randomCharacter = 0;
			}
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 2) == 1) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingCollars.isCostumes = true;
				} else {
					VisitorDressingCollars.isCostumes = false;
				}
				randomCollars = Random.Range (0, VisitorCustom.custom.dressingCollars.levelRequired.Length);
				if (VisitorCustom.custom.dressingCollars.levelRequired [randomCollars] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingCollars.islandRequired[randomCollars]) == 1) {
					VisitorDressingCollars.randomCharacter = randomCollars;
				}
			} else {
				VisitorDressingCollars.isCostumes = true;
				VisitorDressingCollars.randomCharacter = 0;
			}
		}else{
			if (Random.Range (0, 2) == 1) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingCollars.isCostumes = true;
				} else {
					VisitorDressingCollars.isCostumes = false;
				}
				for (int i = 0; i < VisitorCustom.custom.dressingCollars.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingCollars.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingCollars.randomCharacter = i;
						break;
					}
				}
			} else {
				VisitorDressingCollars.isCostumes = true;
				VisitorDressingCollars.randomCharacter = 0;
			}
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 2) == 1) {
				randomEars = Random.Range (0, VisitorCustom.custom.dressingEars.levelRequired.Length);
				if (VisitorCustom.custom.dressingEars.levelRequired [randomEars] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingEars.islandRequired[randomEars]) == 1) {
					VisitorDressingEars.randomCharacter = randomEars;
				}
			} else {
				VisitorDressingEars.randomCharacter = 0;
			}
		}else{
			// Ears in island mode take the first matching entry; a miss leaves the earlier value.
			if (Random.Range (0, 2) == 1) {
				for (int i = 0; i < VisitorCustom.custom.dressingEars.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingEars.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingEars.randomCharacter = i;
						break;
					}
				}
			} else {
				VisitorDressingEars.randomCharacter = 0;
			}
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 2) == 1) {
				// Shoes depend on randomOutfits or randomCostumes, whichever mode set them earlier
				// in this method.
				if (randomOutfits != 0 || randomCostumes != 0) {
					if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
						VisitorDressingShoes.isCostumes = true;
					} else {
						VisitorDressingShoes.isCostumes = false;
					}
					randomShoes = Random.Range (0, VisitorCustom.custom.dressingShoes.levelRequired.Length);
					if (VisitorCustom.custom.dressingShoes.levelRequired [randomShoes] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt("Island" + VisitorCustom.custom.dressingShoes.islandRequired[randomShoes]) == 1) {
						VisitorDressingShoes.randomCharacter = randomShoes;
					}
				} else {
					VisitorDressingShoes.isCostumes = true;
					VisitorDressingShoes.randomCharacter = 0;
				}
			} else {
				VisitorDressingShoes.isCostumes = true;
				VisitorDressingShoes.randomCharacter = 0;
			}
		} else {
			if (Random.Range (0, 2) == 1) {
				if (randomOutfits != 0 || randomCostumes != 0) {
					if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
						VisitorDressingShoes.isCostumes = true;
					} else {
						VisitorDressingShoes.isCostumes = false;
					}
					// In island mode, shoes use the first entry tied to the current island.
					for (int i = 0; i < VisitorCustom.custom.dressingShoes.islandRequired.Length; i++) {
						if (VisitorCustom.custom.dressingShoes.islandRequired [i] == Controller.islandIndex) {
							VisitorDressingShoes.randomCharacter = i;
							break;
						}
					}
				} else {
					VisitorDressingShoes.isCostumes = true;
					VisitorDressingShoes.randomCharacter = 0;
				}
			} else {
				VisitorDressingShoes.isCostumes = true;
				VisitorDressingShoes.randomCharacter = 0;
			}
		}
	}

	/// <summary>
	/// Dresses the visitor from the current island. Each slot takes the first item whose
	/// islandRequired equals Controller.islandIndex, with no level or unlock check. Eyes and skins
	/// are always matched. The costume and accessory slots each have even odds of being matched or
	/// cleared to 0, and outfits are always matched from level 15 upward.
	/// </summary>
	private void CharacterSame(){
		if (Random.Range (0, 2) == 1) {
			// Example: with islandRequired {0, 2, 2, 5} and island 2, the loop stops at index 1.
			for (int i = 0; i < VisitorCustom.custom.dressingCostumes.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingCostumes.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingCostumes.randomCharacter = i;
					randomCostumes = i;
					break;
				}
			}
		} else {
			VisitorDressingCostumes.randomCharacter = 0;
		}
		// No coin here, but if no eye entry matches the island, the earlier static index stays.
		for (int i = 0; i < VisitorCustom.custom.dressingEyes.islandRequired.Length; i++) {
			if (VisitorCustom.custom.dressingEyes.islandRequired [i] == Controller.islandIndex) {
				VisitorDressingEyes.randomCharacter = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.dressingSkins.islandRequired.Length; i++) {
			if (VisitorCustom.custom.dressingSkins.islandRequired [i] == Controller.islandIndex) {
				VisitorDressingSkins.randomCharacter = i;
				break;
			}
		}
		// A hat is matched only with even odds. The isCostumes rule needs a nonzero
		// randomCostumes, which only the costume match above can set.
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingHats.isCostumes = true;
			} else {
				VisitorDressingHats.isCostumes = false;
			}
			for (int i = 0; i < VisitorCustom.custom.dressingHats.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingHats.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingHats.randomCharacter = i;
					break;
				}
			}
		} else {
			VisitorDressingHats.isCostumes = true;
			VisitorDressingHats.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingGlasses.isCostumes = true;
			} else {
				VisitorDressingGlasses.isCostumes = false;
			}
			for (int i = 0; i < VisitorCustom.custom.dressingGlasses.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingGlasses.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingGlasses.randomCharacter = i;
					break;
				}
			}
		}else{
			VisitorDressingGlasses.isCostumes = true;
			VisitorDressingGlasses.randomCharacter = 0;
		}
		// From level 15 upward the island outfit is always applied; below that the odds are even.
		if (Random.Range (0, 2) == 1 ||  VisitorLevelManager.currentLevel >= 15) {
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingOutfits.isCostumes = true;
			} else {
				VisitorDressingOutfits.isCostumes = false;
			}
			for (int i = 0; i < VisitorCustom.custom.dressingOutfits.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingOutfits.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingOutfits.randomCharacter = i;
					randomOutfits = i;
					break;
				}
			}
		} else {
			VisitorDressingOutfits.isCostumes = true;
			VisitorDressingOutfits.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			// Unlike the other slots, hairs are flagged as costume only on a roll of 1.
			if (Random.Range (0, 10) == 1 && randomCostumes != 0) {
				VisitorDressingHairs.isCostumes = true;
			} else {
				VisitorDressingHairs.isCostumes = false;
			}
			for (int i = 0; i < VisitorCustom.custom.dressingHairs.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingHairs.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingHairs.randomCharacter = i;
					break;
				}
			}
		} else {
			VisitorDressingHairs.isCostumes = true;
			VisitorDressingHairs.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
				VisitorDressingCollars.isCostumes = true;
			} else {
				VisitorDressingCollars.isCostumes = false;
			}
			for (int i = 0; i < VisitorCustom.custom.dressingCollars.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingCollars.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingCollars.randomCharacter = i;
					break;
				}
			}
		} else {
			VisitorDressingCollars.isCostumes = true;
			VisitorDressingCollars.randomCharacter = 0;
		}
		// Ears are matched to the island with even odds, or else cleared to 0.
		if (Random.Range (0, 2) == 1) {
			for (int i = 0; i < VisitorCustom.custom.dressingEars.islandRequired.Length; i++) {
				if (VisitorCustom.custom.dressingEars.islandRequired [i] == Controller.islandIndex) {
					VisitorDressingEars.randomCharacter = i;
					break;
				}
			}
		} else {
			VisitorDressingEars.randomCharacter = 0;
		}
		if (Random.Range (0, 2) == 1) {
			// Shoes follow only when the outfit or costume match above set a nonzero index.
			if (randomOutfits != 0 || randomCostumes != 0) {
				if (Random.Range (0, 10) != 1 && randomCostumes != 0) {
					VisitorDressingShoes.isCostumes = true;
				} else {
					VisitorDressingShoes.isCostumes = false;
				}
				for (int i = 0; i < VisitorCustom.custom.dressingShoes.islandRequired.Length; i++) {
					if (VisitorCustom.custom.dressingShoes.islandRequired [i] == Controller.islandIndex) {
						VisitorDressingShoes.randomCharacter = i;
						break;
					}
				}
			} else {
				VisitorDressingShoes.isCostumes = true;
				VisitorDressingShoes.randomCharacter = 0;
			}
		} else {
			VisitorDressingShoes.isCostumes = true;
			VisitorDressingShoes.randomCharacter = 0;
		}
	}

	/// <summary>
	/// Sets every home item to the first entry tied to the current island. An item with no matching
	/// entry keeps its earlier static value. Unlike HomeRandom, entry 0 can be chosen here.
	/// </summary>
	private void HomeSame(){
		for (int i = 0; i < VisitorCustom.custom.homeWall.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeWall.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeWall.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeGround.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeGround.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeGround.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeCarpet.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeCarpet.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeCarpet.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeChair.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeChair.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeChair.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeTv.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeTv.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeTv.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeLamp.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeLamp.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeLamp.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeDeco.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeDeco.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeDeco.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeTable.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeTable.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeTable.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeSink.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeSink.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeSink.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeBath.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeBath.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeBath.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.homeFood.islandRequired.Length; i++) {
			if (VisitorCustom.custom.homeFood.islandRequired [i] == Controller.islandIndex) {
				VisitorHomeFood.random = i;
				break;
			}
		}
	}

	/// <summary>
	/// Rolls each home item from index 1 upward, so entry 0 is never chosen at random. A roll
	/// applies only when its levelRequired is at or below the current level and its island key in
	/// PlayerPrefs holds 1; otherwise the item keeps its earlier value. Example: a table of length
	/// 6 gives rolls 1 to 5.
	/// </summary>
	private void HomeRandom(){
		randomHomeWall = Random.Range (1, VisitorCustom.custom.homeWall.levelRequired.Length);
		if (VisitorCustom.custom.homeWall.levelRequired [randomHomeWall] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeWall.islandRequired [randomHomeWall]) == 1) {
			VisitorHomeWall.random = randomHomeWall;
		}
		randomHomeGround = Random.Range (1, VisitorCustom.custom.homeGround.levelRequired.Length);
		if (VisitorCustom.custom.homeGround.levelRequired [randomHomeGround] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeGround.islandRequired [randomHomeGround]) == 1) {
			VisitorHomeGround.random = randomHomeGround;
		}
		randomHomeCarpet = Random.Range (1, VisitorCustom.custom.homeCarpet.levelRequired.Length);
		if (VisitorCustom.custom.homeCarpet.levelRequired [randomHomeCarpet] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeCarpet.islandRequired [randomHomeCarpet]) == 1) {
			VisitorHomeCarpet.random = randomHomeCarpet;
		}
		// Each item's test is independent, so one locked roll does not affect the others.
		randomHomeTv = Random.Range (1, VisitorCustom.custom.homeTv.levelRequired.Length);
		if (VisitorCustom.custom.homeTv.levelRequired [randomHomeTv] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeTv.islandRequired [randomHomeTv]) == 1) {
			VisitorHomeTv.random = randomHomeTv;
		}
		randomHomeChair = Random.Range (1, VisitorCustom.custom.homeChair.levelRequired.Length);
		if (VisitorCustom.custom.homeChair.levelRequired [randomHomeChair] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeChair.islandRequired [randomHomeChair]) == 1) {
			VisitorHomeChair.random = randomHomeChair;
		}
		randomHomeLamp = Random.Range (1, VisitorCustom.custom.homeLamp.levelRequired.Length);
		if (VisitorCustom.custom.homeLamp.levelRequired [randomHomeLamp] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeLamp.islandRequired [randomHomeLamp]) == 1) {
			VisitorHomeLamp.random = randomHomeLamp;
		}
		randomHomeTable = Random.Range (1, VisitorCustom.custom.homeTable.levelRequired.Length);
		if (VisitorCustom.custom.homeTable.levelRequired [randomHomeTable] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeTable.islandRequired [randomHomeTable]) == 1) {
			VisitorHomeTable.random = randomHomeTable;
		}
		randomHomeDeco = Random.Range (1, VisitorCustom.custom.homeDeco.levelRequired.Length);
		if (VisitorCustom.custom.homeDeco.levelRequired [randomHomeDeco] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeDeco.islandRequired [randomHomeDeco]) == 1) {
			VisitorHomeDeco.random = randomHomeDeco;
		}
		randomHomeSink = Random.Range (1, VisitorCustom.custom.homeSink.levelRequired.Length);
		if (VisitorCustom.custom.homeSink.levelRequired [randomHomeSink] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeSink.islandRequired [randomHomeSink]) == 1) {
			VisitorHomeSink.random = randomHomeSink;
		}
		randomHomeBath = Random.Range (1, VisitorCustom.custom.homeBath.levelRequired.Length);
		if (VisitorCustom.custom.homeBath.levelRequired [randomHomeBath] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeBath.islandRequired [randomHomeBath]) == 1) {
			VisitorHomeBath.random = randomHomeBath;
		}
		randomHomeFood = Random.Range (1, VisitorCustom.custom.homeFood.levelRequired.Length);
		if (VisitorCustom.custom.homeFood.levelRequired [randomHomeFood] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeFood.islandRequired [randomHomeFood]) == 1) {
			VisitorHomeFood.random = randomHomeFood;
		}
	}

	/// <summary>
	/// For each item, equal odds between a gated random roll as in HomeRandom and the island match
	/// as in HomeSame. A rejected roll and a failed match both leave the earlier value.
	/// </summary>
	private void HomeMix(){
		if (Random.Range (0, 2) == 1) {
			randomHomeWall = Random.Range (1, VisitorCustom.custom.homeWall.levelRequired.Length);
			if (VisitorCustom.custom.homeWall.levelRequired [randomHomeWall] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeWall.islandRequired [randomHomeWall]) == 1) {
				VisitorHomeWall.random = randomHomeWall;
			}
		} else {
			// Island half of the coin: the first wall entry tied to the current island wins.
			for (int i = 0; i < VisitorCustom.custom.homeWall.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeWall.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeWall.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeGround = Random.Range (1, VisitorCustom.custom.homeGround.levelRequired.Length);
			if (VisitorCustom.custom.homeGround.levelRequired [randomHomeGround] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeGround.islandRequired [randomHomeGround]) == 1) {
				VisitorHomeGround.random = randomHomeGround;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeGround.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeGround.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeGround.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeCarpet = Random.Range (1, VisitorCustom.custom.homeCarpet.levelRequired.Length);
			if (VisitorCustom.custom.homeCarpet.levelRequired [randomHomeCarpet] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeCarpet.islandRequired [randomHomeCarpet]) == 1) {
				VisitorHomeCarpet.random = randomHomeCarpet;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeCarpet.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeCarpet.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeCarpet.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeTv = Random.Range (1, VisitorCustom.custom.homeTv.levelRequired.Length);
			if (VisitorCustom.custom.homeTv.levelRequired [randomHomeTv] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeTv.islandRequired [randomHomeTv]) == 1) {
				VisitorHomeTv.random = randomHomeTv;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeTv.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeTv.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeTv.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeChair = Random.Range (1, VisitorCustom.custom.homeChair.levelRequired.Length);
			if (VisitorCustom.custom.homeChair.levelRequired [randomHomeChair] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeChair.islandRequired [randomHomeChair]) == 1) {
				VisitorHomeChair.random = randomHomeChair;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeChair.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeChair.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeChair.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeLamp = Random.Range (1, VisitorCustom.custom.homeLamp.levelRequired.Length);
			if (VisitorCustom.custom.homeLamp.levelRequired [randomHomeLamp] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeLamp.islandRequired [randomHomeLamp]) == 1) {
				VisitorHomeLamp.random = randomHomeLamp;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeLamp.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeLamp.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeLamp.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeTable = Random.Range (1, VisitorCustom.custom.homeTable.levelRequired.Length);
			if (VisitorCustom.custom.homeTable.levelRequired [randomHomeTable] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeTable.islandRequired [randomHomeTable]) == 1) {
				VisitorHomeTable.random = randomHomeTable;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeTable.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeTable.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeTable.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeDeco = Random.Range (1, VisitorCustom.custom.homeDeco.levelRequired.Length);
			if (VisitorCustom.custom.homeDeco.levelRequired [randomHomeDeco] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeDeco.islandRequired [randomHomeDeco]) == 1) {
				VisitorHomeDeco.random = randomHomeDeco;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeDeco.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeDeco.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeDeco.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeSink = Random.Range (1, VisitorCustom.custom.homeSink.levelRequired.Length);
			if (VisitorCustom.custom.homeSink.levelRequired [randomHomeSink] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeSink.islandRequired [randomHomeSink]) == 1) {
				VisitorHomeSink.random = randomHomeSink;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeSink.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeSink.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeSink.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeBath = Random.Range (1, VisitorCustom.custom.homeBath.levelRequired.Length);
			if (VisitorCustom.custom.homeBath.levelRequired [randomHomeBath] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeBath.islandRequired [randomHomeBath]) == 1) {
				VisitorHomeBath.random = randomHomeBath;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeBath.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeBath.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeBath.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomHomeFood = Random.Range (1, VisitorCustom.custom.homeFood.levelRequired.Length);
			if (VisitorCustom.custom.homeFood.levelRequired [randomHomeFood] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.homeFood.islandRequired [randomHomeFood]) == 1) {
				VisitorHomeFood.random = randomHomeFood;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.homeFood.islandRequired.Length; i++) {
				if (VisitorCustom.custom.homeFood.islandRequired [i] == Controller.islandIndex) {
					VisitorHomeFood.random = i;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Garden counterpart of HomeSame. Each garden item takes the first entry whose islandRequired
	/// equals the current island, or keeps its earlier value when none match.
	/// </summary>
	private void GardenSame(){
		for (int i = 0; i < VisitorCustom.custom.gardenSky.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenSky.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenSky.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.gardenIsland.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenIsland.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenIsland.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.gardenHouse.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenHouse.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenHouse.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.gardenTree.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenTree.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenTree.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.gardenBush.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenBush.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenBush.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.gardenBarrier.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenBarrier.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenBarrier.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.gardenPath.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenPath.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenPath.random = i;
				break;
			}
		}
		for (int i = 0; i < VisitorCustom.custom.gardenKennel.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenKennel.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenKennel.random = i;
				break;
			}
		}
		// The plane choice here only sets a static index. The plane objects created in Start come
		// from the saved Custom_PlaneInit value instead.
		for (int i = 0; i < VisitorCustom.custom.gardenPlane.islandRequired.Length; i++) {
			if (VisitorCustom.custom.gardenPlane.islandRequired [i] == Controller.islandIndex) {
				VisitorGardenPlane.random = i;
				break;
			}
		}

	}

	/// <summary>
	/// Garden counterpart of HomeRandom. It rolls from index 1 upward and applies a roll only when
	/// both the level and the island unlock pass.
	/// </summary>
	private void GardenRandom(){
		randomGardenSky = Random.Range (1, VisitorCustom.custom.gardenSky.levelRequired.Length);
		if (VisitorCustom.custom.gardenSky.levelRequired [randomGardenSky] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenSky.islandRequired [randomGardenSky]) == 1) {
			VisitorGardenSky.random = randomGardenSky;
		}
		randomGardenIsland = Random.Range (1, VisitorCustom.custom.gardenIsland.levelRequired.Length);
		if (VisitorCustom.custom.gardenIsland.levelRequired [randomGardenIsland] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenIsland.islandRequired [randomGardenIsland]) == 1) {
			VisitorGardenIsland.random = randomGardenIsland;
		}
		randomGardenHouse = Random.Range (1, VisitorCustom.custom.gardenHouse.levelRequired.Length);
		if (VisitorCustom.custom.gardenHouse.levelRequired [randomGardenHouse] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenHouse.islandRequired [randomGardenHouse]) == 1) {
			VisitorGardenHouse.random = randomGardenHouse;
		}
		randomGardenTree = Random.Range (1, VisitorCustom.custom.gardenTree.levelRequired.Length);
		if (VisitorCustom.custom.gardenTree.levelRequired [randomGardenTree] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenTree.islandRequired [randomGardenTree]) == 1) {
			VisitorGardenTree.random = randomGardenTree;
		}
		randomGardenBush = Random.Range (1, VisitorCustom.custom.gardenBush.levelRequired.Length);
		if (VisitorCustom.custom.gardenBush.levelRequired [randomGardenBush] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenBush.islandRequired [randomGardenBush]) == 1) {
			VisitorGardenBush.random = randomGardenBush;
		}
		randomGardenBarrier = Random.Range (1, VisitorCustom.custom.gardenBarrier.levelRequired.Length);
		if (VisitorCustom.custom.gardenBarrier.levelRequired [randomGardenBarrier] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenBarrier.islandRequired [randomGardenBarrier]) == 1) {
			VisitorGardenBarrier.random = randomGardenBarrier;
		}
		randomGardenPath = Random.Range (1, VisitorCustom.custom.gardenPath.levelRequired.Length);
		if (VisitorCustom.custom.gardenPath.levelRequired [randomGardenPath] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenPath.islandRequired [randomGardenPath]) == 1) {
			VisitorGardenPath.random = randomGardenPath;
		}
		randomGardenKennel = Random.Range (1, VisitorCustom.custom.gardenKennel.levelRequired.Length);
		if (VisitorCustom.custom.gardenKennel.levelRequired [randomGardenKennel] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenKennel.islandRequired [randomGardenKennel]) == 1) {
			VisitorGardenKennel.random = randomGardenKennel;
		}
		randomGardenPlane = Random.Range (1, VisitorCustom.custom.gardenPlane.levelRequired.Length);
		if (VisitorCustom.custom.gardenPlane.levelRequired [randomGardenPlane] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenPlane.islandRequired [randomGardenPlane]) == 1) {
			VisitorGardenPlane.random = randomGardenPlane;
		}
	}

	/// <summary>
	/// Garden counterpart of HomeMix, with a separate coin for each garden item.
	/// </summary>
	private void GardenMix(){
		if (Random.Range (0, 2) == 1) {
			randomGardenSky = Random.Range (1, VisitorCustom.custom.gardenSky.levelRequired.Length);
			if (VisitorCustom.custom.gardenSky.levelRequired [randomGardenSky] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenSky.islandRequired [randomGardenSky]) == 1) {
				VisitorGardenSky.random = randomGardenSky;
			}
		} else {
			// The island lookup stops at the first match.
			for (int i = 0; i < VisitorCustom.custom.gardenSky.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenSky.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenSky.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenIsland = Random.Range (1, VisitorCustom.custom.gardenIsland.levelRequired.Length);
			if (VisitorCustom.custom.gardenIsland.levelRequired [randomGardenIsland] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenIsland.islandRequired [randomGardenIsland]) == 1) {
				VisitorGardenIsland.random = randomGardenIsland;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenIsland.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenIsland.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenIsland.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenHouse = Random.Range (1, VisitorCustom.custom.gardenHouse.levelRequired.Length);
			if (VisitorCustom.custom.gardenHouse.levelRequired [randomGardenHouse] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenHouse.islandRequired [randomGardenHouse]) == 1) {
				VisitorGardenHouse.random = randomGardenHouse;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenHouse.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenHouse.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenHouse.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenTree = Random.Range (1, VisitorCustom.custom.gardenTree.levelRequired.Length);
			if (VisitorCustom.custom.gardenTree.levelRequired [randomGardenTree] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenTree.islandRequired [randomGardenTree]) == 1) {
				VisitorGardenTree.random = randomGardenTree;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenTree.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenTree.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenTree.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenBush = Random.Range (1, VisitorCustom.custom.gardenBush.levelRequired.Length);
			if (VisitorCustom.custom.gardenBush.levelRequired [randomGardenBush] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenBush.islandRequired [randomGardenBush]) == 1) {
				VisitorGardenBush.random = randomGardenBush;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenBush.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenBush.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenBush.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenBarrier = Random.Range (1, VisitorCustom.custom.gardenBarrier.levelRequired.Length);
			if (VisitorCustom.custom.gardenBarrier.levelRequired [randomGardenBarrier] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenBarrier.islandRequired [randomGardenBarrier]) == 1) {
				VisitorGardenBarrier.random = randomGardenBarrier;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenBarrier.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenBarrier.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenBarrier.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenPath = Random.Range (1, VisitorCustom.custom.gardenPath.levelRequired.Length);
			if (VisitorCustom.custom.gardenPath.levelRequired [randomGardenPath] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenPath.islandRequired [randomGardenPath]) == 1) {
				VisitorGardenPath.random = randomGardenPath;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenPath.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenPath.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenPath.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenKennel = Random.Range (1, VisitorCustom.custom.gardenKennel.levelRequired.Length);
			if (VisitorCustom.custom.gardenKennel.levelRequired [randomGardenKennel] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenKennel.islandRequired [randomGardenKennel]) == 1) {
				VisitorGardenKennel.random = randomGardenKennel;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenKennel.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenKennel.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenKennel.random = i;
					break;
				}
			}
		}
		if (Random.Range (0, 2) == 1) {
			randomGardenPlane = Random.Range (1, VisitorCustom.custom.gardenPlane.levelRequired.Length);
			if (VisitorCustom.custom.gardenPlane.levelRequired [randomGardenPlane] <= VisitorLevelManager.currentLevel && PlayerPrefs.GetInt ("Island" + VisitorCustom.custom.gardenPlane.islandRequired [randomGardenPlane]) == 1) {
				VisitorGardenPlane.random = randomGardenPlane;
			}
		} else {
			for (int i = 0; i < VisitorCustom.custom.gardenPlane.islandRequired.Length; i++) {
				if (VisitorCustom.custom.gardenPlane.islandRequired [i] == Controller.islandIndex) {
					VisitorGardenPlane.random = i;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Gives the pet the same hat, glasses and collar indices the character ended with, including
	/// values left over from rejected rolls. The pet's skin is rolled on its own.
	/// </summary>
	public void AnimalSame(){
		VisitorDressingAnimal.randomHatsAnimal = VisitorDressingHats.randomCharacter;
		VisitorDressingAnimal.randomGlassesAnimal = VisitorDressingGlasses.randomCharacter;
		VisitorDressingAnimal.randomCollarsAnimal = VisitorDressingCollars.randomCharacter;
		// Range(0, 5) gives a pet skin from 0 to 4, with no level check.
		VisitorDressingAnimal.randomSkinsAnimal = Random.Range(0,5);
	}

	/// <summary>
	/// The skin is rolled first, from 0 to 4. Each accessory then has a one-in-four chance, on a
	/// roll of 1, of a random pick from the character's matching table, checked only against the
	/// level. Otherwise the accessory is set to 0. A rejected pick leaves the earlier static value.
	/// </summary>
	public void AnimalRandom(){
		VisitorDressingAnimal.randomSkinsAnimal = Random.Range(0,5);
		if (Random.Range (0, 4) == 1) {
			// The roll covers the character's whole hat table, so index 0 is possible here as
			// well.
			randomAnimalHats = Random.Range (0, VisitorCustom.custom.dressingHats.levelRequired.Length);
			if (VisitorCustom.custom.dressingHats.levelRequired [randomAnimalHats] <= VisitorLevelManager.currentLevel) {
				VisitorDressingAnimal.randomHatsAnimal = randomAnimalHats;
			}
		} else {
			VisitorDressingAnimal.randomHatsAnimal = 0;
		}
		if (Random.Range (0, 4) == 1) {
			randomAnimalGlasses = Random.Range (0, VisitorCustom.custom.dressingGlasses.levelRequired.Length);
			if (VisitorCustom.custom.dressingGlasses.levelRequired [randomAnimalGlasses] <= VisitorLevelManager.currentLevel) {
				VisitorDressingAnimal.randomGlassesAnimal = randomAnimalGlasses;
			}
		} else {
			VisitorDressingAnimal.randomGlassesAnimal = 0;
		}
		if (Random.Range (0, 4) == 1) {
			randomAnimalCollars = Random.Range (0, VisitorCustom.custom.dressingCollars.levelRequired.Length);
			if (VisitorCustom.custom.dressingCollars.levelRequired [randomAnimalCollars] <= VisitorLevelManager.currentLevel) {
				VisitorDressingAnimal.randomCollarsAnimal = randomAnimalCollars;
			}
		} else {
			VisitorDressingAnimal.randomCollarsAnimal = 0;
		}
	}

	/// <summary>
	/// Ends the visit. It destroys the planes added in Start, resets the home-created flag on the
	/// shared VisitorCustom, and drops the atlas material and reference. It then unloads assets
	/// before loading the main scene.
	/// </summary>
	public void Quit(){
		// Loops over planeParent's length to match the loop in Start, slot for slot.
		for (int i = 0; i < planeParent.Length; i++) {
			NGUITools.Destroy (plane [i]);
		}
		// Cleared so the shared VisitorCustom does not treat the visitor home as still built after
		// the scene changes.
		VisitorCustom.custom.isVisitorHomeCreated = false;

		// Both references are cleared before the unload call because Resources.UnloadUnusedAssets
		// frees only assets nothing still refers to.
		visitorAtlas.spriteMaterial = null;
		visitorAtlas = null;
		Resources.UnloadUnusedAssets ();

		// Loads _Main as a single scene, which destroys this object along with its pending Invoke.
		SceneManager.LoadScene ("_Main");
	}
}
