/*
 * Runs the food market page, which shows two food prices per island and pages through the islands
 * with wrap-around. The static islandOrder is shared with MarketItem, which tints food sprites by
 * that island's lock state. Food1 and Food2 only record a market name for IDManager. Food3 and
 * Food4 charge coins parsed from the price labels and increment per-island purchase counters.
 */
using UnityEngine;

public class MarketFood : MonoBehaviour
{
	/// <summary>
	/// Stays between 1 and Controller.islandCount - 1 while paging.
	/// </summary>
	public static int islandOrder;

	public GameObject prefabParent;
	private GameObject prefab;

	public int flowerPrice1;
	public int flowerPrice2;
	public int orientalPrice1;
	public int orientalPrice2;
    public int candiesPrice1;
    public int candiesPrice2;
    public int smileysPrice1;
	public int smileysPrice2;
	public int unicornPrice1;
	public int unicornPrice2;
	
	public static int coinPrice1;
	public static int coinPrice2;

	public void Init()
	{
		TutoManager.tuto.TutoMarketEnd();
		// Once the home has been created the market opens on island 1; otherwise it opens on the
		// current island.
		if(Custom.custom.isHomeCreated)
		{
			islandOrder = 1;
		}
		else
		{
			islandOrder = Controller.islandIndex;
		}
		Show();
	}
	
	public void Next()
	{
		Loader.loader.MarketIslandGraphicsDestroy();
		// Clamping and then wrapping keeps pages between 1 and islandCount - 1: with islandCount
		// 6, Next from 5 clamps to 6, which is at least 6, so it becomes 1.
		islandOrder = Mathf.Clamp(islandOrder + 1, 1, Controller.islandCount);
		if(islandOrder >= Controller.islandCount)
		{
			islandOrder = 1;
		}
		Show();
	}
	
	public void Previous()
	{
		Loader.loader.MarketIslandGraphicsDestroy();
		// With islandCount 6, Previous from 1 clamps to 0 and wraps to 5.
		islandOrder = Mathf.Clamp(islandOrder - 1, 0, Controller.islandCount);
		if(islandOrder <= 0)
		{
			islandOrder = Controller.islandCount - 1;
		}
		Show();
	}
	
	private void Show()
	{
		// Each page writes its own island's prices; island 0 (opened from the garden) has none and
		// leaves both labels as they are.
		switch(islandOrder)
		{
		case 1:
			Custom.custom.marketPrice1.text = flowerPrice1.ToString();
			Custom.custom.marketPrice2.text = flowerPrice2.ToString();
			break;
		case 2:
			Custom.custom.marketPrice1.text = orientalPrice1.ToString();
			Custom.custom.marketPrice2.text = orientalPrice2.ToString();
			break;
        case 3:
            Custom.custom.marketPrice1.text = candiesPrice1.ToString();
            Custom.custom.marketPrice2.text = candiesPrice2.ToString();
            break;
        case 4:
			Custom.custom.marketPrice1.text = smileysPrice1.ToString();
			Custom.custom.marketPrice2.text = smileysPrice2.ToString();
			break;
        case 5:
            Custom.custom.marketPrice1.text = unicornPrice1.ToString();
            Custom.custom.marketPrice2.text = unicornPrice2.ToString();
            break;
        }
		IDManager.idManager.MarketFoodCheckMoney();
		// The lock overlay shows unless the island's pref is exactly 1.
		if(PlayerPrefs.GetInt("Island" + islandOrder) == 1)
		{
			NGUITools.SetActive(Custom.custom.marketLocked,false);
		}
		else
		{
			NGUITools.SetActive(Custom.custom.marketLocked,true);
		}
		
		Loader.loader.MarketIslandGraphics();
	}
	
	public void Food1()
	{
		IDManager.marketName = "Island" + islandOrder + "Food1";
	}
	
	public void Food2()
	{
		IDManager.marketName = "Island" + islandOrder + "Food2";
	}

	/// <summary>
	/// The charge is parsed from the price label, which Show fills for the page's island.
	/// </summary>
	public void Food3()
    {
        Loader.loader.coinsSubstract = int.Parse(Custom.custom.marketPrice1.text);
        Loader.loader.CoinsImmediate();
        // Each island and food slot has its own "Island{n}Food3" counter, and "buyer" counts every
        // market purchase.
        PlayerPrefs.SetInt("Island" + islandOrder + "Food3", PlayerPrefs.GetInt("Island" + islandOrder + "Food3") + 1);
        PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);

        Custom.custom.DestroyParticle();
        // Food3 uses particle slot 2 and Food4 uses slot 3.
        Custom.custom.LoadParticle(2, "Island" + islandOrder + "Food3");
        IDManager.idManager.MarketFoodCheckMoney();
	}
	
	public void Food4()
    {
        Loader.loader.coinsSubstract = int.Parse(Custom.custom.marketPrice2.text);
        Loader.loader.CoinsImmediate();
        PlayerPrefs.SetInt("Island" + islandOrder + "Food4", PlayerPrefs.GetInt("Island" + islandOrder + "Food4") + 1);
        PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);

        Custom.custom.DestroyParticle();
        Custom.custom.LoadParticle(3, "Island" + islandOrder + "Food4");
        IDManager.idManager.MarketFoodCheckMoney();
	}

	public void OpenUnlockMenu()
	{
		IDManager.idManager.IslandCheckLock(islandOrder);
	}
}
