/*
 * Shows or hides NGUI badge objects from values saved in PlayerPrefs. Refresh methods read a flag
 * or counter and switch one badge on or off. Clear methods hide a lit sub-badge, zero its flag,
 * take one off the parent counter and then refresh the parent badge. Per-item flags count as set
 * only when they equal 1, while dressing, make-up, market and animal dressing counters keep their
 * badge lit while above 0. Island badges build their keys from Controller.islandIndex, and some
 * refreshes skip those keys when the index is 0.
 */
using UnityEngine;

public class NotifsManager : MonoBehaviour
{
	public GameObject shop;
	public GameObject market;
	public GameObject makeUp;
	public GameObject skins;
	public GameObject eyes;
	public GameObject hats;
	public GameObject outfits;
	public GameObject glasses;
	public GameObject shoes;
	public GameObject ears;
	public GameObject collars;
	public GameObject costumes;
	public GameObject hairs;
	public GameObject cheeks;
	public GameObject eyelids;
	public GameObject lips;

	public GameObject[] island;
	public GameObject animalSkins;
	public GameObject animalHats;
	public GameObject animalCollars;
	public GameObject animalGlasses;
	public GameObject dressing;
	public GameObject dressingIsland;
	public GameObject decoHomeIsland;
	public GameObject decoGardenIsland;
	public GameObject marketIsland;
	public GameObject marketNew;
	public GameObject wheel;
	public GameObject animalDressing;
	public GameObject travel;
	public GameObject album;
	public UILabel albumLabel;

	/// <summary>
	/// Sum of the three won-sticker counters, recomputed by AlbumNotifs and shown on albumLabel.
	/// </summary>
	internal int albumCount;

	public NotifsManager notifsGO;
	/// <summary>
	/// Static access point filled from notifsGO in Awake, so it holds whatever instance the
	/// inspector points to and stays null until that Awake runs.
	/// </summary>
	public static NotifsManager notifs;

	void Awake()
	{
		notifs = notifsGO;
	}

	void Start()
	{
		// Only the shop and dressing badges are refreshed at start; the rest wait for callers such
		// as HomeNotifs or SecIslandNotifs.
		ShopNotifs();
		DressingNotifs();
	}

	public void ShopNotifs()
	{
		// Hidden first, then shown by the first island with a stored card or a timer past
		// cardTime; the early return ends the scan there. Island 0 is not checked because i starts
		// at 1.
		NGUITools.SetActive(shop, false);
		
		for (int i = 1; i < Controller.islandCount; i++)
		{
			// For example, with CardIsland2 at 0 but Timer_Island2 above
			// CardManager.cardManager.cardTime, the shop badge is still lit.
			if (PlayerPrefs.GetInt("CardIsland" + i) > 0 || PlayerPrefs.GetInt("Timer_Island" + i) > CardManager.cardManager.cardTime)
			{
				NGUITools.SetActive(shop, true);
				return;
			}
		}
	}

	public void IslandsNotifs()
	{
		// island[i] is read for indexes 1 to islandCount - 1, so the array needs at least
		// islandCount entries; element 0 is not touched.
		for (int i = 1; i < Controller.islandCount; i++)
		{
			// An island badge is lit when any one of its four per-island section flags equals 1.
			if (PlayerPrefs.GetInt("Notifs_DressingIsland" + i) == 1 || PlayerPrefs.GetInt("Notifs_DecoHomeIsland" + i) == 1 || PlayerPrefs.GetInt("Notifs_DecoGardenIsland" + i) == 1 || PlayerPrefs.GetInt("Notifs_MarketIsland" + i) == 1)
			{
				NGUITools.SetActive(island[i], true);
			}
			else
			{
				NGUITools.SetActive(island[i], false);
			}
		}
	}

	public void HomeNotifs()
	{
		AlbumNotifs();
		MarketNotifs();
	}

	public void SecIslandNotifs()
	{
		DressingNotifs();
		DecoHomeNotifs();
		DecoGardenNotifs();
		TravelNotifs();
		MarketNotifs();
	}

	public void GameNotifs()
	{
		// Skipped while the tutorial runs or when no NotifsTv badge exists, so the badge keeps its
		// last state in those cases.
		if (NotifsTv.notifs != null && !TutoManager.tuto.isTutoEnable)
		{
			if (PlayerPrefs.GetInt("WheelCount") == 0 || PlayerPrefs.GetInt("Notifs_Achievements") == 1)
			{
				NGUITools.SetActive(NotifsTv.notifs, true);
			}
			else
			{
				NGUITools.SetActive(NotifsTv.notifs, false);
			}
		}
	}

