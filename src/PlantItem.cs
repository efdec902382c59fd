/*
 * Publishes three step objects as statics in Awake for PlantManager to toggle; each new instance
 * overwrites them.
 */
using UnityEngine;

public class PlantItem : MonoBehaviour
{
	public GameObject step1GO;
	public GameObject step2GO;
	public GameObject step3GO;

	public static GameObject step1;
	public static GameObject step2;
	public static GameObject step3;

	void Awake()
	{
		step1 = step1GO;
		step2 = step2GO;
		step3 = step3GO;
	}
}
