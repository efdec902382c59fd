/*
 * Lets the player preview and buy garden sky items, each a prefab loaded from Resources as
 * Garden/Sky/Sky_ plus an index. The static itemOrder chooses the item and indexes the parallel
 * arrays priceCoin, priceDiamond, levelRequired, levelBoost and islandRequired, which must all
 * cover every index in use. Purchase tests the island lock, level and currency, pays through
 * Loader and calls ItemPurchased, which writes ownership and the selection to PlayerPrefs and
 * calls Init to rebuild the prefab and the panel on Custom. Unlock charges the diamond price left
 * by OpenUnlockMenu or OpenNoCoinsMenu, so one of those must run first.
 */
using UnityEngine;

public class GardenSky : MonoBehaviour {

	/// <summary>
	/// Shared by every GardenSky because it is static; Init and ButtonOff set it, while Preview and
	/// Purchase act on whatever value it holds.
	/// </summary>
	public static  int  itemOrder;
	int 	itemInit;
	public GameObject 	Parent;
	GameObject 	Prefab;
	/// <summary>
	/// A negative entry is a gift, 0 means the item costs diamonds only, and a positive entry is
	/// its coin price.
	/// </summary>
	public int[]	priceCoin;
	public int[]	priceDiamond;
	/// <summary>
	/// Holds the diamond price from the last unlock or top-up menu; Unlock spends exactly this
	/// amount.
	/// </summary>
	int 	priceUnlock;
	public int[]	levelRequired;
	public float[]	levelBoost;
	/// <summary>
	/// 0 means the level requirement applies; any other value names the island whose PlayerPrefs
	/// key must be unlocked first.
	/// </summary>
	public int[]	islandRequired;

	/// <summary>
	/// Loads the saved sky only when none is spawned yet, and does not touch the panel, unlike
	/// Init.
	/// </summary>
	public void Create(){

		if ( Prefab == null ) Prefab 	= NGUITools.AddChild(Parent, Resources.Load( "Garden/Sky/Sky_"+ PlayerPrefs.GetInt("Custom_SkyInit")) as GameObject);

	}

	public void Init(){

		itemInit 		= PlayerPrefs.GetInt("Custom_SkyInit");
		itemOrder 		= itemInit;
		Destroy();
		Show();

	}

	public void Preview(){

		Destroy();
		Show();

	}

