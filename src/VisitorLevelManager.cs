/*
 * Rolls the visitor's level once in Awake and shows it, and turns that level into a random boost
 * value shown with a plus sign.
 */
using UnityEngine;

public class VisitorLevelManager : MonoBehaviour
{
	public UILabel levelLabel, boostLabelGO;
	public static UILabel boostLabel;
	public static int currentLevel, boost;

	void Awake()
	{
		boostLabel = boostLabelGO;
		// Each failed coin flip moves to a higher band: half of visitors get 1-24, a quarter
		// 25-49, an eighth 50-74, a sixteenth 75-249, and the last sixteenth 1-9.
		if (Random.Range(0, 2) < 1)
		{
			currentLevel = Random.Range(1, 25);
		}
		else if (Random.Range(0, 2) < 1)
		{
			currentLevel = Random.Range(25, 50);
		}
		else if (Random.Range(0, 2) < 1)
		{
			currentLevel = Random.Range(50, 75);
		}
		else if (Random.Range(0, 2) < 1)
		{
			currentLevel = Random.Range(75, 250);
		}
		else
		{
			currentLevel = Random.Range(1, 10);
		}
		levelLabel.text = currentLevel.ToString();
	}

	public static void GetBoostValue()
	{
		// Bands rise with level, and int Random.Range excludes the top, so level 35 gives a boost
		// of 40-59, shown as, for example, +47.
		if (currentLevel < 5)
		{
			boost = Random.Range(0, 5);
		}
		else if (currentLevel < 10)
		{
			boost = Random.Range(5, 10);
		}
		else if (currentLevel < 20)
		{
			boost = Random.Range(10, 20);
		}
		else if (currentLevel < 30)
		{
			boost = Random.Range(20, 40);
		}
		else if (currentLevel < 40)
		{
			boost = Random.Range(40, 60);
		}
		else if (currentLevel < 50)
		{
			boost = Random.Range(60, 80);
		}
		else if (currentLevel < 60)
		{
			boost = Random.Range(80, 120);
		}
		else
		{
			boost = Random.Range(120, 150);
		}
		boostLabel.text = "+" + boost.ToString();
	}
}
