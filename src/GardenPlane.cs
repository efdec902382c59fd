/*
 * Lets the player preview and buy garden plane items, each a prefab loaded from Resources as
 * Garden/Plane/Plane_ plus an index. The static itemOrder picks the item and indexes the parallel
 * arrays priceCoin, priceDiamond, levelRequired, levelBoost and islandRequired, so each array
 * needs an entry for every index shown. Purchase checks the island lock, the level and the
 * player's coins and diamonds, pays through Loader and calls ItemPurchased, which saves ownership
 * and the selection in PlayerPrefs and then calls Init to rebuild the prefab and the shared panel
 * on Custom. Unlock charges the diamond price set by OpenUnlockMenu or OpenNoCoinsMenu, so one of
 * those must run first.
 */
using UnityEngine;

public class GardenPlane : MonoBehaviour {

	/// <summary>
	/// Static, so every GardenPlane shares it; Init resets it to the saved selection, ButtonOff
	/// sets it to 0, and Preview and Purchase use it as they find it.
	/// </summary>
	public static  int  itemOrder;
	int 	itemInit;
	public GameObject 	Parent;
	GameObject 	Prefab;
	/// <summary>
	/// Below zero marks a free gift item, zero marks an item priced only in diamonds, and above
	/// zero is the coin price.
	/// </summary>
	public int[]	priceCoin;
	public int[]	priceDiamond;
	/// <summary>
	/// Diamond price set by OpenUnlockMenu or OpenNoCoinsMenu and charged by Unlock; it stays 0
	/// until one of them runs.
	/// </summary>
	int 	priceUnlock;
	public int[]	levelRequired;
	public float[]	levelBoost;
	/// <summary>
	/// 0 gates the item by level instead; otherwise the item waits on the key Island plus this
	/// number, which Purchase treats as locked at 0 and Show as open at 1.
	/// </summary>
	public int[]	islandRequired;

	/// <summary>
	/// Spawns the saved plane only when no prefab exists, so repeated calls don't add copies; the
	/// panel is left as it is.
	/// </summary>
	public void Create(){

		if ( Prefab == null ) Prefab 	= NGUITools.AddChild(Parent, Resources.Load( "Garden/Plane/Plane_"+ PlayerPrefs.GetInt("Custom_PlaneInit")) as GameObject);

	}

	public void Init(){

		itemInit 		= PlayerPrefs.GetInt("Custom_PlaneInit");
		itemOrder 		= itemInit;
		Destroy();
		Show();

	}

	public void Preview(){

		Destroy();
		Show();

	}

	public void Purchase(){

		if ( PlayerPrefs.GetInt("Custom_Plane"+itemOrder) != 1 ) {

			if ( islandRequired[itemOrder] != 0 && PlayerPrefs.GetInt("Island"+islandRequired[itemOrder]) == 0) {

				OpenUnlockMenu();
				return;

			}

			// An item tied to an unlocked island skips the level check; the level is parsed from
			// the label text, so int.Parse throws if that text is not a whole number.
			if( islandRequired[itemOrder] != 0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] ) {

				// A gift only records this class name in IDManager.customName here; it is neither
				// charged nor marked owned on this path.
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

				// Reached only for items priced in diamonds; with too few diamonds the method ends
				// with no action.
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
	/// Charges whatever priceUnlock the last opened menu left and does nothing if diamonds fall
	/// short; after the top-up menu it also takes every remaining coin, so 300 coins against a
	/// price of 500 costs (200/50)+1 = 5 diamonds plus the 300 coins.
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

			// A coin price of 1000 gives (int)(30 + 1) = 31 diamonds; a diamond price of 20 gives
			// 30, with any fraction dropped by the cast.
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

		// The diamond cost is the coin shortfall over 50 plus 1, truncated: 230 short gives 4.6 +
		// 1 = 5.6, so 5 diamonds.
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

		// Analytics, the homeDesigner count and the boost run only the first time an item is
		// owned, because the flag is set to 1 below.
		if ( PlayerPrefs.GetInt("Custom_Plane"+itemOrder) == 0 ){

			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);

			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner")+1);

			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);

			if( levelBoost[itemOrder] != 0 ) {
				
				ActiveAnimation.Play(  Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward );
				
			}

		}

		PlayerPrefs.SetInt("Custom_Plane"+itemOrder, 1);
		// Saving the selection before Init matters: Init reads it back into itemInit and
		// itemOrder, and Show then sees the item as owned.
		PlayerPrefs.SetInt("Custom_PlaneInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Plane"+itemOrder, 1);

		LevelManager.levelManager.GetBoostValue();
		Init();

	}

	void ItemFree(){
		
		IDManager.customName = "GardenPlane";
		
	}

	public void Destroy() {
		
		NGUITools.Destroy(Prefab);
		Resources.UnloadUnusedAssets();

	}

	void Show () {

		// The unowned branch shows price, shortage warnings and requirements; the owned branch
		// hides the buying controls and picks the on or off button.
		Prefab 			= NGUITools.AddChild(Parent, Resources.Load( "Garden/Plane/Plane_"+ itemOrder) as GameObject);

		if ( PlayerPrefs.GetInt("Custom_Plane"+itemOrder) == 0 ) {

			// Warnings are chosen in order: gift, then too few coins for a coin price, then too
			// few diamonds for priceDiamond.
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

			} else if( !Custom.custom.levelBoostAnimation.isPlaying ) {

				// The boost menu is left alone while its purchase animation plays, so hiding it
				// doesn't cut the animation off.
				NGUITools.SetActive( Custom.custom.levelBoostMenu, false);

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

				if( PlayerPrefs.GetInt("Island"+islandRequired[itemOrder] ) == 1 && PlayerPrefs.GetInt("Notifs_Plane"+itemOrder) == 1 ){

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

				if ( int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Plane"+itemOrder) == 1 ){
					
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

			// The saved selection shows the on button, index 0 shows neither, and any other owned
			// item shows the off button.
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
