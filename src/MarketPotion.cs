/*
 * Runs the diamond-priced potion shop. Init writes the five prices into their labels, refreshes
 * the money check and loads the potion graphics. Each Buy method deducts its price, increments
 * that potion's PlayerPrefs count and the shared "buyer" counter, plays a particle and then
 * re-runs the money check.
 */
using UnityEngine;

public class MarketPotion : MonoBehaviour
{
	public GameObject prefabParent;
	private GameObject prefab;
	
	public int price1;
	public int price2;
	public int price3;
    public int price4;
    public int price5;

	public void Init()
	{
		Custom.custom.marketPotionPrice1.text = price1.ToString();
		Custom.custom.marketPotionPrice2.text = price2.ToString();
		Custom.custom.marketPotionPrice3.text = price3.ToString();
        Custom.custom.marketPotionPrice4.text = price4.ToString();
        Custom.custom.marketPotionPrice5.text = price5.ToString();
        // Runs after all five labels are written.
        IDManager.idManager.MarketPotionCheckMoney();
		Loader.loader.PotionsGraphics();
	}
	
	public void BuyPotionEnergy()
	{
		// Energy potions use price1 and particle slot 4; Food and All use price2 and price3 with
		// slots 5 and 6.
		Loader.loader.diamondsSubstract = price1;
		Loader.loader.DiamondsImmediate();
		PlayerPrefs.SetInt("PotionEnergy",PlayerPrefs.GetInt("PotionEnergy") + 1);
        PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);

        Custom.custom.LoadParticle(4, "PotionEnergy");
        IDManager.idManager.MarketPotionCheckMoney();
	}
	
	public void BuyPotionFood()
	{
		Loader.loader.diamondsSubstract = price2;
		Loader.loader.DiamondsImmediate();
		PlayerPrefs.SetInt("PotionFood",PlayerPrefs.GetInt("PotionFood") + 1);
        PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);

        Custom.custom.LoadParticle(5, "PotionFood");
        IDManager.idManager.MarketPotionCheckMoney();
	}
	
	public void BuyPotionAll()
	{
		Loader.loader.diamondsSubstract = price3;
		Loader.loader.DiamondsImmediate();
		PlayerPrefs.SetInt("PotionAll",PlayerPrefs.GetInt("PotionAll") + 1);
        PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);

        Custom.custom.LoadParticle(6, "PotionAll");
        IDManager.idManager.MarketPotionCheckMoney();
	}

    public void BuyPotionAdult()
    {
        // Adult is charged price5 with slot 7 and Baby price4 with slot 8, so marketPotionPrice4
        // shows the Baby price.
        Loader.loader.diamondsSubstract = price5;
        Loader.loader.DiamondsImmediate();
        PlayerPrefs.SetInt("PotionAdult", PlayerPrefs.GetInt("PotionAdult") + 1);
        PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);

        Custom.custom.LoadParticle(7, "PotionAdult");
        IDManager.idManager.MarketPotionCheckMoney();
    }

    public void BuyPotionBaby()
    {
        Loader.loader.diamondsSubstract = price4;
        Loader.loader.DiamondsImmediate();
        PlayerPrefs.SetInt("PotionBaby", PlayerPrefs.GetInt("PotionBaby") + 1);
        PlayerPrefs.SetInt("buyer", PlayerPrefs.GetInt("buyer") + 1);

        Custom.custom.LoadParticle(8, "PotionBaby");
        IDManager.idManager.MarketPotionCheckMoney();
    }
}
