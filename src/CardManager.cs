/*
 * Draws reward cards for islands. Each unlocked island keeps a seconds counter that is saved to
 * PlayerPrefs every 30 seconds, and once Init sees a counter pass cardTime it refills that island
 * with four cards and shows its badge. OpenCard closes the previously shown rank panel and, after
 * 1.25 seconds, calls either Card to draw again or CloseCard when the island has no cards left.
 * Card rolls a rank and then a category, using RandomDressing, RandomHome, RandomGarden and
 * RandomAnimal as pickers that write the shared cardCategory and cardItemOrder fields, where an
 * empty cardCategory means nothing was available. The chosen category names a prefab loaded from
 * Card/ in Resources, which is added under the rank's panel and released by Destroy on the next
 * draw or close.
 */
using UnityEngine;

public class CardManager : MonoBehaviour
{
	/// <summary>
	/// Card badges indexed by island number; Init's loops start at 1, while Card and CloseCard
	/// index it with Controller.islandIndex.
	/// </summary>
	public GameObject[] islandCard;
	/// <summary>
	/// Rank panels in the rarity order used by OpenCard and Card: 0 Commun, 1 Rare, 2 Epique, 3
	/// Legendaire.
	/// </summary>
	public Animation [] rankMenu;

	/// <summary>
	/// Card instance made by the last draw; Destroy releases it before the next card is built or
	/// when the menu closes.
	/// </summary>
	private GameObject cardPrefab;
	public Animation cardMenu;
	public GameObject noCoin;
	public GameObject noDiamond;

	/// <summary>
	/// Single particle effect instance; LoadParticle creates one only while this is null, so a
	/// different effect needs DestroyParticle first.
	/// </summary>
	internal GameObject particle;
	public GameObject particleParent;

	/// <summary>
	/// Path under Card/ for the drawn card; pickers set it to an empty string to mean no item was
	/// available, and it keeps its old value between draws unless something overwrites it.
	/// </summary>
	string cardCategory;
	/// <summary>
	/// Rank of the card currently shown; OpenCard reads it to reverse the matching panel, and it is
	/// null until the first draw, so that switch falls to default and plays nothing.
	/// </summary>
	internal string cardRank;
	/// <summary>
	/// Which item the drawn card refers to: an island index, a potion number, or an index into one
	/// of the Custom islandRequired arrays, depending on the category.
	/// </summary>
	internal int cardItemOrder;
	/// <summary>
	/// Seconds an unlocked island must accumulate before Init refills it; Timer adds 30 every 30
	/// seconds, so 21600 is six hours.
	/// </summary>
	public int cardTime = 21600;
	/// <summary>
	/// Scratch value for the swap in RandomAnimal; after each swap it holds the dressing kind tried
	/// in that pass.
	/// </summary>
	int tmp;

	/// <summary>
	/// Shuffle buffer for the three animal dressing kinds: 0 hats, 1 glasses, 2 collars.
	/// </summary>
	int[] randomizeAnimalDressing = new int[3];
	/// <summary>
	/// Per-island seconds counters, kept in step with the Timer_Island keys; slot 0 is never used
	/// by the loops.
	/// </summary>
	int[] timer = new int[Controller.islandCount]; // Le nombre exact d'îles (+1)

	/// <summary>
	/// Inspector reference copied into the static cardManager in Awake so other scripts can reach
	/// this component without a lookup.
	/// </summary>
	public CardManager cardManagerGO;
	public static CardManager cardManager;

	void Awake ()
	{
		cardManager = cardManagerGO;
	}

	void Start ()
	{
		// Restore each island's saved counter and add TimeCompare.timeDiff to it before the first
		// Timer tick runs.
		for(int i = 1; i < timer.Length; i++)
		{
			timer[i] = PlayerPrefs.GetInt ("Timer_Island" + i) + (int)TimeCompare.timeDiff;
		}

		// Cancelling before scheduling keeps only one repeating Timer active on this component;
		// the first tick runs at once, then every 30 seconds.
		CancelInvoke ("Timer");
		InvokeRepeating ("Timer", 0f, 30f);
	}