	public void AnimalDressingNotifs()
	{
		// Counter, not a flag: any value above 0 lights the badge.
		if (PlayerPrefs.GetInt("Notifs_AnimalDressing") > 0)
		{
			NGUITools.SetActive(animalDressing, true);
		}
		else
		{
			NGUITools.SetActive(animalDressing, false);
		}
	}

	void AnimalDressingUpdateNotifs()
	{
		// Takes one off the animal dressing counter per sub-badge cleared. With two sub-badges lit
		// the counter goes from 2 to 1 and the badge stays on.
		PlayerPrefs.SetInt("Notifs_Animal", 0);
		PlayerPrefs.SetInt("Notifs_AnimalDressing", PlayerPrefs.GetInt("Notifs_AnimalDressing") - 1);
		AnimalDressingNotifs();
	}

	public void TravelNotifs()
	{
		// Needs both conditions: TravelCount still 0 and the current island's Island key equal to
		// 1.
		if (PlayerPrefs.GetInt("TravelCount") == 0 && PlayerPrefs.GetInt("Island" + Controller.islandIndex) == 1)
		{
			NGUITools.SetActive(travel, true);
		}
		else
		{
			NGUITools.SetActive(travel, false);
		}
	}

	public void DressingNotifs()
	{
		if (PlayerPrefs.GetInt("Notifs_Dressing") > 0)
		{
			NGUITools.SetActive(dressing, true);
		}
		else
		{
			NGUITools.SetActive(dressing, false);
		}

		// Index 0 has no per-island dressing key here, so the island badge keeps its state on that
		// index.
		if (Controller.islandIndex != 0)
		{
			if (PlayerPrefs.GetInt("Notifs_DressingIsland" + Controller.islandIndex) == 1)
			{
				NGUITools.SetActive(dressingIsland, true);
			}
			else
			{
				NGUITools.SetActive(dressingIsland, false);
			}
		}
	}

	void DressingUpdateNotifs()
	{
		// Clearing any dressing sub-badge also zeroes the current island's dressing flag, then
		// takes one off the global counter.
		if (Controller.islandIndex != 0)
		{
			PlayerPrefs.SetInt("Notifs_DressingIsland" + Controller.islandIndex, 0);
		}
		PlayerPrefs.SetInt("Notifs_Dressing", PlayerPrefs.GetInt("Notifs_Dressing") - 1);
		DressingNotifs();
	}

	void MakeUpUpdateNotifs()
	{
		// Only the make-up badge is refreshed; the teeth badge also reads this counter but is not
		// updated here.
		PlayerPrefs.SetInt("Notifs_MakeUp", PlayerPrefs.GetInt("Notifs_MakeUp") - 1);
		MakeUpTeethNotifs();
	}

	public void DecoHomeNotifs()
	{
		if (PlayerPrefs.GetInt("Notifs_DecoHomeIsland" + Controller.islandIndex) == 1)
		{
			NGUITools.SetActive(decoHomeIsland, true);
		}
		else
		{
			NGUITools.SetActive(decoHomeIsland, false);
		}
	}

	public void DecoGardenNotifs()
	{
		if (PlayerPrefs.GetInt("Notifs_DecoGardenIsland" + Controller.islandIndex) == 1)
		{
			NGUITools.SetActive(decoGardenIsland, true);
		}
		else
		{
			NGUITools.SetActive(decoGardenIsland, false);
		}
	}

	public void DecoGardenUpdateNotifs()
	{
		// Decoration keeps no counter, so zeroing the island flag is enough to clear it.
		PlayerPrefs.SetInt("Notifs_DecoGardenIsland" + Controller.islandIndex, 0);
		DecoGardenNotifs();
	}

	public void DecoHomeUpdateNotifs()
	{
		PlayerPrefs.SetInt("Notifs_DecoHomeIsland" + Controller.islandIndex, 0);
		DecoHomeNotifs();
	}

	public void InitAnimalDressingNotifs()
	{
		// Only switches sub-badges on. Badges already visible stay visible, and hiding is left to
		// the per-item clear methods below.
		if (PlayerPrefs.GetInt("Notifs_AnimalSkins") == 1)
		{
			NGUITools.SetActive(animalSkins, true);
		}

		if (PlayerPrefs.GetInt("Notifs_AnimalGlasses") == 1)
		{
			NGUITools.SetActive(animalGlasses, true);
		}

		if (PlayerPrefs.GetInt("Notifs_AnimalHats") == 1)
		{
			NGUITools.SetActive(animalHats, true);
		}

		if (PlayerPrefs.GetInt("Notifs_AnimalCollars") == 1)
		{
			NGUITools.SetActive(animalCollars, true);
		}
	}

