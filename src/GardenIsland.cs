/*
 * Shows a garden prefab picked by index from Garden/Island, prices and gates it, and keeps
 * purchase and equip state in PlayerPrefs under "Custom_Island" keys. The static itemOrder selects
 * the entry in every per-item array, and itemInit is the equipped index saved in
 * "Custom_IslandInit". Purchase checks ownership, island or level gating and funds, then either
 * opens an unlock or shortfall menu or calls ItemPurchased. ItemPurchased marks the item owned and
 * equipped and calls Init, which rebuilds the view through Destroy and Show. Show instantiates the
 * prefab and sets the shared Custom panel's widgets for the item's state.
 */
using UnityEngine;

public class GardenIsland : MonoBehaviour {

	/// <summary>
	/// Current index into the arrays and the "Custom_Island" and "Notifs_Island" keys; static, so
	/// it can be set from outside before Preview.
	/// </summary>
	public static int itemOrder;
	/// <summary>
	/// Equipped index loaded by Init; Show uses it to tell the equipped item from other owned ones.
	/// </summary>
	int itemInit;
	public GameObject Parent;
	GameObject Prefab;
	/// <summary>
	/// Below zero means free, zero means diamonds only, and above zero is the coin price.
	/// </summary>
	public int[] priceCoin;
	public int[] priceDiamond;
	/// <summary>
	/// Last unlock offer in diamonds, filled by OpenUnlockMenu or OpenNoCoinsMenu and paid by
	/// Unlock; 0 until either runs.
	/// </summary>
	int priceUnlock;
	public int[] levelRequired;
	public float[] levelBoost;
	/// <summary>
	/// Nonzero entries name the island whose "Island" key must be 1, and levelRequired is then not
	/// consulted; zero falls back to the level gate.
	/// </summary>
	public int[] islandRequired;

	/// <summary>
	/// Does nothing if a prefab already exists; otherwise builds the saved item without touching
	/// itemOrder or the panel.
	/// </summary>
	public void Create(){
		if(Prefab == null)
			Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Island/Island_"+PlayerPrefs.GetInt("Custom_IslandInit")) as GameObject);
	}
	
	/// <summary>
	/// Replaces any previewed index with the equipped one, then clears the old prefab and redraws.
	/// </summary>
	public void Init(){		
		itemInit = PlayerPrefs.GetInt("Custom_IslandInit");
		itemOrder = itemInit;
		Destroy();
		Show();
	}

	/// <summary>
	/// Keeps the current itemOrder, so it shows an item that may not be equipped or owned.
	/// </summary>
	public void Preview(){		
		Destroy();
		Show();
	}

