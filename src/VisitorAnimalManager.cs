/*
 * Shows the third island's animal mission and its completion menu, and spawns a visitor animal
 * prefab picked by random. Start calls EnableMission3, which first removes any existing mission,
 * then adds one only when the PlayerPrefs flags and Controller.islandIndex all match.
 * GiveMissionReward saves the reward flag and removes the mission two seconds later, while
 * QuitReward releases the preview atlas.
 */
using UnityEngine;

public class VisitorAnimalManager : MonoBehaviour
{
	public GameObject animal;
	private GameObject missionPrefab;
	public GameObject missionParent;
	public GameObject visitorAnimalParent;
	internal int random;
	public Animation missionDoneMenu;
	private NGUIAtlas animalAtlas;

	public static VisitorAnimalManager animalManager;
	public VisitorAnimalManager animalManagerGO;
	void Awake ()
	{
		animalManager = animalManagerGO;
	}
	void Start ()
	{
		EnableMission3();
	}

	public void Create ()
	{
		// random picks the prefab, e.g. 2 loads Animal/Animal_2.
		NGUITools.AddChild(visitorAnimalParent, Resources.Load ("Animal/Animal_" + random) as GameObject);
	}

	public void GiveMissionReward (int order)
	{
		Invoke ("DisableMissions", 2f);
		ActiveAnimation.Play(missionDoneMenu ,"Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		// order is joined to the key, e.g. 3 sets Animal3, after which EnableMission3 no longer
		// adds the mission.
		PlayerPrefs.SetInt("Animal" + order, 1);
	}

	public void QuitReward () {

		if(animalAtlas != null)
		{
			animalAtlas.spriteMaterial = null;
			animalAtlas = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public void EnableMission3 ()
	{
		DisableMissions ();
		if(PlayerPrefs.GetInt("TutoAnimal")==1 && Controller.islandIndex == 3 && PlayerPrefs.GetInt("Animal3") == 0 && PlayerPrefs.GetInt("Island3") == 1)
		{
			animalAtlas = Resources.Load("Atlas/Preview/Animal", typeof(NGUIAtlas)) as NGUIAtlas;
			animalAtlas.spriteMaterial = Resources.Load("Atlas/Preview/Animal", typeof(Material)) as Material;
			missionPrefab = NGUITools.AddChild(missionParent, Resources.Load ("Animal/Missions/Mission_3") as GameObject);
		}
	}

	public void DisableMissions () {
		if(missionPrefab != null)
		{
			NGUITools.Destroy(missionPrefab);
			Resources.UnloadUnusedAssets();
		}
	}
}