	/// <summary>
	/// Refreshes island badges: islands over the limit are reset and, if unlocked, refilled, then
	/// every island with a positive saved card count gets its badge enabled. This method only turns
	/// badges on; CloseCard is what hides one.
	/// </summary>
	public void Init ()
	{
		for(int i = 1; i < timer.Length; i++)
		{
			// Si le timer dépasse le max: on remet à zéro le timer, puis si l'île est débloquée: on remet 4 cartes et on enregistre la valeur timer de l'île
			if(timer[i] > cardTime)
			{
				// The in-memory counter is zeroed even for a locked island, but only unlocked ones
				// get their saved counter and card count rewritten. Example: unlocked island 2 at
				// 21630 goes to 0 and CardIsland2 becomes 4, replacing whatever count was left.
				timer[i] = 0;
				if(PlayerPrefs.GetInt ("Island" + i) != 0)
				{
					PlayerPrefs.SetInt ("CardIsland" + i, 4);
					PlayerPrefs.SetInt ("Timer_Island" + i, 0);
				}
			}

			// Si il a des cards, l'affiche
			if(PlayerPrefs.GetInt ("CardIsland" + i) > 0)
			{
				NGUITools.SetActive (islandCard[i], true);
			}
		}
	}

	/// <summary>
	/// Instantiates Particles/Particle - &lt;name&gt; from Resources as a child of particleParent,
	/// unless an effect is already loaded, in which case the call does nothing.
	/// </summary>
	public void LoadParticle (string particleName)
	{
		if(particle == null)
		{
			particle = NGUITools.AddChild (particleParent, Resources.Load ("Particles/Particle - " + particleName) as GameObject);
		}
	}