	public void Purchase(){
		if(PlayerPrefs.GetInt("Custom_Island" + itemOrder) != 1){ // Unlockable item
			// While the required island's flag is 0, the island unlock flow opens instead of any
			// payment.
			if(islandRequired[itemOrder]!=0 && PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 0){ // Island locked
				OpenUnlockMenu();
			}else{
				// int.Parse throws if the level label is not numeric. Island-gated items get here
				// only with their island unlocked and skip the level check.
				if(islandRequired[itemOrder]!=0 || int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]){ // Level good
					if(priceCoin[itemOrder] < 0){ // Free item
						// Only IDManager.customName is set for free items; no flag is saved and no
						// currency is spent.
						ItemFree();
					}else{ // Paid item
						// With priceCoin 0 both coin branches fail and the diamond price is used;
						// if diamonds are short as well, the call ends without effect.
						if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0){ // Not enough coins
							// Flags Unlock to subtract the remaining coins after the diamond
							// top-up.
							Custom.custom.completeCoins = true;
							OpenNoCoinsMenu();
						}else if(Loader.loader.coins >= priceCoin[itemOrder] && priceCoin[itemOrder] != 0){ // Enough coins
							Loader.loader.coinsSubstract = priceCoin[itemOrder];
							Loader.loader.CoinsImmediate();
							ItemPurchased();
						}else if(Loader.loader.diamonds >= priceDiamond[itemOrder]){ // Enough diamonds
							Loader.loader.diamondsSubstract = priceDiamond[itemOrder];
							Loader.loader.DiamondsImmediate();
							ItemPurchased();
						}
					}					
				}else{ // Level required
					OpenUnlockMenu();
				}
			}
		}else{
			// An owned item is re-equipped through ItemPurchased without re-adding its boost.
			ItemPurchased(); // Already purchased
		}
	}

	/// <summary>
	/// Pays priceUnlock in diamonds; for a coin shortfall offer the whole coin balance is also
	/// taken, so diamonds cover the missing part and coins the rest.
	/// </summary>
	public void Unlock(){
		if(Loader.loader.diamonds >= priceUnlock){
			Loader.loader.diamondsSubstract = priceUnlock;
			Loader.loader.DiamondsImmediate();
			ItemPurchased();
			if(Custom.custom.completeCoins){
				Custom.custom.completeCoins = false;
				Loader.loader.coinsSubstract = Loader.loader.coins;
				Loader.loader.CoinsImmediate();
			}
		}
	}

	/// <summary>
	/// Index 0 is the empty choice in Show; it gets saved as owned and equipped.
	/// </summary>
	public void ButtonOff(){
		itemOrder = 0;
		ItemPurchased();
	}
	
	public void OpenUnlockMenu(){
		// For an island gate IDManager and Custom take over and priceUnlock keeps its old value.
		if(islandRequired[itemOrder] != 0){ // Island locked -> open menu to unlock island
			IDManager.idManager.IslandCheckLock(Custom.custom.itemIsland);
			Custom.custom.ItemInit();
		}else{ // Level locked -> open menu to unlock level
			// Truncated level skip price: 250 coins gives (int)(7.5+1) = 8 diamonds, 15 diamonds
			// gives (int)(22.5) = 22.
			if(priceCoin[itemOrder] != 0){
				priceUnlock = (int)(priceCoin[itemOrder] * 0.03f + 1);
			}else{
				priceUnlock = (int)(priceDiamond[itemOrder] * 1.5f);
			}
			IDManager.idManager.checkMoney = "UnlockCustom";
			NGUITools.SetActive(Custom.custom.unlockIsland, false);
			NGUITools.SetActive(Custom.custom.unlockLevel, true);
			if(Loader.loader.diamonds < priceUnlock)
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, true);
			else
				NGUITools.SetActive(Custom.custom.unlockNoDiamond, false);
			// Reuses the required level Show wrote for this itemOrder, so Show must have run
			// first.
			Custom.custom.unlockMenuLevelRequiredLabel.text = Custom.custom.levelRequiredLabel.text;
			Custom.custom.unlockMenuPriceLabel.text = priceUnlock.ToString("#,##0");
		}
	}

	public void OpenNoCoinsMenu(){
		// Missing coins over 50 plus one, truncated: price 1000 with 300 coins gives 700/50+1 = 15
		// diamonds.
		priceUnlock = (int)((priceCoin[itemOrder]-Loader.loader.coins) / 50f + 1);
		IDManager.idManager.checkMoney = "CompleteCustom";
		if(Loader.loader.diamonds < priceUnlock)
			NGUITools.SetActive(Custom.custom.unlockNoCoins, true);
		else
			NGUITools.SetActive(Custom.custom.unlockNoCoins, false);
		Custom.custom.unlockMenuNoCoinsLabel.text = priceUnlock.ToString("#,##0");
	}

	public void ItemPurchased(){
		AnimationManager.animationManager.isDecoGarden = true;
		// First purchase only: while the flag is still 0 the analytics event fires, homeDesigner
		// increments and the boost is added once.
		if(PlayerPrefs.GetInt("Custom_Island" + itemOrder) == 0){ // Item not purchased -> boost
			Controller.Custom_Analytic(Custom.custom.itemCategory + itemOrder);
			PlayerPrefs.SetInt("homeDesigner", PlayerPrefs.GetInt("homeDesigner") + 1);
			// The saved boost is the manager's current value plus this item's; GetBoostValue runs
			// after the keys are written.
			PlayerPrefs.SetFloat("Level_Boost", LevelManager.levelManager.boost + levelBoost[itemOrder]);
			if(levelBoost[itemOrder] != 0){
				ActiveAnimation.Play(Custom.custom.levelBoostAnimation, "Boost_Purchase", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
			}
		}
		// Flags and equipped index must be written before Init reads "Custom_IslandInit" back.
		PlayerPrefs.SetInt("Custom_Island" + itemOrder, 1); // Item purchased
		PlayerPrefs.SetInt("Custom_IslandInit", itemOrder);
		PlayerPrefs.SetInt("Custom_Island" + itemOrder, 1); // Item purchased
		LevelManager.levelManager.GetBoostValue();
		Init();
	}

	void ItemFree(){
		IDManager.customName = "GardenIsland";
	}

	/// <summary>
	/// Unloading unreferenced assets after the destroy stops repeated previews from piling up
	/// loaded prefabs.
	/// </summary>
	public void Destroy(){
		NGUITools.Destroy(Prefab);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Relies on the caller having destroyed the previous prefab, as Init and Preview do.
	/// </summary>
	void Show(){
		Prefab = NGUITools.AddChild(Parent, Resources.Load("Garden/Island/Island_"+itemOrder) as GameObject);
		if(PlayerPrefs.GetInt("Custom_Island" + itemOrder) == 0){ // Item locked
			if(priceCoin[itemOrder] < 0){ // Item free
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, true);
			}else if(Loader.loader.coins < priceCoin[itemOrder] && priceCoin[itemOrder] != 0){ // Not enough coins
				NGUITools.SetActive(Custom.custom.customNoCoin, true);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}else if(Loader.loader.diamonds < priceDiamond[itemOrder]){ // Not enough diamonds
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, true);
				NGUITools.SetActive(Custom.custom.customGift, false);
				IDManager.idManager.checkMoney = "GemsCustom";
			}else{ // Enough money
				NGUITools.SetActive(Custom.custom.customNoCoin, false);
				NGUITools.SetActive(Custom.custom.customNoDiamond, false);
				NGUITools.SetActive(Custom.custom.customGift, false);
			}
			Custom.custom.priceLabel.enabled = true;
			NGUITools.SetActive(Custom.custom.purchaseButton, true); // Purchase
			if(levelBoost[itemOrder] != 0){
				NGUITools.SetActive(Custom.custom.levelBoostMenu, true);
				Custom.custom.levelBoostLabel.text = "+" + levelBoost[itemOrder].ToString();
			}else if(!Custom.custom.levelBoostAnimation.isPlaying){
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			}			
			if(priceCoin[itemOrder] < 0){
				// The free text comes from Localization under the key "Gratuit".
				Custom.custom.priceLabel.text = Localization.Get("Gratuit");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = true;
				Custom.custom.lockIcon.enabled = false;
			}else if(priceCoin[itemOrder] == 0){
				Custom.custom.priceLabel.text = priceDiamond[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = true;
				Custom.custom.coinIcon.enabled = false;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}else{
				Custom.custom.priceLabel.text = priceCoin[itemOrder].ToString("#,##0");
				Custom.custom.diamondIcon.enabled = false;
				Custom.custom.coinIcon.enabled = true;
				Custom.custom.giftIcon.enabled = false;
				Custom.custom.lockIcon.enabled = false;
			}
			// Island gate: the lock button mirrors the island flag, and the new marker needs the
			// island unlocked and "Notifs_Island" at 1.
			if(islandRequired[itemOrder] != 0){
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1){
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}else{
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
				}
				if(PlayerPrefs.GetInt("Island" + islandRequired[itemOrder]) == 1 && PlayerPrefs.GetInt("Notifs_Island" + itemOrder) == 1){
					NGUITools.SetActive(Custom.custom.itemNew, true);
				}else{
					NGUITools.SetActive(Custom.custom.itemNew, false);
				}
			}else{
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder]){ // Level good
					NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
				}else{ // Level required
					NGUITools.SetActive(Custom.custom.levelRequiredButton, true);
					// Only set while locked; OpenUnlockMenu copies this text into its own label.
					Custom.custom.levelRequiredLabel.text = levelRequired[itemOrder].ToString();
				}
				if(int.Parse(Loader.loader.levelCurrentLabel.text) >= levelRequired[itemOrder] && PlayerPrefs.GetInt("Notifs_Island" + itemOrder) == 1){
					NGUITools.SetActive(Custom.custom.itemNew, true);
				}else{
					NGUITools.SetActive(Custom.custom.itemNew, false);
				}
			}
			NGUITools.SetActive(Custom.custom.offButton, false);
			NGUITools.SetActive(Custom.custom.onButton, false);
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);
			Custom.custom.subscriptionIcon.enabled = false;
		}else{ // Item unlocked
			Custom.custom.subscriptionIcon.enabled = false;
			NGUITools.SetActive(Custom.custom.subscriptionRequiredButton, false);			
			Custom.custom.priceLabel.enabled = false;
			NGUITools.SetActive(Custom.custom.purchaseButton, false);
			NGUITools.SetActive(Custom.custom.itemNew, false);
			Custom.custom.diamondIcon.enabled = false;
			Custom.custom.coinIcon.enabled = false;
			Custom.custom.giftIcon.enabled = false;
			NGUITools.SetActive(Custom.custom.levelRequiredButton, false);
			NGUITools.SetActive(Custom.custom.customNoDiamond, false);
			NGUITools.SetActive(Custom.custom.customNoCoin, false);
			NGUITools.SetActive(Custom.custom.customGift, false);
			// Leaves the boost menu visible while the animation started by ItemPurchased plays,
			// since the redraw through Init follows right after it.
			if(!Custom.custom.levelBoostAnimation.isPlaying)
				NGUITools.SetActive(Custom.custom.levelBoostMenu, false);
			// Equipped nonzero items show the on button, index 0 shows neither, and other owned
			// items show the off button.
			if(itemOrder == itemInit && itemOrder != 0){ // Item equiped
				NGUITools.SetActive(Custom.custom.onButton, true);
				NGUITools.SetActive(Custom.custom.offButton, false);
			}else{ // Item not equiped
				if(itemOrder == 0){ // None item equiped
					NGUITools.SetActive(Custom.custom.onButton, false);
					NGUITools.SetActive(Custom.custom.offButton, false);
				}else{
					NGUITools.SetActive(Custom.custom.onButton, false);
					NGUITools.SetActive(Custom.custom.offButton, true);
				}				
			}
		}
	}
}
