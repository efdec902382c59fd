/*
 * Tracks which pets are unlocked and which one follows the player. It keeps a state per pet in
 * PlayerPrefs under "Animal"+index: 0 locked, 1 unlocked, 2 active. Spawned mission prefabs report
 * back through GiveMissionReward, MissionInit paints the mission menu from the saved states, and
 * the SelectAnimal buttons swap pets through Change. Each spawn of a pet calls
 * DressingAnimal.Change so the saved outfit is put on the new model.
 */
using UnityEngine;

public class AnimalManager : MonoBehaviour
{
	public GameObject animal;
	public GameObject animalButton;
	public GameObject animalParent;
	GameObject animalPrefab;
	GameObject missionPrefab;
	public GameObject[] missionParent;
	public GameObject[] missionsDone;
	public GameObject[] animalSelected;
	public GameObject[] missionsNotDone;
	public UISprite[] animalMissionIcon;
	public GameObject[] animalUnlockedIcon;
	public Animation missionDoneMenu;
	internal int animalOrder;
	
	public static AnimalManager animalManager;

	public AnimalManager animalManagerGO;
	
	void Awake()
	{
		animalManager = animalManagerGO;
	}

	void Start ()
	{
		Create();
	}

	public void Create()
	{
		// Until the pet tutorial is done no pet appears, the button is hidden and pet 1 is kept
		// locked. Afterwards the first index in state 2 is spawned; if none is in state 2, nothing
		// spawns and animalOrder keeps its value.
		if (PlayerPrefs.GetInt("TutoAnimal") != 0)
		{
			for (int i = 0; i < Controller.islandCount; i++)
			{
				if (PlayerPrefs.GetInt("Animal"+i) == 2)
				{
					animalPrefab = NGUITools.AddChild(animalParent, Resources.Load("Animal/Animal_"+i) as GameObject);
					animalOrder = i;
					DressingAnimal.dressingAnimal.Change();
					break;
				}
			}
		}
		else
		{
			NGUITools.SetActive(animalButton, false);
			PlayerPrefs.SetInt("Animal1", 0);
		}
	}

	public void MissionInit()
	{
		TutoManager.tuto.DisableTutoAnimalMenu();

		// Starts at 1 so that slot i of each array is pet i. The other arrays need at least as
		// many entries as missionsDone.
		for (int i = 1; i < missionsDone.Length; i++)
		{
			if (PlayerPrefs.GetInt("Animal"+i) >= 1)
			{
				NGUITools.SetActive(animalSelected[i], true);
				NGUITools.SetActive(missionsDone[i], true);
				NGUITools.SetActive(missionsNotDone[i], false);
				animalMissionIcon[i].color = Color.white;
			}
			else
			{
				animalMissionIcon[i].color = Color.black;
				NGUITools.SetActive(animalSelected[i], false);
				NGUITools.SetActive(missionsDone[i], false);
				NGUITools.SetActive(missionsNotDone[i], true);
			}

			// The active pet passed the first check too, so its select marker is hidden again and
			// its done sprite grayed, because it is already chosen.
			if (PlayerPrefs.GetInt("Animal"+i) == 2)
			{
				NGUITools.SetActive(animalSelected[i], false);
				missionsDone[i].GetComponent<UISprite>().color = Color.gray;
			}
		}
	}

	public void GiveMission1Reward()
	{
		NGUITools.SetActive(animalButton, true);
		animalPrefab = NGUITools.AddChild(animalParent, Resources.Load("Animal/Animal_1") as GameObject);
		animalOrder = 1;
		DressingAnimal.dressingAnimal.Change();
	}

	public void GiveMissionReward(int order)
	{
		Sound.sound.Bonus();

		DisableMissions();

		ActiveAnimation.Play(missionDoneMenu, "Screen_Scale", AnimationOrTween.Direction.Forward,
							 AnimationOrTween.EnableCondition.EnableThenPlay,
							 AnimationOrTween.DisableCondition.DoNotDisable);
		Loader.loader.FadeOut(1.0f);
		
		// Pet 1 becomes active at once and is spawned by GiveMission1Reward. Any other pet is only
		// unlocked and raises the pet notification flag.
		if (order == 1)
		{
			PlayerPrefs.SetInt("Animal"+order, 2);
			animalOrder = order;
		}
		else
		{
			PlayerPrefs.SetInt("Notifs_Animal", 1);
			PlayerPrefs.SetInt("Animal"+order, 1);
		}

		
		for (int i = 1; i < animalUnlockedIcon.Length; i++)
		{
			NGUITools.SetActive(animalUnlockedIcon[i], false);
		}
		NGUITools.SetActive(animalUnlockedIcon[order], true);
		
		Loader.loader.AnimalIconGraphics();
	}

