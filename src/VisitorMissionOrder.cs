/*
 * Completing a mission adds one to AnimalsUnlocked, calls Controller.Animals_Funnel, then rewards
 * the mission numbered missionOrder.
 */
using UnityEngine;

public class VisitorMissionOrder : MonoBehaviour
{
	public int missionOrder;
	public void Mission ()
	{
		PlayerPrefs.SetInt("AnimalsUnlocked", PlayerPrefs.GetInt("AnimalsUnlocked")+1);
		Controller.Animals_Funnel();
		VisitorAnimalManager.animalManager.GiveMissionReward(missionOrder);
	}

}
