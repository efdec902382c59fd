/*
 * Runs a first-run tutorial as a chain of hint overlays. Each step shows a hint GameObject, and a
 * matching public Disable or Enable method, called elsewhere when the player acts, hides it,
 * blocks input through Loader.loader.disableInput, and schedules the next step by name with
 * Invoke. The isTutoEnable flag, read from the "Tuto" PlayerPrefs key in Awake, gates that main
 * chain. Start seeds the chain with full bars, level 1 and reset dirt timers, and TutorialEnd
 * writes "Tuto" as 1 and sets the bars to fixed lower values. The later hints (island, animal,
 * album, make-up, wheel, TV, market, plant) are each gated by their own PlayerPrefs flag, and the
 * static tuto gives other scripts one shared instance.
 */
using UnityEngine;

public class TutoManager : MonoBehaviour {

	public GameObject ageMenu;
	public Animation notifsMenu;

	public GameObject intro, bars;
	public GameObject[] TutoMenus;
	public Animation joyBar, foodBar, lifeBar, energyBar;

	public GameObject lamp;

	public GameObject tutoGiftBirth;
	public GameObject tutoCaresse;
	public GameObject tutoHouse;

	public GameObject tutoEat;

	public GameObject tutoTeeth;
	public GameObject tutoBrush;
	public GameObject tutoMenuQuit;

	public GameObject tutoDragBath, tutoSpongeBath, tutoShowerBath, tutoDragBathOut;
	public GameObject tutoLight;

	public GameObject tutoLevel;
	public GameObject tutoGarden;
	public GameObject tutoDragPlane;
	public GameObject tutoUnlockIsland;
	public GameObject tutoUnlock;
	public GameObject tutoDressing;
	public GameObject tutoDressingGarden;

	public GameObject tutoAnimal;
	public GameObject tutoAnimalMenu;
	public GameObject tutoAnimalDressing;
	public GameObject tutoAnimalCard;
	public GameObject tutoIslandCard;

	public GameObject tutoAlbumMakeUp;
	public GameObject tutoAlbum;
	public GameObject tutoNewStickers;
	public GameObject tutoDragSticker;
	public GameObject tutoStickerReward;
	public GameObject tutoMakeUp;

	public GameObject tutoTv;
	public GameObject tutoWheel;

	public GameObject tutoMarket;

	public GameObject tutoPlant;
	public GameObject tutoSemer;

	public GameObject tutoPurchase;

	public BonusManager bonus;

	public GameObject islandPurchaseMenu, animalDressingMenu;
	/// <summary>
	/// Holds the animal spawned in TutoAnimal so that TutoHouse can destroy it three seconds later.
	/// </summary>
	GameObject prefabAnimal;
	public GameObject parentAnimalIsland;

	/// <summary>
	/// Stays true while the main tutorial chain runs, and TutorialEnd clears it. Many handlers
	/// check it so they do nothing during normal play.
	/// </summary>
	internal bool isTutoEnable;
	/// <summary>
	/// OpenGiftBirth sets this, so the delayed EnableTutoGiftBirth no longer shows the gift hint
	/// once the step is open.
	/// </summary>
	bool isTutoGiftBirth;

	void Awake(){
		// The static is copied from the inspector field in Awake, so scripts that read
		// TutoManager.tuto in Start or later find it assigned.
		tuto = tutoGO;


		// A missing key reads as 0, so the tutorial runs on first launch. Any other value, such as
		// the 1 written by TutorialEnd, turns it off.
		if(PlayerPrefs.GetInt("Tuto") == 0){
			isTutoEnable = true;
		} else {
			isTutoEnable = false;
		}
	}

