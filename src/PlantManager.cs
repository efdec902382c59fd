/*
 * Runs one crop slot using a per-plant PlayerPrefs state. A value of 0 hides the row, 1 shows its
 * purchase button, 2 means growing and 3 means ready to collect. Purchase sets state 2 and starts
 * a one-second Timer that counts the shared Plant_Timer down, swaps growth steps and sets state 3
 * at zero. Collect adds food, returns the plant to state 1 and rebuilds the prefab. Create picks
 * which prefab to show, and PlantInit refreshes the menu rows.
 */
using UnityEngine;

public class PlantManager : MonoBehaviour
{
	/// <summary>
	/// Shown on the menu once TutoPlant is 1. Purchase later parses the label text back into the
	/// coin cost.
	/// </summary>
	public int pricePlant0;
	public int pricePlant1;
	public int pricePlant2;
	public int pricePlant3;
	public int pricePlant4;
	public int pricePlant5;

	public GameObject[] collectFood;
	public UILabel[] priceLabel;
	public GameObject[] noCoinsMenu;
	public Animation collectMenu;
	public TweenAlpha collectMenuBG;

	public GameObject plantParent;
	GameObject plantPrefab;
	/// <summary>
	/// Index of the plant that the timer, labels and collect act on; set by Create, PlantInit and
	/// the PlantN buttons.
	/// </summary>
	internal int plantOrder;

	public GameObject[] plants;
	public GameObject[] timers;
	public GameObject[] purchase;

	internal GameObject particle;
	public GameObject particleParent;
	public UILabel[] timerLabel;
	/// <summary>
	/// Seconds left, counted down in memory and written back to Plant_Timer every 20 ticks and on
	/// load.
	/// </summary>
	int timer;

	public PlantManager plantManagerGO;
	public static PlantManager plantManager;

	void Awake()
	{
		plantManager = plantManagerGO;
	}

	void Start()
	{
		Create();
	}

	public void Create()
	{
		// The first plant found in state 2 or 3 wins; if there is none, the code below falls back
		// to Plant_0 at step 1.
		for (int i = 0; i < Controller.islandCount; i++)
		{
			if (PlayerPrefs.GetInt("Plant" + i) == 2)
			{
				// Restores the saved countdown minus the time spent away, and saves it at once so a
				// short stay keeps that time. For example, 21600 - 3600 leaves 18000 seconds.
				timer = PlayerPrefs.GetInt("Plant_Timer") - (int)TimeCompare.timeDiff;
				PlayerPrefs.SetInt("Plant_Timer", timer);
				// Cancelling first keeps a repeated Create from running two countdowns at once.
				CancelInvoke("Timer");
				InvokeRepeating("Timer", 0, 1);

				plantOrder = i;
				plantPrefab = NGUITools.AddChild(plantParent, Resources.Load("Plants/Plant_" + i) as GameObject);

				// Step 1 is forced on during the tutorial because Timer changes nothing while the
				// tutorial runs.
				if (TutoManager.tuto.isTutoEnable)
				{
					NGUITools.SetActive(PlantItem.step1, true);
				}
				return;
			}
			else if (PlayerPrefs.GetInt("Plant" + i) == 3)
			{
				plantOrder = i;
				plantPrefab = NGUITools.AddChild(plantParent, Resources.Load("Plants/Plant_" + i) as GameObject);
				NGUITools.SetActive(PlantItem.step3, true);
				return;
			}
		}

		plantOrder = 0;
		plantPrefab = NGUITools.AddChild(plantParent, Resources.Load("Plants/Plant_0") as GameObject);
		NGUITools.SetActive(PlantItem.step1, true);
	}

