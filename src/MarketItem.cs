/*
 * Tints every food sprite black when the market's current island pref is 0 and white otherwise. It
 * runs once in Awake, so MarketFood.islandOrder must be set before the item is created.
 */
using UnityEngine;

public class MarketItem : MonoBehaviour
{
	public UI2DSprite[] food;
	
	private void Awake()
	{
		if(PlayerPrefs.GetInt("Island" + MarketFood.islandOrder) == 0)
		{
            for (int i = 0; i < food.Length; i++)
            {
                food[i].color = Color.black;
            }
        }
        else
        {
            for (int i = 0; i < food.Length; i++)
            {
                food[i].color = Color.white;
            }
        }
	}
}