	void Start () {
		if(isTutoEnable){
			// Every tutorial menu starts hidden, and EnableMenu turns them all back on.
			for(int i = 0; i < TutoMenus.Length; i++){
				NGUITools.SetActive(TutoMenus[i], false);
			}

			// With "IsCoppa" at 0, the intro plays and AnimationEnd fires 10 seconds later. Any
			// other value skips the intro and opens the gift step at once.
			if(PlayerPrefs.GetInt("IsCoppa") == 0){
				Invoke("AnimationEnd", 10);

				AnimationManager.animationManager.DisableAnimationCollider();
				AnimationManager.animationManager.Intro();
				Loader.loader.IntroGraphics();

				NGUITools.SetActive(intro, true);
				NGUITools.SetActive(bars, false);
			} else {
				OpenGiftBirth();
			}

			// The bars start full at 1 so that each later step can drain one bar and refill it.
			BarManager.bar.foodNow = 1;
			BarManager.bar.energyNow = 1;
			BarManager.bar.lifeNow = 1;
			BarManager.bar.joyNow = 1;

			// The level values are written first and then read back, so LevelManager and the saved
			// keys agree on 1.
			PlayerPrefs.SetInt("Level", 1);
			PlayerPrefs.SetInt("BarLevel", 1);
			LevelManager.levelManager.currentLevel = PlayerPrefs.GetInt("Level");
			LevelManager.levelManager.levelProgress = PlayerPrefs.GetInt("BarLevel");

			PlayerPrefs.SetFloat("Dirt_Time", 0);
			PlayerPrefs.SetFloat("UpperTeethDirt_Time", 0);
			PlayerPrefs.SetFloat("LowerTeethDirt_Time", 0);
			// The three other dirt timers reset to 0 while this one gets 50000, and Init then
			// rebuilds the dirt state from these keys.
			PlayerPrefs.SetFloat("TeethLaserDirt_Time", 50000);
			DirtManager.dirt.Init();

			PlayerPrefs.SetInt("Island1Food1", 1);
		}
	}

	/// <summary>
	/// Invoked 10 seconds after Start. The "IsCoppa" check is repeated here because the key can
	/// change during that wait.
	/// </summary>
	void AnimationEnd() {
		if(PlayerPrefs.GetInt("IsCoppa") == 0){
			NGUITools.SetActive(ageMenu, true);
			Sound.sound.Achievement();
			AnimationManager.animationManager.CharacterPlacementIntro();
			NGUITools.SetActive(CharacterManager.characterManager.character, true);
		}
	}