	public void PlantInit()
	{
		if (PlayerPrefs.GetInt("TutoPlant") == 1)
		{
			priceLabel[0].text = pricePlant0.ToString();
			priceLabel[1].text = pricePlant1.ToString();
			priceLabel[2].text = pricePlant2.ToString();
			priceLabel[3].text = pricePlant3.ToString();
			priceLabel[4].text = pricePlant4.ToString();
			priceLabel[5].text = pricePlant5.ToString();

			IDManager.idManager.PlantsCheckMoney();
		}
		else
		{
			// Before the tutorial plant is done, only the first row's price shows the localized
			// free text.
			priceLabel[0].text = Localization.Get("Gratuit", true);
		}

		// State-1 rows show their purchase button, but a later state 2 or 3 row calls ResetAll,
		// which hides every panel again, leaving only that row's timer or collect panel.
		for (int i = 0; i < plants.Length; i++)
		{
			if (PlayerPrefs.GetInt("Plant" + i) == 3)
			{
				plantOrder = i;
				ResetAll();
				NGUITools.SetActive(collectFood[i], true);
				ActiveAnimation.Play(collectMenu, "Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
				collectMenuBG.PlayForward();
				collectMenuBG.ResetToBeginning();
				break;
			}
			else if (PlayerPrefs.GetInt("Plant" + i) == 2)
			{
				ResetAll();
				plantOrder = i;
				NGUITools.SetActive(timers[i], true);
				break;
			}
			else if (PlayerPrefs.GetInt("Plant" + i) == 1)
			{
				NGUITools.SetActive(timers[i], false);
				NGUITools.SetActive(purchase[i], true);
			}
			else
			{
				NGUITools.SetActive(plants[i], false);
			}
		}
	}

	void ResetAll()
	{
		for (int i = 0; i < plants.Length; i++)
		{
			// Only state-0 entries are hidden; the others stay visible with all their panels off.
			if (PlayerPrefs.GetInt("Plant" + i) == 0)
			{
				NGUITools.SetActive(plants[i], false);
			}

			NGUITools.SetActive(collectFood[i], false);
			NGUITools.SetActive(timers[i], false);
			NGUITools.SetActive(purchase[i], false);
		}
	}

	public void LoadParticle(string particleName)
	{
		// Keeps a single particle at a time; the food texture for the given name is set on
		// Custom.custom.food before spawning.
		if (particle == null)
		{
			Custom.custom.food.SetTexture("_MainTex", Resources.Load("Food/Textures/" + particleName, typeof(Texture2D)) as Texture2D);

			particle = NGUITools.AddChild(particleParent, Resources.Load("Particles/Particle - Plant") as GameObject);
		}
	}

	public void DestroyParticle()
	{
		if (particle != null)
		{
			NGUITools.Destroy(particle);
			particle = null;

			Resources.UnloadUnusedAssets();
		}
	}

	public void Collect()
	{
		TutoManager.tuto.EnableTutoSemer();

		LoadParticle("PlantFood" + plantOrder);
		Invoke("DestroyParticle", 1.0f);

		// Back to state 1 with 3 food added; for example, PlantFood2 at 4 becomes 7.
		PlayerPrefs.SetInt("Plant" + plantOrder, 1);
		PlayerPrefs.SetInt("PlantFood" + plantOrder, PlayerPrefs.GetInt("PlantFood" + plantOrder) + 3);

		for (int i = 0; i < plants.Length; i++)
		{
			// Every plant in state 1 or above gets its purchase button back.
			if (PlayerPrefs.GetInt("Plant" + i) >= 1)
			{
				NGUITools.SetActive(purchase[i], true);
			}
		}

		if (PlayerPrefs.GetInt("TutoPlant") == 1)
		{
			IDManager.idManager.PlantsCheckMoney();
		}
		else
		{
			priceLabel[0].text = Localization.Get("Gratuit", true);
		}

		// Rebuilds the prefab; with no plant growing or ready, Create falls back to Plant_0 at
		// step 1.
		Destroy();
		Create();

		// Timer keeps ticking each second but only decrements while Plant{plantOrder} is above 1.
		timer = 21600;
		CancelInvoke("Timer");
		InvokeRepeating("Timer", 0, 1);	
	}

	public void Plant0()
	{
		plantOrder = 0;
		Purchase();
	}

	public void Plant1()
	{
		plantOrder = 1;
		Purchase();
	}

	public void Plant2()
	{
		plantOrder	 = 2;
		Purchase();
	}

	public void Plant3()
	{
		plantOrder = 3;
		Purchase();
	}

	public void Plant4()
	{
		plantOrder = 4;
		Purchase();
	}

	public void Plant5()
	{
		plantOrder = 5;
		Purchase();
	}

	void Purchase()
	{
		PlayerPrefs.SetInt("plantsSowed", PlayerPrefs.GetInt("plantsSowed") + 1);

		Controller.Plants_Analytic(plantOrder);
		PlayerPrefs.SetInt("Plant" + plantOrder, 2);

		if (PlayerPrefs.GetInt("TutoPlant") == 1)
		{
			// The cost is read back from the row's label, so the label must hold digits; the free
			// text only appears when TutoPlant isn't 1, and that branch does not parse it.
			Loader.loader.coinsSubstract = int.Parse(priceLabel[plantOrder].text);
			Loader.loader.CoinsImmediate();
		}
		else
		{
			TutoManager.tuto.DisableTutoSemer();
		}

		// PlantInit now sees state 2 and shows this row's timer; Destroy and Create then swap in
		// this plant's prefab.
		PlantInit();
		Destroy();
		Create();

		// Saved after Create, which takes the time away off the countdown it finds.
		PlayerPrefs.SetInt("Plant_Timer", 21600);
		timer = 21600;
		CancelInvoke("Timer");
		InvokeRepeating("Timer", 0, 1);
	}

	void Destroy()
	{
		if (plantPrefab != null)
		{
			NGUITools.Destroy(plantPrefab);

			Resources.UnloadUnusedAssets();
		}
	}

	void Timer()
	{
		// Frozen during the tutorial: no countdown, no save and no step change.
		if (!TutoManager.tuto.isTutoEnable)
		{
			if (timer > 0)
			{
				if (PlayerPrefs.GetInt("Plant" + plantOrder) > 1)
				{
					timer--;
				}

				// Saving every 20 ticks keeps the stored value less than 20 seconds behind the
				// real countdown.
				if (timer % 20 == 0)
				{
					PlayerPrefs.SetInt("Plant_Timer", timer);
				}

				// With 10000 or more seconds left step 1 is shown; below that, step 1 is swapped
				// for step 2.
				if (timer >= 10000 && PlantItem.step3 != null && !PlantItem.step3.activeInHierarchy)
				{
					NGUITools.SetActive(PlantItem.step1, true);
				}
				else if (PlantItem.step2 != null && !PlantItem.step2.activeInHierarchy)
				{
					NGUITools.SetActive(PlantItem.step1, false);
					NGUITools.SetActive(PlantItem.step2, true);
				}

				System.TimeSpan timespan = System.TimeSpan.FromSeconds(timer);
				// For example, 3725 seconds shows as 01:02:05.
				string timerText = string.Format("{0:D2}:{1:D2}:{2:D2}", timespan.Hours, timespan.Minutes, timespan.Seconds);
				timerLabel[plantOrder].text = timerText;
			}
			else
			{
				// At zero the repeat is cancelled and the plant becomes state 3, ready to collect;
				// the reset to 21600 is in memory only.
				timer = 21600;
				CancelInvoke("Timer");

				if (PlantItem.step3 != null && !PlantItem.step3.activeInHierarchy)
				{
					NGUITools.SetActive(PlantItem.step2, false);
					NGUITools.SetActive(PlantItem.step3, true);
				}

				PlayerPrefs.SetInt("Plant" + plantOrder, 3);
			}
		}
	}
}