	public void Purchase(){

		if ( PlayerPrefs.GetInt("Custom_Sky"+itemOrder) != 1 ) {

			if ( islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island"+islandRequired[itemOrder]) == 0) {

				OpenUnlockMenu();
				return;

			}

			// Island items skip the level test once their island is open; otherwise the level
			// comes from parsing the label text.
			if( islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] ) {

				// Free items stop here after only setting IDManager.customName; no currency is
				// taken and no ownership flag is written.
				if( priceCoin[itemOrder] < 0 ){
					ItemFree();
					return;
				}

				if ( Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0){
					
					Custom.custom.completeCoins = true;
					OpenNoCoinsMenu();
					return;
					
				}
				
				if ( Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0 ) {

					Loader.loader.coinsSubstract = priceCoin[itemOrder];
					Loader.loader.CoinsImmediate();
					ItemPurchased();
					return;

				}

				// Only diamond-priced items get this far; short on diamonds, the call simply
				// returns without buying.
				if ( Loader.loader.diamonds >= priceDiamond[itemOrder] ) {

					Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
					Loader.loader.DiamondsImmediate();
					ItemPurchased();
					return;

				}

			} else {
				
				OpenUnlockMenu();
				return;
				
			}

		} else {

			ItemPurchased();

		}

	}

	/// <summary>
	/// After the top-up menu, completeCoins makes Unlock also subtract all current coins: 300 coins
	/// against 500 means 5 diamonds and the 300 coins are gone.
	/// </summary>
	public void Unlock() {
		
		if ( Loader.loader.diamonds >= priceUnlock ){
			
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();
			
			if ( Custom.custom.completeCoins == true ){
				
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
				
			}
			
		}
		
	}

	public void ButtonOff() {

		itemOrder = 0;
		ItemPurchased();

	}

	public void OpenUnlockMenu() {

		if( islandRequired[itemOrder] != 0 ){

			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
			return;

		}

		if ( priceCoin[itemOrder] != 0 ){

			// Unlock cost is 3% of the coin price plus 1, or 1.5 times the diamond price, cast
			// down: 500 coins gives 15 + 1 = 16, 15 diamonds gives 22.
			priceUnlock = (int)((priceCoin[itemOrder]*0.03f) + 1);

		} else {

			priceUnlock = (int)(priceDiamond[itemOrder]*1.5f);

		}
		
		IDManager.idManager.checkMoney = "UnlockCustom";

		NGUITools.SetActive(Custom.custom.unlockIsland, false);
		NGUITools.SetActive(Custom.custom.unlockLevel, true);
		
		if (Loader.loader.diamonds < priceUnlock){
			
			NGUITools.SetActive(Custom.custom.unlockNoDiamond, true);
			
		} else {
			
			NGUITools.SetActive(Custom.custom.unlockNoDiamond, false);
			
		}

		Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
		Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");

	}

	public void OpenNoCoinsMenu() {

		// Each 50 coins missing costs one diamond, plus one: 100 short gives (int)(2 + 1) = 3
		// diamonds.
		priceUnlock = (int)(((priceCoin[itemOrder]-Loader.loader.coins)/50f)+1);
		
		IDManager.idManager.checkMoney = "CompleteCustom";
		
		if (Loader.loader.diamonds < priceUnlock){
			
			NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
			
		} else {
			
			NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
			
		}
		
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");

	}

	public void ItemPurchased() {

		AnimationManager.animationManager.isDecoGarden = true;

		// First ownership only: logs analytics, counts homeDesigner and adds this item's boost to
		// the saved Level_Boost.
		if ( PlayerPrefs.GetInt("Custom_Sky"+itemOrder) == 0 ){

			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);

			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner")+1);

			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);

			if( levelBoost[itemOrder] != 0 ) {
				
				ActiveAnimation.Play(  Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward );
				
			}

		}

		PlayerPrefs.SetInt("Custom_Sky"+itemOrder, 1);
		// The selection is saved before Init, which reloads it into itemInit and itemOrder and
		// rebuilds the sky.
		PlayerPrefs.SetInt("Custom_SkyInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Sky"+itemOrder, 1);

		LevelManager.levelManager.GetBoostValue();
		Init();

	}

	void ItemFree(){
		
		IDManager.customName = "GardenSky";
		
	}

	public void Destroy() {
		
		NGUITools.Destroy(Prefab);
		Resources.UnloadUnusedAssets();

	}

	void Show () {

		// Spawns the sky for itemOrder, then sets the panel by ownership: buying controls for
		// unowned items, on or off buttons for owned ones.
		Prefab 			= NGUITools.AddChild(Parent, Resources.Load( "Garden/Sky/Sky_"+ itemOrder) as GameObject);

		if ( PlayerPrefs.GetInt("Custom_Sky"+itemOrder) == 0 ) {

			// Only one warning shows: gift first, then missing coins for a coin price, then
			// missing diamonds.
			if( priceCoin[itemOrder] < 0 ){

				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);

			} else if ( Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0) {

				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);

			} else if ( Loader.loader.diamonds < priceDiamond[itemOrder]) {

				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, true);
				NGUITools.SetActive(Custom.custom.customGift, false);

				IDManager.idManager.checkMoney = "GemsCustom";

			} else {

				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);

			}

			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive( Custom.custom.purchaseButton, true);

			if( levelBoost[itemOrder] != 0 ) {

				NGUITools.SetActive( Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();

			} else if (!Custom.custom.levelBoostAnimation.isPlaying) {
				// Hiding waits while the boost purchase animation still plays so it can finish.
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}

			if ( priceCoin[itemOrder] < 0 ){
				
				Custom.custom.priceLabel.text 	= Localization.Get("Gratuit", true );
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled  = false;
				Custom.custom.giftIcon.enabled  = true;
				Custom.custom.lockIcon.enabled  = false;
				
			} else if ( priceCoin[itemOrder] == 0 ){
				
				Custom.custom.priceLabel.text 	= priceDiamond[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled  = false;
				Custom.custom.giftIcon.enabled  = false;
				Custom.custom.lockIcon.enabled  = false;
				
			} else {

				Custom.custom.priceLabel.text 	= priceCoin[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled  = true;
				Custom.custom.giftIcon.enabled  = false;
				Custom.custom.lockIcon.enabled  = false;

			}

			if( islandRequired[itemOrder] != 0 ) {

				if( PlayerPrefs.GetInt("Island"+islandRequired[itemOrder] ) == 1 ){
					
					NGUITools.SetActive( Custom.custom.levelRequiredButton, false);

				} else {

					NGUITools.SetActive( Custom.custom.levelRequiredButton, true);

				}

				// The new badge shows only for accessible items whose Notifs_Sky flag is 1.
				if( PlayerPrefs.GetInt("Island"+islandRequired[itemOrder] ) == 1 && PlayerPrefs.GetInt("Notifs_Sky"+itemOrder) == 1 ){

					NGUITools.SetActive(Custom.custom.itemNew, true);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.itemNew, false);
					
				}

			} else {

				if ( int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]) {

					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
					
				} else {

					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();

				}

				if ( int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Sky"+itemOrder) == 1 ){
					
					NGUITools.SetActive(Custom.custom.itemNew, true);
					
				} else {
					
					NGUITools.SetActive(Custom.custom.itemNew, false);
					
				}

			}

			NGUITools.SetActive( Custom.custom.offButton, false);
			NGUITools.SetActive( Custom.custom.onButton, false);
			
			NGUITools.SetActive( Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.subscriptionIcon.enabled = false;

		} else {

			Custom.custom.subscriptionIcon.enabled = false;
			NGUITools.SetActive( Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.priceLabel.enabled = false;
			NGUITools.SetActive( Custom.custom.purchaseButton, false);
			NGUITools.SetActive(Custom.custom.itemNew, false);
			Custom.custom.diamondIcon.enabled = false;
			Custom.custom.coinIcon.enabled  = false;
			Custom.custom.giftIcon.enabled  = false;
			NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive(Custom.custom.customNoDiamond, false);
			NGUITools.SetActive(Custom.custom.customNoCoin, false);
			NGUITools.SetActive(Custom.custom.customGift, false);

			if( !Custom.custom.levelBoostAnimation.isPlaying ) NGUITools.SetActive( Custom.custom.levelBoostMenu, false);

			// On marks the saved non-zero sky, index 0 shows neither button, and other owned skies
			// show off.
			if ( itemOrder == itemInit && itemOrder != 0 ) {

				NGUITools.SetActive( Custom.custom.onButton, true);
				NGUITools.SetActive( Custom.custom.offButton, false);

			} else if ( itemOrder == 0){
			
				NGUITools.SetActive( Custom.custom.onButton, false);
				NGUITools.SetActive( Custom.custom.offButton, false);

			} else {
				
				NGUITools.SetActive( Custom.custom.onButton, false);
				NGUITools.SetActive( Custom.custom.offButton, true);

			}

		}

	}

}