	/// <summary>
	/// Acts only when "IsCoppa" is non-zero. An already active character means the intro ran, so
	/// the intro graphics and animations are torn down. Otherwise the character is simply shown.
	/// </summary>
	public void OpenGiftBirth () {
		if(PlayerPrefs.GetInt("IsCoppa") != 0){
			Controller.Intro_Funnel();
			NGUITools.SetActive(Loader.loader.disableInput, true);
			isTutoGiftBirth = true;
			NGUITools.SetActive(tutoGiftBirth, false);

			if(CharacterManager.characterManager.character.activeSelf){
				Loader.loader.FadeOut(1.5f);
				Loader.loader.IntroGraphicsDestroy();

				NGUITools.SetActive(intro, false);
				NGUITools.SetActive(bars, true);

				AnimationManager.animationManager.CharacterPlacementReset();
				AnimationManager.animationManager.ExitIntro();
				AnimationManager.animationManager.CharacterPlacementReset();

				AnimationManager.animationManager.EnableAnimationCollider();

				Sound.sound.Bonus();
			} else {
				NGUITools.SetActive(CharacterManager.characterManager.character, true);
			}

			// Both branches reach this point, so the garden is created and all four bars are
			// highlighted. The petting step follows one second later.
			Custom.custom.CreateGarden();

			NGUITools.SetActive(bars, true);
			ActiveAnimation.Play(joyBar, "Menu_Highlight", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			ActiveAnimation.Play(foodBar, "Menu_Highlight", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			ActiveAnimation.Play(lifeBar, "Menu_Highlight", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
			ActiveAnimation.Play(energyBar, "Menu_Highlight", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);

			Invoke("TutoCaresse", 1);
		}
	}

	public void TutoGiftBirth() {
		// If OpenGiftBirth runs within these 4 seconds, isTutoGiftBirth keeps the hint hidden.
		Invoke("EnableTutoGiftBirth", 4);
	}

	void EnableTutoGiftBirth() {
		if(!isTutoGiftBirth){
			NGUITools.SetActive(tutoGiftBirth, true);
		}
	}

	public void TutoCaresse() {
		// Drains joy by one unit and redraws the bar. The reverse highlight marks the joy bar, and
		// input is unblocked so the player can pet.
		BarManager.bar.substractJoy = 1;
		BarManager.bar.BarJoy();
		ActiveAnimation.Play(joyBar, "Menu_Highlight", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		NGUITools.SetActive(Loader.loader.disableInput, false);
		NGUITools.SetActive(tutoCaresse, true);
	}

	public void DisableTutoCaresse() {
		// Joy is refilled on every call while the tutorial runs. The chain advances only while the
		// petting hint is visible, which schedules TutoAnimal just once.
		if(isTutoEnable){
			BarManager.bar.addJoy = 1;
			BarManager.bar.BarJoy();

			if(tutoCaresse.activeSelf){
				Controller.TutoCuddle_Funnel();

				NGUITools.SetActive(tutoCaresse, false);
				NGUITools.SetActive(Loader.loader.disableInput, true);

				Invoke("TutoAnimal", 1);
			}
		}
	}

	void TutoAnimal() {
		Sound.sound.AnimalIntro();
		AnimationManager.animationManager.TutoAnimal(2);
		// Loads the tutorial animal from Resources under parentAnimalIsland. TutoHouse destroys it
		// three seconds later and then unloads unused assets.
		prefabAnimal = NGUITools.AddChild(parentAnimalIsland, Resources.Load("Animal/Tuto/TutoIsland") as GameObject);
		Invoke("TutoHouse", 3);
	}

	void TutoHouse() {
		NGUITools.SetActive(tutoHouse, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
		NGUITools.Destroy(prefabAnimal);
		Resources.UnloadUnusedAssets();
	}

	public void DisableTutoHouse() {
		// This is the same visible-hint guard, so a repeated call cannot schedule TutoEat twice.
		if(tutoHouse.activeSelf){

			Controller.TutoHouse_Funnel();

			NGUITools.SetActive(tutoHouse, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);

			AnimationManager.animationManager.TutoHungry(1);
			Invoke("TutoEat", 1);
		}
	}

	void TutoEat () {
		// Drains food so that the eating step has something to refill.
		BarManager.bar.substractFood = 1;
		BarManager.bar.BarFood();
		ActiveAnimation.Play(foodBar, "Menu_Highlight", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		NGUITools.SetActive(tutoEat, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void DisableTutoEat () {
		// The teeth notification and the food refill happen on every call, but the teeth step is
		// scheduled only while the eat hint is visible.
		NGUITools.SetActive(NotifsTeeth.notifs, true);
		BarManager.bar.addFood = 1;
		BarManager.bar.BarFood();
		if(tutoEat.activeSelf){
			NGUITools.SetActive(tutoEat, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);
			Invoke("TutoTeeth", 2.5f);
		}
	}

	public void TutoTeeth () {
		Controller.TutoEat_Funnel();

		// Drains life, which stays low until TutoDragBathOut refills it at the end of the bath
		// steps.
		BarManager.bar.substractLife = 1;
		BarManager.bar.BarLife();
		AnimationManager.animationManager.TutoTeeth();

		NGUITools.SetActive(tutoTeeth, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void DisableTutoTeeth () {
		// Teeth, brush and quit hints swap one for the next with no delay, and only while the
		// tutorial is active.
		if(isTutoEnable){
			NGUITools.SetActive(tutoTeeth, false);
			NGUITools.SetActive(tutoBrush, true);
		}
	}

	public void DisableTutoBrush () {
		if(isTutoEnable){
			NGUITools.SetActive(tutoBrush, false);
			NGUITools.SetActive(tutoMenuQuit, true);
		}
	}

	public void DisableTutoTeethQuit () {
		// Writes Dirt_Time as 50000 and reruns Init before the bath steps, because those steps
		// check DirtManager.dirt.isDirt.
		if(tutoMenuQuit.activeSelf){
			Controller.TutoTeeth_Funnel();

			NGUITools.SetActive(NotifsTeeth.notifs, false);
			PlayerPrefs.SetFloat("Dirt_Time", 50000);
			DirtManager.dirt.Init();

			NGUITools.SetActive(tutoMenuQuit, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);

			Invoke("TutoDragBath", 0.5f);
		}
	}

	public void TutoDragBath () {
		ActiveAnimation.Play(lifeBar, "Menu_Highlight", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		NGUITools.SetActive(tutoDragBath, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void EnableTutoSpongeBath () {
		// The bath is entered. The hint hides, input stays blocked for one second, and then the
		// sponge hint follows.
		if(isTutoEnable){
			NGUITools.SetActive(tutoDragBath, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);
			Invoke("TutoSpongeBath", 1);
		}
	}

	void TutoSpongeBath () {
		// Input is unblocked either way. A visible shower hint is swapped for the sponge hint. If
		// isDirt is false, no hint is shown at all.
		NGUITools.SetActive(Loader.loader.disableInput, false);
		if(tutoShowerBath.activeSelf && DirtManager.dirt.isDirt){
			NGUITools.SetActive(tutoSpongeBath, true);
			NGUITools.SetActive(tutoShowerBath, false);
		} else if(DirtManager.dirt.isDirt) {
			NGUITools.SetActive(tutoSpongeBath, true);
		}
	}

	public void DisableTutoSpongeBath () {
		// The sponge was used while its hint was visible, so the shower hint follows after 1.75
		// seconds.
		if(tutoSpongeBath.activeSelf){
			NGUITools.SetActive(Loader.loader.disableInput, true);
			Invoke("TutoShowerBath", 1.75f);
		}
	}

	/// <summary>
	/// Public so that it can also be called directly, and it always hides the sponge hint first.
	/// </summary>
	public void TutoShowerBath () {
		// If the pet is already clean, the shower hint is skipped; the wash's DisableTutoShowerBath
		// already leads on to the drag-out step.
		NGUITools.SetActive(tutoSpongeBath, false);
		if(DirtManager.dirt.isDirt){
			NGUITools.SetActive(Loader.loader.disableInput, false);
			NGUITools.SetActive(tutoShowerBath, true);
		}
	}

	public void DisableTutoShowerBath () {
		// Washing is done. The life refill and the drag-out hint follow two seconds later in
		// TutoDragBathOut.
		if(isTutoEnable){
			NGUITools.SetActive(tutoShowerBath, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);
			Invoke("TutoDragBathOut", 2);
		}
	}

	void TutoDragBathOut () {
		if(isTutoEnable){
			// Life is refilled only here, which closes the drain that TutoTeeth started.
			BarManager.bar.addLife = 1;
			BarManager.bar.BarLife();
			NGUITools.SetActive(tutoShowerBath, false);
			NGUITools.SetActive(tutoDragBathOut, true);
			NGUITools.SetActive(Loader.loader.disableInput, false);
		}
	}

	public void EnableTutoLight () {
		// Needs the drag-out hint to be visible, so the bath funnel event is sent only once.
		if(isTutoEnable && tutoDragBathOut.activeSelf){
			Controller.TutoBath_Funnel();

			NGUITools.SetActive(Loader.loader.disableInput, true);
			NGUITools.SetActive(tutoDragBathOut, false);
			Invoke("TutoLight", 2);
		}
	}

	void TutoLight () {
		// Drains energy so that the sleep step can refill it.
		AnimationManager.animationManager.TutoTired(1);
		ActiveAnimation.Play(energyBar, "Menu_Highlight", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		BarManager.bar.substractEnergy = 1;
		BarManager.bar.BarEnergy();
		NGUITools.SetActive(tutoLight, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void DisableTutoLight () {
		if(tutoLight.activeSelf){
			NGUITools.SetActive(Loader.loader.disableInput, true);
			// Marks the pet as sleeping and blocks input. After the 5-second sleep, TutorialEnd
			// wakes the pet.
			BarManager.bar.isSleeping = true;
			NGUITools.SetActive(tutoLight, false);
			AnimationManager.animationManager.TutoSleep();
			Invoke("TutorialEnd", 5);
		}
	}

	public void TutorialEnd () {
		// Public and unguarded, so it repeats these writes if called again. Writing "Tuto" as 1
		// keeps the tutorial from running on the next launch.
		NGUITools.SetActive(tutoLight, false);
		AnimationManager.animationManager.TutoAwake();
		BarManager.bar.isSleeping = false;
		BarManager.bar.addEnergy = 1;
		BarManager.bar.BarEnergy();
		Sound.sound.Bonus();

		AnimationManager.animationManager.EnableAnimationCollider();

		PlayerPrefs.SetInt("Tuto", 1);
		isTutoEnable = false;
		// Normal play starts from these fixed fractions, for example food at 0.5 and life at 0.33.
		BarManager.bar.foodNow = 0.5f;
		BarManager.bar.energyNow = 0.75f;
		BarManager.bar.lifeNow = 0.33f;
		BarManager.bar.joyNow = 0.75f;
		// Dirt_Time is reset and isDirt is cleared before Init, so the pet starts clean. The four
		// Bar calls then redraw the new values.
		PlayerPrefs.SetFloat("Dirt_Time", 0);
		DirtManager.dirt.isDirt = false;
		DirtManager.dirt.Init();
		PlayerPrefs.SetInt("Island1Food1", 1);

		BarManager.bar.BarFood();
		BarManager.bar.BarLife();
		BarManager.bar.BarJoy();
		BarManager.bar.BarEnergy();


		NGUITools.SetActive(bars, true);

		LevelUp();
	}

	public void EnableMenu(){
		// Reads lamp through the static tuto, which Awake points at tutoGO.
		NGUITools.SetActive(tuto.lamp, false);
		for(int i = 0; i < TutoMenus.Length; i++){
			NGUITools.SetActive(TutoMenus[i], true);
		}
	}

	public void EnableTutoLevel() {
		NGUITools.SetActive(tutoLevel, true);
	}

	public void TutoGarden() {
		// Runs only until TutoIsland is set. If the garden does not exist yet, the garden hint is
		// shown. Otherwise the flow skips straight to the plane hint.
		if(PlayerPrefs.GetInt("TutoIsland") == 0){
			if(!Custom.custom.isGardenCreated){
				NGUITools.SetActive(tutoLevel, false);
				NGUITools.SetActive(tutoGarden, true);
			} else {
				NGUITools.SetActive(tutoLevel, false);
				TutoDragPlane();
			}
		}
	}



	public void TutoDragPlane() {
		// Also needs the main tutorial to be over, so calling it during that chain does nothing.
		if(PlayerPrefs.GetInt("TutoIsland") == 0 && !isTutoEnable) {
			NGUITools.SetActive(tutoGarden, false);
			NGUITools.SetActive(tutoDragPlane, true);
		}
	}

	public void DisableTutoPlane() {
		if(tutoDragPlane.activeSelf){
			NGUITools.SetActive(tutoDragPlane, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);
			Invoke("TutoIslandUnlock", 1.5f);
		}
	}

	void TutoIslandUnlock() {
		NGUITools.SetActive(Loader.loader.disableInput, false);
		NGUITools.SetActive(tutoUnlockIsland, true);
	}

	public void EnableTutoUnlock(){
		// Opens the island purchase menu, and the unlock hint follows one second later.
		if(tutoUnlockIsland.activeSelf){
			NGUITools.SetActive(islandPurchaseMenu, true);
			NGUITools.SetActive(tutoUnlockIsland, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);
			Invoke("TutoUnlock", 1);
		}
	}

	void TutoUnlock() {
		NGUITools.SetActive(tutoUnlock, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void DisableTutoUnlock() {
		// Advances only when Controller.islandIndex is 1. Writing TutoIsland as 1 stops TutoGarden
		// and TutoDragPlane from ever showing again.
		if(Controller.islandIndex == 1){
			NGUITools.SetActive(Loader.loader.disableInput, true);
			NGUITools.SetActive(islandPurchaseMenu, false);
			PlayerPrefs.SetInt("TutoIsland", 1);
			NGUITools.SetActive(tutoUnlock, false);
			Invoke("EnableTutoDressing", 6);
		}
	}

	public void EnableTutoDressing() {
		// Shown until TutoDressing is written, which happens when the player dismisses the hint.
		if(PlayerPrefs.GetInt("TutoDressing") == 0){
			NGUITools.SetActive(tutoDressing, true);
			NGUITools.SetActive(Loader.loader.disableInput, false);
		}
	}

	public void DisableTutoDressing() {
		if(PlayerPrefs.GetInt("TutoDressing") == 0){
			Controller.TutoIsland_Funnel();

			PlayerPrefs.SetInt("TutoDressing", 1);
			NGUITools.SetActive(tutoDressing, false);
		}
	}

	public void EnableTutoAnimal() {
		NGUITools.SetActive(tutoAnimal, true);
		// The hint hides itself after 4 seconds. If it was already hidden, the activeSelf check
		// makes the timed call do nothing.
		Invoke("DisableTutoAnimal", 4);
	}

	public void DisableTutoAnimal() {
		if(tutoAnimal.activeSelf){
			NGUITools.SetActive(tutoAnimal, false);
		}
	}

	public void EnableTutoAnimalMenu() {
		// The chain runs menu, then dressing after 0.75 s, then card after 0.75 s, then island
		// card after 1.5 s. TutoAnimal is written only at the last step, so leaving earlier shows
		// the menu hint again.
		if(PlayerPrefs.GetInt("TutoAnimal") == 0){
			NGUITools.SetActive(tutoAnimal, false);
			NGUITools.SetActive(tutoAnimalMenu, true);
		}
	}

	public void DisableTutoAnimalMenu() {
		if(PlayerPrefs.GetInt("TutoAnimal") == 0){
			NGUITools.SetActive(Loader.loader.disableInput, true);
			NGUITools.SetActive(tutoAnimalMenu, false);
			Invoke("EnableTutoAnimalDressing", 0.75f);
		}
	}

	void EnableTutoAnimalDressing() {
		NGUITools.SetActive(tutoAnimalDressing, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void DisableTutoAnimalDressing() {
		// Has no guard, so each call reopens the dressing menu and schedules the card hint again.
		NGUITools.SetActive(Loader.loader.disableInput, true);
		NGUITools.SetActive(animalDressingMenu, true);
		NGUITools.SetActive(tutoAnimalDressing, false);
		Invoke("EnableTutoAnimalCard", 0.75f);
	}

	void EnableTutoAnimalCard() {
		NGUITools.SetActive(tutoAnimalCard, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void DisableTutoAnimalCard() {
		if(tutoAnimalCard.activeSelf){
			NGUITools.SetActive(tutoAnimalCard, false);
			NGUITools.SetActive(animalDressingMenu, false);
			NGUITools.SetActive(Loader.loader.disableInput, true);
			// CardIsland1 is written as 4 before the island card hint appears.
			PlayerPrefs.SetInt("CardIsland1", 4);
			Invoke("EnableTutoIslandCard", 1.5f);
		}
	}

	void EnableTutoIslandCard() {
		NGUITools.SetActive(tutoIslandCard, true);
		NGUITools.SetActive(Loader.loader.disableInput, false);
	}

	public void DisableTutoIslandCard() {
		if(tutoIslandCard.activeSelf){
			PlayerPrefs.SetInt("TutoAnimal", 1);
			NGUITools.SetActive(tutoIslandCard, false);
		}
	}

	public void TutoAlbumMakeUp() {
		// Gated by TutoAlbum. Input stays blocked for 0.5 seconds before the make-up hint shows.
		if(PlayerPrefs.GetInt("TutoAlbum") == 0){
			NGUITools.SetActive(Loader.loader.disableInput, true);
			Invoke("EnableTutoAlbumMakeUp", 0.5f);
		}
	}

	public void EnableTutoAlbumMakeUp() {
		NGUITools.SetActive(Loader.loader.disableInput, false);
		NGUITools.SetActive(tutoAlbumMakeUp, true);
	}

	public void EnableTutoAlbum() {
		// Swaps the make-up hint for the album hint, which hides itself after 3 seconds.
		if(tutoAlbumMakeUp.activeSelf){
			NGUITools.SetActive(tutoAlbumMakeUp, false);
			NGUITools.SetActive(tutoAlbum, true);
			Invoke("DisableTutoAlbum", 3);
		}
	}

	public void DisableTutoAlbum() {
		NGUITools.SetActive(tutoAlbum, false);
	}

	public void EnableTutoDragSticker() {
		if(PlayerPrefs.GetInt("TutoAlbum") == 0){
			NGUITools.SetActive(tutoDragSticker, true);
		}
	}

	public void DisableTutoDragStickerQuit() {
		// Leaving without dragging hides the hint and unblocks input without any reward.
		// DisableTutoDragSticker instead blocks input and schedules the reward.
		if(PlayerPrefs.GetInt("TutoAlbum") == 0){
			NGUITools.SetActive(Loader.loader.disableInput, false);
			NGUITools.SetActive(tutoDragSticker, false);
		}
	}

	public void DisableTutoDragSticker() {
		if(PlayerPrefs.GetInt("TutoAlbum") == 0){
			NGUITools.SetActive(Loader.loader.disableInput, true);
			NGUITools.SetActive(tutoDragSticker, false);
			Invoke("EnableTutoStickerReward", 2);
		}
	}

	void EnableTutoStickerReward() {
		// TutoAlbum is written here, so the sticker hints end even if no reward hint is shown.
		PlayerPrefs.SetInt("TutoAlbum", 1);
		NGUITools.SetActive(Loader.loader.disableInput, false);

		if(PlayerPrefs.GetInt("TutoMakeUp") == 0){
			NGUITools.SetActive(tutoStickerReward, true);
		}
	}

	public void DisableTutoStickerReward() {
		if(PlayerPrefs.GetInt("TutoMakeUp") == 0){
			// Hides the bonus menu and zeroes its scale, then shows tutoTeeth, which
			// EnableTutoMakeUp hides again.
			NGUITools.SetActive(AlbumManager.stickers.bonusMenu.gameObject, false);
			AlbumManager.stickers.bonusMenu.transform.localScale = Vector3.zero;
			NGUITools.SetActive(tutoStickerReward, false);
			NGUITools.SetActive(tutoTeeth, true);
		}
	}

	public void EnableTutoMakeUp() {
		// Needs TutoMakeUp to be 0 and the main tutorial to be over. The make-up hint hides itself
		// after 2.5 seconds.
		if(PlayerPrefs.GetInt("TutoMakeUp") == 0 && !isTutoEnable){
			NGUITools.SetActive(tutoTeeth, false);
			NGUITools.SetActive(tutoMakeUp, true);
			Invoke("DisableTutoMakeUp", 2.5f);
		}
	}

	public void DisableTutoMakeUp() {
		NGUITools.SetActive(tutoMakeUp, false);
	}

	public void TutoMakeUpEnd() {
		// The flag is kept apart from hiding the hint, so the hint can show again until this is
		// called.
		PlayerPrefs.SetInt("TutoMakeUp", 1);
	}

	public void EnableTutoWheel() {
		// Reaching the wheel writes TutoTv as 1 unconditionally, so the TV hint no longer appears
		// afterwards.
		PlayerPrefs.SetInt("TutoTv", 1);

		if(PlayerPrefs.GetInt("TutoWheel") == 0){
			NGUITools.SetActive(tutoWheel, true);
			Invoke("DisableTutoWheel", 2.5f);
		}
	}

	public void DisableTutoWheel() {
		NGUITools.SetActive(tutoWheel, false);
	}

	public void TutoWheelEnd() {
		PlayerPrefs.SetInt("TutoWheel", 1);
	}

	public void EnableTutoTv() {
		// Needs the main tutorial over, the animal hints done, the TV hint unseen, joy below 0.25,
		// and the market hint hidden. For example, joy at 0.2 shows the hint but 0.25 does not.
		if(!isTutoEnable && PlayerPrefs.GetInt("TutoAnimal") == 1 && PlayerPrefs.GetInt("TutoTv") == 0 && BarManager.bar.joyNow < 0.25f && !tutoMarket.activeSelf){
			NGUITools.SetActive(tutoTv, true);
			Invoke("DisableTutoTv", 2.5f);
		}
	}

	void DisableTutoTv() {
		NGUITools.SetActive(tutoTv, false);
	}

	public void EnableTutoPurchase() {
		// TutoPurchase is written when the hint hides itself after 3.5 seconds, so it shows only
		// once even without player action.
		if(!isTutoEnable && PlayerPrefs.GetInt("TutoPurchase") == 0){
			NGUITools.SetActive(tutoPurchase, true);
			Invoke("DisableTutoPurchase", 3.5f);
		}
	}

	void DisableTutoPurchase() {
		PlayerPrefs.SetInt("TutoPurchase", 1);
		NGUITools.SetActive(tutoPurchase, false);
	}

	public void EnableTutoMarket() {
		// Mirrors EnableTutoTv, using food and the TV hint's visibility so the two hints are not
		// shown together.
		if(!isTutoEnable && PlayerPrefs.GetInt("TutoAnimal") == 1 && PlayerPrefs.GetInt("TutoMarket") == 0 && BarManager.bar.foodNow < 0.25f && !tutoTv.activeSelf){
			NGUITools.SetActive(tutoMarket, true);
			Invoke("DisableTutoMarket", 2.5f);
		}
	}

	void DisableTutoMarket() {
		NGUITools.SetActive(tutoMarket, false);
	}

	public void TutoMarketEnd() {
		PlayerPrefs.SetInt("TutoMarket", 1);
	}

	public void EnableTutoNewStickers() {
		NGUITools.SetActive(tutoNewStickers, true);
		Invoke("DisableTutoNewStickers", 5);
	}

	public void DisableTutoNewStickers() {
		NGUITools.SetActive(tutoNewStickers, false);
	}

	public void EnableTutoPlant () {
		// Builds the key from plantOrder, so plantOrder 2 reads "Plant2", and the hint shows only
		// when that value is 3.
		if(!isTutoEnable && PlayerPrefs.GetInt("TutoPlant") == 0 && PlayerPrefs.GetInt("Plant" + PlantManager.plantManager.plantOrder) == 3){
			NGUITools.SetActive(tutoPlant, true);
			Invoke("DisableTutoPlant", 5);
		}
	}

	void DisableTutoPlant () {
		NGUITools.SetActive(tutoPlant, false);
	}

	public void EnableTutoSemer () {
		// Shown until DisableTutoSemer writes TutoPlant, which also stops EnableTutoPlant.
		if(PlayerPrefs.GetInt("TutoPlant") == 0){
			NGUITools.SetActive(tutoSemer, true);
		}
	}

	public void DisableTutoSemer () {
		NGUITools.SetActive(tutoSemer, false);
		PlayerPrefs.SetInt("TutoPlant", 1);
	}

	void LevelUp () {
		// Sets addLevel to 210, lets BarLevel apply it, then calls StopUpdateLevelBar.
		LevelManager.levelManager.addLevel = 210;
		LevelManager.levelManager.BarLevel();
		LevelManager.levelManager.StopUpdateLevelBar();
	}

	public void NotifsMenu () {
		// The prompt plays only until TutoNotifications is written, which both NotifsYes and
		// NotifsNo do.
		if(PlayerPrefs.GetInt("TutoNotifications") == 0){
			Sound.sound.Achievement();
			ActiveAnimation.Play(notifsMenu, "Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		}
	}

	public void NotifsYes (){
		// Differs from NotifsNo only in the stored choice and the Controller.Notifs call. Both
		// restart the bonus as a new day when bonusDay is 0.
		PlayerPrefs.SetInt("Notifications", 1);
		PlayerPrefs.SetInt("TutoNotifications", 1);
		Controller.Notifs();
		if(BonusManager.bonusManager.bonusDay == 0){
			TimeCompare.newDay = true;
			BonusManager.bonusManager.Start();
		}
	}

	public void NotifsNo (){
		PlayerPrefs.SetInt("Notifications", 0);
		PlayerPrefs.SetInt("TutoNotifications", 1);
		if(BonusManager.bonusManager.bonusDay == 0){
			TimeCompare.newDay = true;
			BonusManager.bonusManager.Start();
		}
	}

	/// <summary>
	/// Assigned in Awake from tutoGO.
	/// </summary>
	public static TutoManager tuto;

	public  TutoManager tutoGO;

	internal bool isDirt = true;
}
