/*
 * Holds the visitor's need levels as static values shared across managers, rolls a fresh set on
 * Init, then decides whether the visitor starts asleep.
 */
using UnityEngine;

public class VisitorBarManager : MonoBehaviour
{
	public static float joyNow, foodNow, lifeNow, energyNow;
	public static bool isSleeping;

	public void Init()
	{
		// Picks one of four equally likely profiles: medium-high, anything, low or high. Food can
		// reach 1.2 while the others stop at 1, and float Random.Range includes both ends.
		switch (Random.Range(0, 4))
		{
			case 0:
				foodNow = Random.Range(0.5f, 1.2f);
				joyNow = Random.Range(0.5f, 1f);
				energyNow = Random.Range(0.5f, 1f);
				lifeNow = Random.Range(0.5f, 1f);
				break;
			case 1:
				foodNow = Random.Range(0f, 1.2f);
				joyNow = Random.Range(0f, 1f);
				energyNow = Random.Range(0f, 1f);
				lifeNow = Random.Range(0f, 1f);
				break;
			case 2:
				foodNow = Random.Range(0f, 0.5f);
				joyNow = Random.Range(0f, 0.5f);
				energyNow = Random.Range(0f, 0.5f);
				lifeNow = Random.Range(0f, 0.5f);
				break;
			case 3:
				foodNow = Random.Range(0.75f, 1.2f);
				joyNow = Random.Range(0.75f, 1f);
				energyNow = Random.Range(0.75f, 1f);
				lifeNow = Random.Range(0.75f, 1f);
				break;
		}
		isSleeping = false;
		// One visit in ten starts asleep, and that path skips the NO_GIFT reset.
		if (Random.Range(0, 10) == 0)
		{
			isSleeping = true;
			VisitorAnimationManager.animationManager.SleepEntry();
			return;
		}
		VisitorAnimationManager.animationManager.NoGift();
	}
}
