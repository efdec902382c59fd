/*
 * Completes mission missionOrder: grants its pet reward, adds one to the saved unlocked-pet count,
 * and for mission 1 also spawns pet 1.
 */
using UnityEngine;

public class MissionOrder : MonoBehaviour
{
	public int missionOrder;
	
	public void Mission()
	{
		AnimalManager.animalManager.GiveMissionReward(missionOrder);

		Sound.sound.Bonus();
		PlayerPrefs.SetInt("AnimalsUnlocked", PlayerPrefs.GetInt("AnimalsUnlocked") + 1);
		Controller.Animals_Funnel();

		if (missionOrder == 1)
		{
			AnimalManager.animalManager.GiveMission1Reward();
		}
	}
}
