/*
 * Turns the lamp object on while VisitorBarManager.isSleeping is set and off otherwise.
 */
using UnityEngine;

public class VisitorLamp : MonoBehaviour
{
	public GameObject lamp;

	public void LampOnOff()
	{
		if (VisitorBarManager.isSleeping)
		{
			NGUITools.SetActive(lamp, true);
		}
		else
		{
			 NGUITools.SetActive(lamp, false);
		}
	}
}