	public void InitDressingNotifs()
	{
		// Opening dressing zeroes the current island's dressing flag before the refresh, so the
		// island badge goes off while the global counter stays unchanged.
		if (Controller.islandIndex != 0)
		{
			PlayerPrefs.SetInt("Notifs_DressingIsland" + Controller.islandIndex, 0);
		}
		DressingNotifs();

		if (PlayerPrefs.GetInt("Notifs_Skins") == 1)
		{
			NGUITools.SetActive(skins, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Glasses") == 1)
		{
			NGUITools.SetActive(glasses, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Hats") == 1)
		{
			NGUITools.SetActive(hats, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Collars") == 1)
		{
			NGUITools.SetActive(collars, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Outfits") == 1)
		{
			NGUITools.SetActive(outfits, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Costumes") == 1)
		{
			NGUITools.SetActive(costumes, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Hairs") == 1)
		{
			NGUITools.SetActive(hairs, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Ears") == 1)
		{
			NGUITools.SetActive(ears, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Eyes") == 1)
		{
			NGUITools.SetActive(eyes, true);
		}

		if (PlayerPrefs.GetInt("Notifs_Shoes") == 1)
		{
			NGUITools.SetActive(shoes, true);
		}
	}

	public void InitMakeUpNotifs()
	{
		if (PlayerPrefs.GetInt("Notifs_MakeUp_Eyelids") == 1)
		{
			NGUITools.SetActive(eyelids, true);
		}

		if (PlayerPrefs.GetInt("Notifs_MakeUp_Cheeks") == 1)
		{
			NGUITools.SetActive(cheeks, true);
		}

		if (PlayerPrefs.GetInt("Notifs_MakeUp_Lips") == 1)
		{
			NGUITools.SetActive(lips, true);
		}
	}

	public void AlbumNotifs()
	{
		// For 2 plain, 1 rare and 0 epic stickers the badge shows 3. At 0 the badge hides and the
		// label keeps its old text.
		albumCount = PlayerPrefs.GetInt("Stickers_Won") + PlayerPrefs.GetInt("StickersRare_Won") + PlayerPrefs.GetInt("StickersEpic_Won");

		if (albumCount == 0)
		{
			NGUITools.SetActive(album, false);
		}
		else
		{
			NGUITools.SetActive(album, true);
			albumLabel.text = albumCount.ToString();
		}

	}

	public void MarketNotifs()
	{
		if (PlayerPrefs.GetInt("Notifs_Market") > 0)
		{
			NGUITools.SetActive(market, true);
		}
		else
		{
			NGUITools.SetActive(market, false);
		}

		if (Controller.islandIndex != 0)
		{
			if (PlayerPrefs.GetInt("Notifs_MarketIsland" + Controller.islandIndex) == 1)
			{
				NGUITools.SetActive(marketIsland, true);
			}
			else
			{
				NGUITools.SetActive(marketIsland, false);
			}
		}
	}

	public void MarketUpdateNotifs()
	{
		// Keyed by MarketFood.islandOrder rather than Controller.islandIndex. Because the flag is
		// zeroed here, a repeat call cannot take a second point off Notifs_Market.
		if (PlayerPrefs.GetInt("Notifs_MarketIsland" + MarketFood.islandOrder) == 1)
		{
			NGUITools.SetActive(marketNew, true);
			PlayerPrefs.SetInt("Notifs_MarketIsland" + MarketFood.islandOrder, 0);
			PlayerPrefs.SetInt("Notifs_Market", PlayerPrefs.GetInt("Notifs_Market") - 1);
		}
		else
		{
			NGUITools.SetActive(marketNew, false);
		}

		// Refreshes with Controller.islandIndex, so the island market badge follows the current
		// island.
		MarketNotifs();
	}

	public void TeethNotifs()
	{
		if (NotifsTeeth.notifs != null && !TutoManager.tuto.isTutoEnable)
		{
			// Any dirt timer above 18000, or a Notifs_MakeUp count above 0, raises the teeth badge.
			if (PlayerPrefs.GetFloat("UpperTeethDirt_Time") > 18000 || PlayerPrefs.GetFloat("LowerTeethDirt_Time") > 18000 || PlayerPrefs.GetFloat("TeethLaserDirt_Time") > 18000 || PlayerPrefs.GetInt("Notifs_MakeUp") > 0)
			{
				NGUITools.SetActive(NotifsTeeth.notifs, true);
			}
			else
			{
				NGUITools.SetActive(NotifsTeeth.notifs, false);
			}
		}
	}

	public void MakeUpTeethNotifs()
	{
		// Reads the same counter that also feeds the teeth badge condition.
		if (PlayerPrefs.GetInt("Notifs_MakeUp") > 0)
		{
			NGUITools.SetActive(makeUp, true);
		}
		else
		{
			NGUITools.SetActive(makeUp, false);
		}
	}

	public void WheelNotifs()
	{
		if (PlayerPrefs.GetInt("WheelCount") == 0)
		{
			NGUITools.SetActive(wheel, true);
		}
		else
		{
			NGUITools.SetActive(wheel, false);
		}
	}

	public void AnimalSkinsNotifs()
	{
		// The activeSelf check makes a second call do nothing, so each lit sub-badge lowers the
		// parent counter at most once.
		if (animalSkins.activeSelf)
		{
			NGUITools.SetActive(animalSkins, false);
			PlayerPrefs.SetInt("Notifs_AnimalSkins", 0);
			AnimalDressingUpdateNotifs();
		}
	}

	public void AnimalHatsNotifs()
	{
		if (animalHats.activeSelf)
		{
			NGUITools.SetActive(animalHats, false);
			PlayerPrefs.SetInt("Notifs_AnimalHats", 0);
			AnimalDressingUpdateNotifs();
		}
	}

	public void AnimalCollarsNotifs()
	{
		if (animalCollars.activeSelf)
		{
			NGUITools.SetActive(animalCollars, false);
			PlayerPrefs.SetInt("Notifs_AnimalCollars", 0);
			AnimalDressingUpdateNotifs();
		}
	}

	public void AnimalGlassesNotifs()
	{
		if (animalGlasses.activeSelf)
		{
			NGUITools.SetActive(animalGlasses, false);
			PlayerPrefs.SetInt("Notifs_AnimalGlasses", 0);
			AnimalDressingUpdateNotifs();
		}
	}

	public void Eyelids()
	{
		// Same pattern as the animal handlers, but feeding the make-up counter.
		if (eyelids.activeSelf)
		{
			NGUITools.SetActive(eyelids, false);
			PlayerPrefs.SetInt("Notifs_MakeUp_Eyelids", 0);
			MakeUpUpdateNotifs();
		}
	}

	public void Cheeks()
	{
		if (cheeks.activeSelf)
		{
			NGUITools.SetActive(cheeks, false);
			PlayerPrefs.SetInt("Notifs_MakeUp_Cheeks", 0);
			MakeUpUpdateNotifs();
		}
	}

	public void Lips()
	{
		if (lips.activeSelf)
		{
			NGUITools.SetActive(lips, false);
			PlayerPrefs.SetInt("Notifs_MakeUp_Lips", 0);
			MakeUpUpdateNotifs();
		}
	}

	public void Collars()
	{
		// Same pattern, feeding the dressing counter through DressingUpdateNotifs, which also
		// clears the island dressing flag.
		if (collars.activeSelf)
		{
			NGUITools.SetActive(collars, false);
			PlayerPrefs.SetInt("Notifs_Collars", 0);
			DressingUpdateNotifs();
		}
	}

	public void Costumes()
	{
		if (costumes.activeSelf)
		{
			NGUITools.SetActive(costumes, false);
			PlayerPrefs.SetInt("Notifs_Costumes", 0);
			DressingUpdateNotifs();
		}
	}

	public void Ears()
	{
		if (ears.activeSelf)
		{
			NGUITools.SetActive(ears, false);
			PlayerPrefs.SetInt("Notifs_Ears", 0);
			DressingUpdateNotifs();
		}
	}

	public void Eyes()
	{
		if (eyes.activeSelf)
		{
			NGUITools.SetActive(eyes, false);
			PlayerPrefs.SetInt("Notifs_Eyes", 0);
			DressingUpdateNotifs();
		}
	}

	public void Glasses()
	{
		if (glasses.activeSelf)
		{
			NGUITools.SetActive(glasses, false);
			PlayerPrefs.SetInt("Notifs_Glasses", 0);
			DressingUpdateNotifs();
		}
	}

	public void Hairs()
	{
		if (hairs.activeSelf)
		{
			NGUITools.SetActive(hairs, false);
			PlayerPrefs.SetInt("Notifs_Hairs", 0);
			DressingUpdateNotifs();
		}
	}

	public void Hats()
	{
		if (hats.activeSelf)
		{
			NGUITools.SetActive(hats, false);
			PlayerPrefs.SetInt("Notifs_Hats", 0);
			DressingUpdateNotifs();
		}
	}

	public void Outfits()
	{
		if (outfits.activeSelf)
		{
			NGUITools.SetActive(outfits, false);
			PlayerPrefs.SetInt("Notifs_Outfits", 0);
			DressingUpdateNotifs();
		}
	}

	public void Shoes()
	{
		if (shoes.activeSelf)
		{
			NGUITools.SetActive(shoes, false);
			PlayerPrefs.SetInt("Notifs_Shoes", 0);
			DressingUpdateNotifs();
		}
	}

	public void Skins()
	{
		if (skins.activeSelf)
		{
			NGUITools.SetActive(skins, false);
			PlayerPrefs.SetInt("Notifs_Skins", 0);
			DressingUpdateNotifs();
		}
	}
}
