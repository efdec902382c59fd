/*
 * Spawns the plant prefab numbered by the static random under visitorPlantParent, then shows one
 * of three growth steps at random.
 */
using UnityEngine;

public class VisitorPlantManager : MonoBehaviour
{
	public static int random;
	public GameObject visitorPlantParent;

	void Start()
	{
		Create();
	}

	public void Create()
	{
		NGUITools.AddChild(visitorPlantParent, Resources.Load("Plants/Plant_" + random) as GameObject);
		// Values 1-3 pick step1, step2 or step3 with equal chance; the step objects come from
		// PlantItem's static fields.
		switch (Random.Range(1, 4))
		{
			case 1:
				NGUITools.SetActive(PlantItem.step1, true);
				break;
			case 2:
				NGUITools.SetActive(PlantItem.step2, true);
				break;
			case 3:
				NGUITools.SetActive(PlantItem.step3, true);
				break;
		}
	}
}