	void Change(int order)
	{
		Controller.Animals_Analytic(order);

		NGUITools.Destroy(animalPrefab);
		Resources.UnloadUnusedAssets();
		
		// The old pet must drop to 1 and the new one be stored as 2 before Create, because Create
		// spawns the first index it finds in state 2. Example: going from pet 1 to pet 3 leaves
		// Animal1 = 1 and Animal3 = 2, and Create loads Animal_3.
		PlayerPrefs.SetInt("Animal"+animalOrder, 1);
		missionsDone[animalOrder].GetComponent<UISprite>().color = Color.white;
		NGUITools.SetActive(animalSelected[animalOrder], true);
		
		animalOrder = order;

		PlayerPrefs.SetInt("Animal"+animalOrder, 2);
		missionsDone[animalOrder].GetComponent<UISprite>().color = Color.gray;
		NGUITools.SetActive(animalSelected[animalOrder], false);

		Create();
		NGUITools.SetActive(animal, false);
	}

	public void SelectAnimal1()
	{
		Change(1);
	}

	public void SelectAnimal2()
	{
		Change(2);
	}
	
	public void SelectAnimal3()
	{
		Change(3);
	}

	public void SelectAnimal4()
	{
		Change(4);
	}

	public void SelectAnimal5()
	{
		Change(5);
	}

	public void EnableMission1()
	{
		// Clearing first keeps at most one mission prefab alive. Mission 1 needs pet 1 locked and
		// island 1 flagged 1, and it also starts the pet tutorial.
		DisableMissions();

		if (PlayerPrefs.GetInt("Animal1") == 0 && PlayerPrefs.GetInt("Island1") == 1)
		{
			Loader.loader.AnimalIconGraphics();
			missionPrefab = NGUITools.AddChild(missionParent[1], Resources.Load("Animal/Missions/Mission_1") as GameObject);
			TutoManager.tuto.EnableTutoAnimal();
		}
	}

	public void EnableMission2()
	{
		DisableMissions();

		// Later missions also need the tutorial finished (TutoAnimal 1).
		if (PlayerPrefs.GetInt("TutoAnimal") == 1 && PlayerPrefs.GetInt("Animal2") == 0 && PlayerPrefs.GetInt("Island2") == 1)
		{
			Loader.loader.AnimalIconGraphics();
			missionPrefab = NGUITools.AddChild(missionParent[2], Resources.Load("Animal/Missions/Mission_2") as GameObject);
		}
	}

	public void EnableMission4()
	{
		DisableMissions();

		if (PlayerPrefs.GetInt("TutoAnimal") == 1 && PlayerPrefs.GetInt("Animal4") == 0 && PlayerPrefs.GetInt("Island4") == 1)
		{
			Loader.loader.AnimalIconGraphics();
			missionPrefab = NGUITools.AddChild(missionParent[4], Resources.Load("Animal/Missions/Mission_4") as GameObject);
		}
	}

	public void EnableMission5()
	{
		DisableMissions();

		if (PlayerPrefs.GetInt("TutoAnimal") == 1 && PlayerPrefs.GetInt("Animal5") == 0 && PlayerPrefs.GetInt("Island5") == 1)
		{
			Loader.loader.AnimalIconGraphics();
			missionPrefab = NGUITools.AddChild(missionParent[5], Resources.Load("Animal/Missions/Mission_5") as GameObject);
		}
	}

	public void DisableMissions()
	{
		TutoManager.tuto.DisableTutoAnimal();

		if (missionPrefab != null)
		{
			NGUITools.Destroy(missionPrefab);
			Resources.UnloadUnusedAssets();
		}
	}
}