	public void DestroyParticle ()
	{
		// Clearing the reference lets the next LoadParticle create a new effect; unloading
		// afterwards frees the asset no longer referenced.
		if(particle != null)
		{
			NGUITools.Destroy (particle);
			particle = null;
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// Releases everything tied to the shown card: loader previews and plant icons, the particle,
	/// and the card instance, followed by an unload of unused assets. Card calls it before building
	/// a new card so assets from earlier draws do not pile up.
	/// </summary>
	void Destroy ()
	{
		Loader.loader.PreviewGraphicsDestroy ();
		Loader.loader.PlantsIconGraphicsDestroy ();
		DestroyParticle ();

		if(cardPrefab != null)
		{
			NGUITools.Destroy (cardPrefab);
			Resources.UnloadUnusedAssets ();
		}
	}

	/// <summary>
	/// Takes the next card from the current island. Input stays blocked while the previous rank
	/// panel plays its Card animation backwards and is disabled at the end. After 1.25 seconds the
	/// saved card count decides between drawing again and closing the menu.
	/// </summary>
	public void OpenCard ()
	{
		NGUITools.SetActive (Loader.loader.disableInput, true);

		// Open le rang correspondant
		switch(cardRank)
		{
		case "Legendaire":
			ActiveAnimation.Play (rankMenu[3], "Card", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
			break;
		case "Epique":
			ActiveAnimation.Play (rankMenu[2], "Card", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
			break;
		case "Rare":
			ActiveAnimation.Play (rankMenu[1], "Card", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
			break;
		case "Commun":
			ActiveAnimation.Play (rankMenu[0], "Card", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
			break;
		default:
			break;
		}

		// The count is read now, so it already reflects the card spent by the previous Card call.
		if(PlayerPrefs.GetInt ("CardIsland" + Controller.islandIndex) > 0)
		{
			Invoke ("Card", 1.25f);
		}
		else
		{
			Invoke ("CloseCard", 1.25f);
		}
	}
	
	/// <summary>
	/// Ends a card session: re-enables input, hides the island's badge because its cards are used
	/// up, shrinks the menu with the reversed Screen_Scale animation and frees the card assets.
	/// </summary>
	void CloseCard ()
	{
		Sound.sound.IslandOpen ();
		NGUITools.SetActive (Loader.loader.disableInput, false);
		NGUITools.SetActive (islandCard[Controller.islandIndex], false);
		ActiveAnimation.Play (cardMenu, "Screen_Scale", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterReverse);
		Destroy ();
	}

	/// <summary>
	/// Draws one card: frees the last card, shows the menu if hidden, hides every rank panel and
	/// spends one of the island's cards before deciding what the card is. The panel for the
	/// resulting rank is then played forward and Card/&lt;cardCategory&gt; is added under it.
	/// </summary>
	void Card ()
	{
		Sound.sound.Drag ();
		Destroy ();
		NGUITools.SetActive (Loader.loader.disableInput, false);
		// The menu opens on the first draw; later draws find it already active and leave it as it
		// is.
		if(cardMenu.gameObject.activeInHierarchy == false)
		{
			ActiveAnimation.Play (cardMenu, "Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		}
		for(int i=0; i<rankMenu.Length; i++)
		{
			NGUITools.SetActive (rankMenu[i].gameObject, false);
		}
		// The card is spent before the roll, so a draw always costs one card whatever it turns out
		// to be.
		PlayerPrefs.SetInt ("CardIsland" + Controller.islandIndex, PlayerPrefs.GetInt ("CardIsland" + Controller.islandIndex) - 1);

		// Tuto cartes île 1
		if(TutoManager.tuto.tutoIslandCard.activeSelf)
		{
			// While the island card tutorial is visible, the draw skips the random roll and always
			// gives the legendary animal skin of the current island; the tutorial is closed first
			// so later draws are random.
			TutoManager.tuto.DisableTutoIslandCard ();
			cardItemOrder = Controller.islandIndex;
			cardCategory = "Animal/Legendaire/AnimalSkins";
			Loader.loader.PreviewGraphics ("Animal" + Controller.islandIndex + "_Skins");
			// Notifs_AnimalSkins works as a one-time flag, so Notifs_AnimalDressing is incremented
			// only on the first skin card; the same pattern repeats for every animal reward below.
			if(PlayerPrefs.GetInt ("Notifs_AnimalSkins") == 0)
			{
				PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
				PlayerPrefs.SetInt ("Animal_1Skins4", 1);
				PlayerPrefs.SetInt ("Notifs_AnimalSkins", 1);
			}
			cardRank = "Legendaire";
			ActiveAnimation.Play (rankMenu[3], "Card", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			cardPrefab = NGUITools.AddChild (rankMenu[3].gameObject, Resources.Load ("Card/" + cardCategory) as GameObject);
		}
		else
		{
			// Ranks are tried in order, each only after the previous roll failed, and Unity's
			// integer Random.Range excludes its upper bound. That gives legendary 1/15 (50 in
			// 750), epic 14/15 × 1/10 (70 in 750), rare 14/15 × 9/10 × 1/5 (126 in 750) and common
			// the remaining 504 in 750, about 67%.
			int random;

			// Chance légendaire
			if(Random.Range (0, 15) == 0)
			{
				// Three legendary outcomes with equal odds; an outcome that finds nothing falls
				// back to a fixed currency card.
				random = Random.Range (0, 3);
				switch(random)
				{
				case 0:
					cardCategory = "Stickers";
					break;
				case 1:
					// The skin tier follows the rank: Skins4 for legendary, Skins3 epic, Skins2
					// rare, Skins1 common. Example: on island 2 this offers the skin only if the
					// animal tutorial is done, Animal2 is at least 1 and Animal_2Skins4 is still
					// 0.
					if(PlayerPrefs.GetInt ("TutoAnimal") == 1 && PlayerPrefs.GetInt ("Animal" + Controller.islandIndex) >= 1 && PlayerPrefs.GetInt ("Animal_" + Controller.islandIndex + "Skins4") == 0)
					{
						cardItemOrder = Controller.islandIndex;
						cardCategory = "Animal/Legendaire/AnimalSkins";
						Loader.loader.PreviewGraphics ("Animal" + Controller.islandIndex + "_Skins");
						if(PlayerPrefs.GetInt ("Notifs_AnimalSkins") == 0)
						{
							PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
							PlayerPrefs.SetInt ("Notifs_AnimalSkins", 1);
						}
					}
					else
					{
						cardCategory = "Gems";
					}
					break;
				case 2:
					// RandomDressing leaves cardCategory empty when its randomly chosen kind has
					// no unowned item for this island, which turns the card into coins here.
					RandomDressing ();
					if(cardCategory == "")
					{
						cardCategory = "Coins";
					}
					break;
				default:
					break;
				}
				cardRank = "Legendaire";
				ActiveAnimation.Play (rankMenu[3], "Card", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
				cardPrefab = NGUITools.AddChild (rankMenu[3].gameObject, Resources.Load ("Card/" + cardCategory) as GameObject);
			}
			// Chance épique
			else if(Random.Range (0, 10) == 0)
			{
				random = Random.Range (0, 4);
				switch(random)
				{
				case 0:
					// A plant card needs the plant tutorial done and this island's Plant key still
					// at 0; the loader prepares plant icons for its display.
					if(PlayerPrefs.GetInt ("TutoPlant") == 1 && PlayerPrefs.GetInt ("Plant" + Controller.islandIndex) == 0)
					{
						Loader.loader.PlantsIconGraphics ();
						cardCategory = "Plants";
						cardItemOrder = Controller.islandIndex;
					}
					else
					{
						cardCategory = "Coins";
					}
					break;
				case 1:
					RandomDressing ();
					if(cardCategory == "")
					{
						cardCategory = "Gems";
					}
					break;
				case 2:
					// Without the animal tutorial the category is cleared explicitly, because
					// cardCategory would otherwise still hold the previous card's path and the
					// fallback below would not fire.
					if(PlayerPrefs.GetInt ("TutoAnimal") == 1)
					{
						RandomAnimal ("Epique");
					}
					else
					{
						cardCategory = "";
					}
					if(cardCategory == "")
					{
						cardCategory = "Coins";
					}
					break;
				case 3:
					if(PlayerPrefs.GetInt ("TutoAnimal") == 1 && PlayerPrefs.GetInt ("Animal" + Controller.islandIndex) >= 1 && PlayerPrefs.GetInt ("Animal_" + Controller.islandIndex + "Skins3") == 0)
					{
						cardItemOrder = Controller.islandIndex;
						cardCategory = "Animal/Epique/AnimalSkins";
						Loader.loader.PreviewGraphics ("Animal" + Controller.islandIndex + "_Skins");
						if(PlayerPrefs.GetInt ("Notifs_AnimalSkins") == 0)
						{
							PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
							PlayerPrefs.SetInt ("Notifs_AnimalSkins", 1);
						}
					}
					else
					{
						cardCategory = "Coins";
					}
					break;
				default:
					break;
				}
				cardRank = "Epique";
				ActiveAnimation.Play (rankMenu[2], "Card", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
				cardPrefab = NGUITools.AddChild (rankMenu[2].gameObject, Resources.Load ("Card/" + cardCategory) as GameObject);
			}
			// Chance rare
			else if(Random.Range (0, 5) == 0)
			{
				random = Random.Range (1, 4);
				switch(random)
				{
				case 0:
					cardCategory = "Potions";
					cardItemOrder = Random.Range (1, 4);
					break;
				case 1:
					RandomDressing ();
					if(cardCategory == "")
					{
						cardCategory = "Gems";
					}
					break;
				case 2:
					if(PlayerPrefs.GetInt ("TutoAnimal") == 1 && PlayerPrefs.GetInt ("Animal" + Controller.islandIndex) >= 1 && PlayerPrefs.GetInt ("Animal_" + Controller.islandIndex + "Skins2") == 0)
					{
						cardItemOrder = Controller.islandIndex;
						cardCategory = "Animal/Rare/AnimalSkins";
						Loader.loader.PreviewGraphics ("Animal" + Controller.islandIndex + "_Skins");
						if(PlayerPrefs.GetInt ("Notifs_AnimalSkins") == 0)
						{
							PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
							PlayerPrefs.SetInt ("Notifs_AnimalSkins", 1);
						}
					}
					else
					{
						cardCategory = "Coins";
					}
					break;
				case 3:
					if(PlayerPrefs.GetInt ("TutoAnimal") == 1)
					{
						RandomAnimal ("Rare");
					}
					else
					{
						cardCategory = "";
					}
					if(cardCategory == "")
					{
						cardCategory = "Coins";
					}
					break;
				default:
					break;
				}
				cardRank = "Rare";
				ActiveAnimation.Play (rankMenu[1], "Card", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
				cardPrefab = NGUITools.AddChild (rankMenu[1].gameObject, Resources.Load ("Card/" + cardCategory) as GameObject);
			}
			// Chance commun
			else
			{
				// Common draws pick evenly among coins, the island's food, the island's common
				// skin, and a home or garden item.
				random = Random.Range (0, 4);
				switch(random)
				{
				case 0:
					cardCategory = "Coins";
					break;
				case 1:
					// For food the item is the island itself.
					cardItemOrder = Controller.islandIndex;
					cardCategory = "Food";
					break;
				case 2:
					if(PlayerPrefs.GetInt ("TutoAnimal") == 1 && PlayerPrefs.GetInt ("Animal" + Controller.islandIndex) >= 1 && PlayerPrefs.GetInt ("Animal_" + Controller.islandIndex + "Skins1") == 0)
					{
						cardItemOrder = Controller.islandIndex;
						cardCategory = "Animal/Commun/AnimalSkins";
						Loader.loader.PreviewGraphics ("Animal" + Controller.islandIndex + "_Skins");
						if(PlayerPrefs.GetInt ("Notifs_AnimalSkins") == 0)
						{
							PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
							PlayerPrefs.SetInt ("Notifs_AnimalSkins", 1);
						}
					}
					else
					{
						cardCategory = "Coins";
					}
					break;
				case 3:
					// Home and garden decorations are equally likely; either picker may come back
					// empty, and then the card becomes coins.
					random = Random.Range (0, 2);
					switch(random)
					{
					case 0:
						RandomHome ();
						break;
					case 1:
						RandomGarden ();
						break;
					default:
						break;
					}
					if(cardCategory == "")
					{
						cardCategory = "Coins";
					}
					break;
				default:
					break;
				}
				cardRank = "Commun";
				ActiveAnimation.Play (rankMenu[0], "Card", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
				cardPrefab = NGUITools.AddChild (rankMenu[0].gameObject, Resources.Load ("Card/" + cardCategory) as GameObject);
			}
		}
	}

	/// <summary>
	/// Chooses one of nine dressing kinds at random and looks for the first item of that kind whose
	/// islandRequired entry equals the current island. If that first match is already owned (its
	/// Custom_ key is 1) or the kind has no match, cardCategory becomes empty. Example: with hats
	/// islandRequired {0, 3, 3} on island 3 the scan stops at index 1, setting cardItemOrder 1 with
	/// a Hats preview, or an empty category if Custom_Hats1 is 1.
	/// </summary>
	void RandomDressing ()
	{
		int random = Random.Range (0, 9);
		switch(random)
		{
		case 0:
			for(int i = 0; i < Custom.custom.dressingOutfits.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingOutfits.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Outfits" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingOutfits";
					// The preview is loaded before the card prefab exists; Destroy calls
					// PreviewGraphicsDestroy on the next draw or close.
					Loader.loader.PreviewGraphics ("Outfits");
					return;
				}
			}

			cardCategory = "";
			break;
		case 1:
			for(int i = 0; i < Custom.custom.dressingEyes.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingEyes.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Eyes" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingEyes";
					Loader.loader.PreviewGraphics ("Eyes");
					return;
				}
			}

			cardCategory = "";
			break;
		case 2:
			for(int i = 0; i < Custom.custom.dressingSkins.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingSkins.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Skins" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingSkins";
					Loader.loader.PreviewGraphics ("Skins");
					return;
				}
			}

			cardCategory = "";
			break;
		case 3:
			for(int i = 0; i < Custom.custom.dressingHats.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingHats.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Hats" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingHats";
					Loader.loader.PreviewGraphics ("Hats");
					return;
				}
			}

			cardCategory = "";
			break;
		case 4:
			for(int i = 0; i < Custom.custom.dressingGlasses.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingGlasses.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Glasses" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingGlasses";
					Loader.loader.PreviewGraphics ("Glasses");
					return;
				}
			}

			cardCategory = "";
			break;
		case 5:
			for(int i = 0; i < Custom.custom.dressingShoes.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingShoes.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Shoes" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingShoes";
					Loader.loader.PreviewGraphics ("Shoes");
					return;
				}
			}

			cardCategory = "";
			break;
		case 6:
			for(int i = 0; i < Custom.custom.dressingEars.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingEars.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Ears" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingEars";
					Loader.loader.PreviewGraphics ("Ears");
					return;
				}
			}

			cardCategory = "";
			break;
		case 7:
			for(int i = 0; i < Custom.custom.dressingCollars.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingCollars.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Collars" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingCollars";
					Loader.loader.PreviewGraphics ("Collars");
					return;
				}
			}

			cardCategory = "";
			break;
		case 8:
			for(int i = 0; i < Custom.custom.dressingCostumes.islandRequired.Length; i++)
			{
				if(Custom.custom.dressingCostumes.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Costumes" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/DressingCostumes";
					Loader.loader.PreviewGraphics ("Costumes");
					return;
				}
			}

			cardCategory = "";
			break;
		default:
			cardCategory = "";
			break;
		}
	}

	/// <summary>
	/// Uses the same first-match rule as RandomDressing over seven garden kinds, house to kennel,
	/// each with its own Custom_ ownership key and preview name.
	/// </summary>
	void RandomGarden ()
	{
		int random = Random.Range (0, 7);
		switch(random)
		{
		case 0:
			for(int i = 0; i < Custom.custom.gardenHouse.islandRequired.Length; i++)
			{
				if(Custom.custom.gardenHouse.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_House" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/GardenHouse";
					Loader.loader.PreviewGraphics ("House");
					return;
				}
			}

			cardCategory = "";
			break;
		case 1:
			for(int i = 0; i < Custom.custom.gardenPath.islandRequired.Length; i++)
			{
				if(Custom.custom.gardenPath.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Path" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/GardenPath";
					Loader.loader.PreviewGraphics ("Path");
					return;
				}
			}

			cardCategory = "";
			break;
		case 2:
			for(int i = 0; i < Custom.custom.gardenTree.islandRequired.Length; i++)
			{
				if(Custom.custom.gardenTree.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Tree" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/GardenTree";
					Loader.loader.PreviewGraphics ("Tree");
					return;
				}
			}

			cardCategory = "";
			break;
		case 3:
			for(int i = 0; i < Custom.custom.gardenBush.islandRequired.Length; i++)
			{
				if(Custom.custom.gardenBush.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Bush" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/GardenBush";
					Loader.loader.PreviewGraphics ("Bush");
					return;
				}
			}

			cardCategory = "";
			break;
		case 4:
			for(int i = 0; i < Custom.custom.gardenBarrier.islandRequired.Length; i++)
			{
				if(Custom.custom.gardenBarrier.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Barrier" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/GardenBarrier";
					Loader.loader.PreviewGraphics ("Barrier");
					return;
				}
			}

			cardCategory = "";
			break;
		case 5:
			for(int i = 0; i < Custom.custom.gardenPlane.islandRequired.Length; i++)
			{
				if(Custom.custom.gardenPlane.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Plane" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/GardenPlane";
					Loader.loader.PreviewGraphics ("Plane");
					return;
				}
			}

			cardCategory = "";
			break;
		case 6:
			for(int i = 0; i < Custom.custom.gardenKennel.islandRequired.Length; i++)
			{
				if(Custom.custom.gardenKennel.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Kennel" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/GardenKennel";
					Loader.loader.PreviewGraphics ("Kennel");
					return;
				}
			}

			cardCategory = "";
			break;
		default:
			cardCategory = "";
			break;
		}
	}

	/// <summary>
	/// Uses the same first-match rule over nine home kinds, carpet to food; every path sets
	/// cardCategory, so the caller can test for the empty string afterwards.
	/// </summary>
	void RandomHome ()
	{
		int random = Random.Range (0, 9);
		switch(random)
		{
		case 0:
			for(int i = 0; i < Custom.custom.homeCarpet.islandRequired.Length; i++)
			{
				if(Custom.custom.homeCarpet.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Carpet" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeCarpet";
					Loader.loader.PreviewGraphics ("Carpet");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 1:
			for(int i = 0; i < Custom.custom.homeChair.islandRequired.Length; i++)
			{
				if(Custom.custom.homeChair.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Chair" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeChair";
					Loader.loader.PreviewGraphics ("Chair");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 2:
			for(int i = 0; i < Custom.custom.homeTv.islandRequired.Length; i++)
			{
				if(Custom.custom.homeTv.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Tv" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeTv";
					Loader.loader.PreviewGraphics ("Tv");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 3:
			for(int i = 0; i < Custom.custom.homeLamp.islandRequired.Length; i++)
			{
				if(Custom.custom.homeLamp.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Lamp" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeLamp";
					Loader.loader.PreviewGraphics ("Lamp");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 4:
			for(int i = 0; i < Custom.custom.homeTable.islandRequired.Length; i++)
			{
				if(Custom.custom.homeTable.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Table" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeTable";
					Loader.loader.PreviewGraphics ("Table");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 5:
			for(int i = 0; i < Custom.custom.homeDeco.islandRequired.Length; i++)
			{
				if(Custom.custom.homeDeco.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Deco" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeDeco";
					Loader.loader.PreviewGraphics ("Deco");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 6:
			for(int i = 0; i < Custom.custom.homeSink.islandRequired.Length; i++)
			{
				if(Custom.custom.homeSink.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Sink" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeSink";
					Loader.loader.PreviewGraphics ("Sink");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 7:
			for(int i = 0; i < Custom.custom.homeBath.islandRequired.Length; i++)
			{
				if(Custom.custom.homeBath.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Bath" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeBath";
					Loader.loader.PreviewGraphics ("Bath");
					return;
				}
			}
			
			cardCategory = "";
			break;
		case 8:
			for(int i = 0; i < Custom.custom.homeFood.islandRequired.Length; i++)
			{
				if(Custom.custom.homeFood.islandRequired[i] == Controller.islandIndex)
				{
					if(PlayerPrefs.GetInt ("Custom_Food" + i) == 1)
					{
						cardCategory = "";
						return;
					}
					cardItemOrder = i;
					cardCategory = "Custom/HomeFood";
					Loader.loader.PreviewGraphics ("Food");
					return;
				}
			}
			
			cardCategory = "";
			break;
		default:
			cardCategory = "";
			break;
		}
	}

	/// <summary>
	/// Offers an animal hat, glasses or collar, trying the three kinds in shuffled order and
	/// returning at the first kind that yields an item. For Rare, candidates are unowned items with
	/// islandRequired 0, taken in random order; for Epique, the scan takes the first unowned item
	/// tied to the current island. If no kind yields anything, cardCategory ends empty.
	/// </summary>
	void RandomAnimal (string rank)
	{
		// Reset the order to 0, 1, 2 on each call so every shuffle starts from the same three
		// kinds.
		for(int i = randomizeAnimalDressing.Length - 1; i >= 0; i--)
		{
			randomizeAnimalDressing[i] = i;
		}

		for(int i = randomizeAnimalDressing.Length - 1; i >= 0; i--)
		{
			// The integer range excludes i, so the swap partner is always an earlier slot; at i =
			// 0 the range is empty and Random.Range returns 0.
			int random = Random.Range (0, i);
			// tmp is the value now in slot i, which selects the kind tried in this pass; across
			// the three passes each kind is tried once.
			tmp = randomizeAnimalDressing[random];
			randomizeAnimalDressing[random] = randomizeAnimalDressing[i];
			randomizeAnimalDressing[i] = tmp;

			// Cartes rare et au dessus: se débloque au hasard en premier
			if(rank == "Rare")
			{
				switch(tmp)
				{
				case 0:
					int tmp2;
					// Slot 0 is left at 0 and draws use indices from 1 up, so item 0 of each kind
					// is not offered by this branch.
					int[] randomizeDressingHat = new int[Custom.custom.dressingHats.islandRequired.Length];
					for(int j = randomizeDressingHat.Length - 1; j >= 1; j--)
					{
						randomizeDressingHat[j] = j;
					}
					
					for(int j = randomizeDressingHat.Length - 1; j >= 1; j--)
					{
						// Each pass takes one candidate from the slots 1 to j and moves slot j's
						// value into the chosen slot before testing the candidate.
						int random2 = Random.Range (1, j);
						tmp2 = randomizeDressingHat[random2];
						randomizeDressingHat[random2] = randomizeDressingHat[j];
						// Rare picks only items with islandRequired 0, so not bound to any island,
						// that the player does not own yet.
						if(PlayerPrefs.GetInt ("Animal_Hats" + tmp2) == 0 && Custom.custom.dressingHats.islandRequired[tmp2] == 0)
						{
							cardItemOrder = tmp2;
							cardCategory = "Animal/AnimalHats";
							Loader.loader.PreviewGraphics ("Animal_Hats");
							if(PlayerPrefs.GetInt ("Notifs_AnimalHats") == 0)
							{
								PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
								PlayerPrefs.SetInt ("Notifs_AnimalHats", 1);
							}
							return;
						}
					}
					break;
				case 1:
					int tmp3;
					int[] randomizeDressingGlasses = new int[Custom.custom.dressingGlasses.islandRequired.Length];
					for(int j = randomizeDressingGlasses.Length - 1; j >= 1; j--)
					{
						randomizeDressingGlasses[j] = j;
					}
					
					for(int j = randomizeDressingGlasses.Length - 1; j >= 1; j--)
					{
						int random2 = Random.Range (1, j);
						tmp3 = randomizeDressingGlasses[random2];
						randomizeDressingGlasses[random2] = randomizeDressingGlasses[j];
						if(PlayerPrefs.GetInt ("Animal_Glasses" + tmp3) == 0 && Custom.custom.dressingGlasses.islandRequired[tmp3] == 0)
						{
							cardItemOrder = tmp3;
							cardCategory = "Animal/AnimalGlasses";
							Loader.loader.PreviewGraphics ("Animal_Glasses");
							if(PlayerPrefs.GetInt ("Notifs_AnimalGlasses") == 0)
							{
								PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
								PlayerPrefs.SetInt ("Notifs_AnimalGlasses", 1);
							}
							return;
						}
					}
					break;
				case 2:
					int tmp4;
					int[] randomizeDressingCollars = new int[Custom.custom.dressingCollars.islandRequired.Length];
					for(int j = randomizeDressingCollars.Length - 1; j >= 1; j--)
					{
						randomizeDressingCollars[j] = j;
					}
					
					for(int j = randomizeDressingCollars.Length - 1; j >= 1; j--)
					{
						int random2 = Random.Range (1, j);
						tmp4 = randomizeDressingCollars[random2];
						randomizeDressingCollars[random2] = randomizeDressingCollars[j];
						if(PlayerPrefs.GetInt ("Animal_Collars" + tmp4) == 0 && Custom.custom.dressingCollars.islandRequired[tmp4] == 0)
						{
							cardItemOrder = tmp4;
							cardCategory = "Animal/AnimalCollars";
							Loader.loader.PreviewGraphics ("Animal_Collars");
							if(PlayerPrefs.GetInt ("Notifs_AnimalCollars") == 0)
							{
								PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
								PlayerPrefs.SetInt ("Notifs_AnimalCollars", 1);
							}
							return;
						}
					}
					break;
				default:
					break;
				}
			}
			// Cartes épique et au dessus: se débloque seulement à partir de certaine île
			else if(rank == "Epique")
			{
				switch(tmp)
				{
				case 0:
					// Epique scans in index order and takes the first unowned item bound to the
					// current island.
					for(int j = 0; j < Custom.custom.dressingHats.islandRequired.Length; j++)
					{
						if(Custom.custom.dressingHats.islandRequired[j] == Controller.islandIndex && PlayerPrefs.GetInt ("Animal_Hats" + j) == 0)
						{
							cardItemOrder = j;
							cardCategory = "Animal/AnimalHats";
							Loader.loader.PreviewGraphics ("Animal_Hats");
							if(PlayerPrefs.GetInt ("Notifs_AnimalHats") == 0)
							{
								PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
								PlayerPrefs.SetInt ("Notifs_AnimalHats", 1);
							}
							return;
						}
					}
					break;
				case 1:
					for(int j = 0; j < Custom.custom.dressingGlasses.islandRequired.Length; j++)
					{
						if(Custom.custom.dressingGlasses.islandRequired[j] == Controller.islandIndex && PlayerPrefs.GetInt ("Animal_Glasses" + j) == 0)
						{
							cardItemOrder = j;
							cardCategory = "Animal/AnimalGlasses";
							Loader.loader.PreviewGraphics ("Animal_Glasses");
							if(PlayerPrefs.GetInt ("Notifs_AnimalGlasses") == 0)
							{
								PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
								PlayerPrefs.SetInt ("Notifs_AnimalGlasses", 1);
							}
							return;
						}
					}
					break;
				case 2:
					for(int j = 0; j < Custom.custom.dressingCollars.islandRequired.Length; j++)
					{
						if(Custom.custom.dressingCollars.islandRequired[j] == Controller.islandIndex && PlayerPrefs.GetInt ("Animal_Collars" + j) == 0)
						{
							cardItemOrder = j;
							cardCategory = "Animal/AnimalCollars";
							Loader.loader.PreviewGraphics ("Animal_Collars");
							if(PlayerPrefs.GetInt ("Notifs_AnimalCollars") == 0)
							{
								PlayerPrefs.SetInt ("Notifs_AnimalDressing", PlayerPrefs.GetInt ("Notifs_AnimalDressing") + 1);
								PlayerPrefs.SetInt ("Notifs_AnimalCollars", 1);
							}
							return;
						}
					}
					break;
				default:
					break;
				}
			}
		}

		// Reached only when no kind produced an item, so callers see the empty string and
		// substitute coins.
		cardCategory = "";
	}

	/// <summary>
	/// Runs every 30 seconds from Start: adds 30 to the counter of each island whose Island key is
	/// 1 and saves it at once, so Start can restore it later and Init can compare it with cardTime.
	/// </summary>
	void Timer ()
	{
		for(int i = 1; i < timer.Length; i++)
		{
			if(PlayerPrefs.GetInt ("Island" + i) == 1)
			{
				timer[i] = timer[i] + 30;
				PlayerPrefs.SetInt ("Timer_Island" + i, timer[i]);
			}
		}
	}
}
