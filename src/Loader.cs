/*
 * Acts as the hub MonoBehaviour of a menu scene. It restores the mute setting, frame rate and the
 * three currency balances from PlayerPrefs, drives a full-screen fade and a timed input blocker,
 * and opens screens by sending OnClick to UIButtons assigned in the inspector. It also builds and
 * tears down each screen's artwork on demand: a prefab loaded from Resources is added under its
 * parent, or an NGUI atlas is given its material. Each matching Destroy method removes that object
 * or detaches the material, then calls Resources.UnloadUnusedAssets so memory drops between
 * screens. The static Loader.loader, set in Awake, is how other scripts reach these calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour
{
	/// <summary>
	/// Runs before Start, so the static reference and global flags are in place before other
	/// scripts' Start methods use them.
	/// </summary>
	private void Awake()
	{
		Controller.isGame = false;
		Controller.isVisitor = false;
		// GetInt returns 0 for a missing key, so audio plays unless the pref is exactly 1.
		if (PlayerPrefs.GetInt("Mute") == 1)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}
		Application.targetFrameRate = 40;
		// Publishes the inspector reference loaderGO, not necessarily this component, as the
		// static accessor.
		Loader.loader = this.loaderGO;
	}

	private void Start()
	{
		// The fade sprite is enabled and then faded out over 2.5 seconds, so the scene opens from
		// a fully opaque overlay.
		this.fade.enabled = true;
		this.FadeOut(2.5f);
		// Balances are read first; the three Immediate calls then apply any pending add or
		// subtract amounts, refresh the labels and write the results back.
		this.coins = PlayerPrefs.GetInt("Coins");
		this.diamonds = PlayerPrefs.GetInt("Diamonds");
		this.tickets = PlayerPrefs.GetInt("Tickets");
		this.CoinsImmediate();
		this.DiamondsImmediate();
		this.TicketsImmediate();
	}

	/// <summary>
	/// Only one particle exists at a time: while one is alive, further calls are ignored until
	/// DestroyParticle runs one second later.
	/// </summary>
	public void LoadParticle(string particleName)
	{
		if (this.particle == null)
		{
			// The prefab path is built from the argument, e.g. "Star" loads "Particles/Particle -
			// Star".
			this.particle = NGUITools.AddChild(this.particleParent, Resources.Load("Particles/Particle - " + particleName) as GameObject);
			Invoke("DestroyParticle", 1f);
		}
	}

	private void DestroyParticle()
	{
		// Clearing the field lets LoadParticle spawn again, and the unload frees the prefab that
		// is no longer referenced.
		NGUITools.Destroy(this.particle);
		this.particle = null;
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Activates the disableInput object for half a second, which stops input from reaching the UI
	/// underneath during that time.
	/// </summary>
	public void ColliderEnable()
	{
		NGUITools.SetActive(this.disableInput, true);
		Invoke("ColliderDisable", 0.5f);
	}

	/// <summary>
	/// Same half-second input block as ColliderEnable, combined with a half-second fade from opaque
	/// to clear.
	/// </summary>
	public void ColliderFadeEnable()
	{
		this.FadeOut(0.5f);
		NGUITools.SetActive(this.disableInput, true);
		Invoke("ColliderDisable", 0.5f);
	}

	private void ColliderDisable()
	{
		NGUITools.SetActive(this.disableInput, false);
	}

	public void FadeIn(float fadeTime)
	{
		// Starts from fully transparent white and tweens the sprite's alpha to 1 over fadeTime
		// seconds.
		this.fade.color = new Color(1f, 1f, 1f, 0f);
		TweenAlpha.Begin(this.fade.gameObject, fadeTime, 1f, 0f);
	}

	public void FadeOut(float fadeTime)
	{
		// Starts from fully opaque white and tweens the sprite's alpha to 0, revealing the scene.
		this.fade.color = new Color(1f, 1f, 1f, 1f);
		TweenAlpha.Begin(this.fade.gameObject, fadeTime, 0f, 0f);
	}

	public void TicketsImmediate()
	{
		// Applies pending changes to the balance: 10 tickets with ticketsAdd 5 and
		// ticketsSubstract 2 become 13. Both pending fields are then zeroed so the same change is
		// not applied twice.
		this.tickets = this.tickets + this.ticketsAdd - this.ticketsSubstract;
		this.ticketsAdd = (this.ticketsSubstract = 0);
		for (int i = 0; i < this.ticketsDisplay.Length; i++)
		{
			// Every label in the array shows the same value; an empty array leaves only the save
			// step.
			this.ticketsDisplay[i].text = this.tickets.ToString();
		}
		PlayerPrefs.SetInt("Tickets", this.tickets);
	}

	public void CoinsImmediate()
	{
		// Same pattern as tickets: 100 coins with coinsAdd 30 and coinsSubstract 10 give 120. That
		// value is shown on every coin label and saved under "Coins".
		this.coins = this.coins + this.coinsAdd - this.coinsSubstract;
		this.coinsAdd = (this.coinsSubstract = 0);
		for (int i = 0; i < this.coinDisplay.Length; i++)
		{
			this.coinDisplay[i].text = this.coins.ToString();
		}
		PlayerPrefs.SetInt("Coins", this.coins);
	}

	public void DiamondsImmediate()
	{
		// Same pattern for diamonds: pending amounts are folded into the balance, zeroed,
		// displayed and saved under "Diamonds".
		this.diamonds = this.diamonds + this.diamondsAdd - this.diamondsSubstract;
		this.diamondsAdd = (this.diamondsSubstract = 0);
		for (int i = 0; i < this.diamondDisplay.Length; i++)
		{
			this.diamondDisplay[i].text = this.diamonds.ToString();
		}
		PlayerPrefs.SetInt("Diamonds", this.diamonds);
	}

	public void GameOpen()
	{
		// NGUI's UIButton runs its click delegates only while UIButton.current is null, so it is
		// cleared first. Otherwise a call made from inside another button's handler would be
		// ignored.
		UIButton.current = null;
		// DontRequireReceiver keeps SendMessage from logging an error when no component on the
		// button handles OnClick.
		this.gameButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void StickerOpen()
	{
		UIButton.current = null;
		this.stickersButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void AnimalOpen()
	{
		UIButton.current = null;
		this.animalButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void DressingOpen(string buttonNameInvoked)
	{
		// levelBonus is activated before the click is sent.
		NGUITools.SetActive(this.levelBonus, true);
		// The category must be set before the click, because the opened screen runs as soon as
		// SendMessage delivers OnClick.
		Custom.custom.itemCategory = buttonNameInvoked;
		UIButton.current = null;
		this.dressingButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void MakeUpOpen(string buttonNameInvoked)
	{
		NGUITools.SetActive(this.levelBonus, true);
		// Same order as DressingOpen: the category is stored first, then the make-up button is
		// clicked.
		Custom.custom.itemCategory = buttonNameInvoked;
		UIButton.current = null;
		this.makeUpButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void CustomUnlockIslandOpen()
	{
		UIButton.current = null;
		this.customUnlockIslandButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void NewStickerOpen()
	{
		UIButton.current = null;
		this.newStickerButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void StickerShopOpen()
	{
		UIButton.current = null;
		this.stickerShopButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void IslandOpen()
	{
		// Plays the transition sound and hides the animal-card tutorial before switching to the
		// island screen.
		Sound.sound.Transition();
		TutoManager.tuto.DisableTutoAnimalCard();
		UIButton.current = null;
		this.islandButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void AlbumOpen()
	{
		// Activates levelBonus before the album is selected, as DressingOpen and MakeUpOpen do.
		NGUITools.SetActive(this.levelBonus, true);
		this.AlbumSelect();
	}

	private void AlbumSelect()
	{
		UIButton.current = null;
		this.albumButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public void GameBu()
	{
		Application.OpenURL("market://details?id=com.GarveVel.BuMyBunnyVirtualPet");
	}

	public void GamePu()
	{
		Application.OpenURL("market://details?id=com.GarveVel.MyPandaVirtualPet");
	}

	public void GameFrog()
	{
		// Each mini-game launcher follows the same order: log the analytic name, shut down menu
		// systems through OnGameLoad, then load the scene by name.
		Controller.MiniGames_Analytic("Frog");
		this.OnGameLoad();
		SceneManager.LoadScene("Game_Frog");
	}

	public void GameSchool()
	{
		Controller.MiniGames_Analytic("School");
		this.OnGameLoad();
		SceneManager.LoadScene("Game_School");
	}

	public void GameNinja()
	{
		Controller.MiniGames_Analytic("Ninja");
		this.OnGameLoad();
		SceneManager.LoadScene("Game_Ninja");
	}

	public void GameSky()
	{
		Controller.MiniGames_Analytic("Sky");
		this.OnGameLoad();
		SceneManager.LoadScene("Game_Sky");
	}

	/// <summary>
	/// Loads the visit scene through the same path as the mini-games, so isGame is also set to true
	/// here.
	/// </summary>
	public void Visitor()
	{
		Controller.MiniGames_Analytic("Visit");
		this.OnGameLoad();
		SceneManager.LoadScene("Visit_Player");
	}

	private void OnGameLoad()
	{
		// Sets the flag before the managers' Quit calls run, then stops the time comparison, bar
		// and animation managers. The bar is restarted with Play after its Quit.
		Controller.isGame = true;
		TimeCompare.Quit();
		BarManager.bar.Quit();
		AnimationManager.animationManager.Quit();
		BarManager.bar.Play();
	}

	public void MakeUpGraphics()
	{
		// The Graphics/GraphicsDestroy pairs below share one pattern: Resources.Load fetches a
		// prefab, NGUITools.AddChild instantiates it under the inspector parent, and the private
		// field keeps the instance for later removal.
		this.makeUpGraphics = NGUITools.AddChild(this.makeUpParent, Resources.Load("Background/MakeUp/Graphics") as GameObject);
	}

	public void MakeUpGraphicsDestroy()
	{
		// The null check makes this a no-op if the graphics were never created; the field itself
		// is not cleared.
		if (this.makeUpGraphics != null)
		{
			NGUITools.Destroy(this.makeUpGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void GameGraphics()
	{
		this.gameGraphics = NGUITools.AddChild(this.gameParent, Resources.Load("Background/Game/Graphics") as GameObject);
	}

	public void GameGraphicsDestroy()
	{
		if (this.gameGraphics != null)
		{
			NGUITools.Destroy(this.gameGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void AlbumGraphics()
	{
		this.albumGraphics = NGUITools.AddChild(this.albumParent, Resources.Load("Background/Album/Graphics") as GameObject);
	}

	public void AlbumGraphicsDestroy()
	{
		if (this.albumGraphics != null)
		{
			NGUITools.Destroy(this.albumGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void DressingGraphics()
	{
		this.dressingGraphics = NGUITools.AddChild(this.dressingParent, Resources.Load("Background/Dressing/Graphics") as GameObject);
	}

	public void DressingGraphicsDestroy()
	{
		if (this.dressingGraphics != null)
		{
			NGUITools.Destroy(this.dressingGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void MarketGraphics()
	{
		this.marketGraphics = NGUITools.AddChild(this.marketParent, Resources.Load("Background/Market/Graphics") as GameObject);
	}

	public void MarketGraphicsDestroy()
	{
		if (this.marketGraphics != null)
		{
			NGUITools.Destroy(this.marketGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void PotionsGraphics()
	{
		this.potionsGraphics = NGUITools.AddChild(this.potionsParent, Resources.Load("Potions/Graphics") as GameObject);
	}

	public void PotionsGraphicsDestroy()
	{
		if (this.potionsGraphics != null)
		{
			NGUITools.Destroy(this.potionsGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void MarketIslandGraphics()
	{
		// The prefab depends on MarketFood.islandOrder, e.g. 2 loads "Islands/Market/Island2".
		this.marketIslandGraphics = NGUITools.AddChild(this.marketIslandParent, Resources.Load("Islands/Market/Island" + MarketFood.islandOrder) as GameObject);
	}

	public void MarketIslandGraphicsDestroy()
	{
		if (this.marketIslandGraphics != null)
		{
			NGUITools.Destroy(this.marketIslandGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void WheelGraphics()
	{
		// Atlas pairs load the NGUIAtlas and its Material from the same Resources path and link
		// them; the atlas is usable only after both loads.
		this.wheelAtlas = (Resources.Load("Atlas/Wheel/Wheel", typeof(NGUIAtlas)) as NGUIAtlas);
		this.wheelAtlas.spriteMaterial = (Resources.Load("Atlas/Wheel/Wheel", typeof(Material)) as Material);
	}

	public void WheelGraphicsDestroy()
	{
		if (this.wheelAtlas != null)
		{
			// Detaching the material and dropping the reference leaves the assets unreferenced, so
			// UnloadUnusedAssets can release them.
			this.wheelAtlas.spriteMaterial = null;
			this.wheelAtlas = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public void IntroGraphics()
	{
		this.introGraphics = NGUITools.AddChild(this.introParent, Resources.Load("Background/Intro/Graphics") as GameObject);
	}

	public void IntroGraphicsDestroy()
	{
		if (this.introGraphics != null)
		{
			NGUITools.Destroy(this.introGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void PlantsGraphics()
	{
		this.plantsGraphics = NGUITools.AddChild(this.plantsParent, Resources.Load("Background/Plants/Graphics") as GameObject);
	}

	public void PlantsGraphicsDestroy()
	{
		if (this.plantsGraphics != null)
		{
			NGUITools.Destroy(this.plantsGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void DecoGraphics()
	{
		this.decoGraphics = NGUITools.AddChild(this.decoParent, Resources.Load("Background/Deco/Graphics") as GameObject);
	}

	public void DecoGraphicsDestroy()
	{
		if (this.decoGraphics != null)
		{
			NGUITools.Destroy(this.decoGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void AnimalGraphics()
	{
		this.animalGraphics = NGUITools.AddChild(this.animalParent, Resources.Load("Background/Animal/Graphics") as GameObject);
	}

	public void AnimalGraphicsDestroy()
	{
		if (this.animalGraphics != null)
		{
			NGUITools.Destroy(this.animalGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void GamesIconsGraphics()
	{
		this.gamesIconsAtlas = (Resources.Load("Atlas/Games/Games", typeof(NGUIAtlas)) as NGUIAtlas);
		this.gamesIconsAtlas.spriteMaterial = (Resources.Load("Atlas/Games/Games", typeof(Material)) as Material);
	}

	public void GamesIconsGraphicsDestroy()
	{
		if (this.gamesIconsAtlas != null)
		{
			this.gamesIconsAtlas.spriteMaterial = null;
			this.gamesIconsAtlas = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public void PlantsIconGraphics()
	{
		this.plantsAtlas = (Resources.Load("Atlas/Plants/Plants", typeof(NGUIAtlas)) as NGUIAtlas);
		this.plantsAtlas.spriteMaterial = (Resources.Load("Atlas/Plants/Plants", typeof(Material)) as Material);
	}

	public void PlantsIconGraphicsDestroy()
	{
		if (this.plantsAtlas != null)
		{
			this.plantsAtlas.spriteMaterial = null;
			this.plantsAtlas = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public void PreviewGraphics(string preview)
	{
		// The atlas name comes from the caller, e.g. "Animal" loads "Atlas/Preview/Animal".
		this.previewAtlas = (Resources.Load("Atlas/Preview/" + preview, typeof(NGUIAtlas)) as NGUIAtlas);
		this.previewAtlas.spriteMaterial = (Resources.Load("Atlas/Preview/" + preview, typeof(Material)) as Material);
	}

	public void PreviewGraphicsDestroy()
	{
		if (this.previewAtlas != null)
		{
			this.previewAtlas.spriteMaterial = null;
			this.previewAtlas = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public void BonusGraphics(string preview)
	{
		// Fills the first empty slot among the three bonus atlases. When all three are already
		// loaded, the call does nothing.
		if (this.bonus1Atlas == null)
		{
			this.Bonus1Graphics(preview);
		}
		else
		{
			if (this.bonus2Atlas == null)
			{
				this.Bonus2Graphics(preview);
			}
			else
			{
				if (this.bonus3Atlas == null)
				{
					this.Bonus3Graphics(preview);
				}
			}
		}
	}

	private void Bonus1Graphics(string preview)
	{
		this.bonus1Atlas = (Resources.Load("Atlas/Preview/" + preview, typeof(NGUIAtlas)) as NGUIAtlas);
		this.bonus1Atlas.spriteMaterial = (Resources.Load("Atlas/Preview/" + preview, typeof(Material)) as Material);
	}

	private void Bonus2Graphics(string preview)
	{
		this.bonus2Atlas = (Resources.Load("Atlas/Preview/" + preview, typeof(NGUIAtlas)) as NGUIAtlas);
		this.bonus2Atlas.spriteMaterial = (Resources.Load("Atlas/Preview/" + preview, typeof(Material)) as Material);
	}

	private void Bonus3Graphics(string preview)
	{
		this.bonus3Atlas = (Resources.Load("Atlas/Preview/" + preview, typeof(NGUIAtlas)) as NGUIAtlas);
		this.bonus3Atlas.spriteMaterial = (Resources.Load("Atlas/Preview/" + preview, typeof(Material)) as Material);
	}

	public void BonusGraphicsDestroy()
	{
		// Clears every occupied bonus slot, then unloads once, even when all slots were already
		// empty.
		if (this.bonus1Atlas != null)
		{
			this.bonus1Atlas.spriteMaterial = null;
			this.bonus1Atlas = null;
		}
		if (this.bonus2Atlas != null)
		{
			this.bonus2Atlas.spriteMaterial = null;
			this.bonus2Atlas = null;
		}
		if (this.bonus3Atlas != null)
		{
			this.bonus3Atlas.spriteMaterial = null;
			this.bonus3Atlas = null;
		}
		Resources.UnloadUnusedAssets();
	}

	public void AnimalIconGraphics()
	{
		this.animalAtlas = (Resources.Load("Atlas/Preview/Animal", typeof(NGUIAtlas)) as NGUIAtlas);
		this.animalAtlas.spriteMaterial = (Resources.Load("Atlas/Preview/Animal", typeof(Material)) as Material);
	}

	public void AnimalIconGraphicsDestroy()
	{
		if (this.animalAtlas != null)
		{
			this.animalAtlas.spriteMaterial = null;
			this.animalAtlas = null;
			Resources.UnloadUnusedAssets();
		}
	}

	public void IslandsMenuSecGraphics()
	{
		// Uses the global Controller.islandIndex, e.g. 4 loads "Islands/MenuSec/Island4".
		this.islandsMenuGraphics = NGUITools.AddChild(this.islandsMenuSecParent, Resources.Load("Islands/MenuSec/Island" + Controller.islandIndex) as GameObject);
	}

	public void IslandsMenuUnlockGraphics(int islandIndex)
	{
		// Takes the island index as an argument instead of reading Controller.islandIndex.
		this.islandsMenuUnlockGraphics = NGUITools.AddChild(this.islandsMenuUnlockParent, Resources.Load("Islands/MenuLock/Island" + islandIndex) as GameObject);
	}

	public void IslandsBonusGraphics()
	{
		// Writes the same field as IslandsMenuSecGraphics, so IslandsMenuGraphicsDestroy removes
		// whichever of the two was created last.
		this.islandsMenuGraphics = NGUITools.AddChild(this.islandsBonusParent, Resources.Load("Islands/Unlocked/Island" + Controller.islandIndex) as GameObject);
	}

	public void IslandsMenuGraphicsDestroy()
	{
		if (this.islandsMenuGraphics != null)
		{
			NGUITools.Destroy(this.islandsMenuGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void IslandsMenuUnlockGraphicsDestroy()
	{
		if (this.islandsMenuUnlockGraphics != null)
		{
			NGUITools.Destroy(this.islandsMenuUnlockGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void LevelBonusGraphics(int levelIndex)
	{
		// The prefab is named by the bare level number, e.g. level 3 loads "Level/3".
		this.levelBonusGraphics = NGUITools.AddChild(this.levelBonusParent, Resources.Load("Level/" + levelIndex) as GameObject);
	}

	public void LevelBonusGraphicsDestroy()
	{
		if (this.levelBonusGraphics != null)
		{
			NGUITools.Destroy(this.levelBonusGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void SubscriptionGraphics()
	{
		this.subscriptionGraphics = NGUITools.AddChild(this.subscriptionParent, Resources.Load("Background/Subscription/Graphics") as GameObject);
	}

	public void SubscriptionGraphicsDestroy()
	{
		if (this.subscriptionGraphics != null)
		{
			NGUITools.Destroy(this.subscriptionGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	public void IslandsGraphics()
	{
		// Creates one plane per planeParent entry, all from the same prefab. The prefab comes from
		// the Custom_PlaneInit pref: 2 loads "Islands/Plane/Plane_2", and a missing key loads
		// "Plane_0".
		for (int i = 0; i < this.planeParent.Length; i++)
		{
			// Each planeParent index is also used on plane, which holds two slots.
			this.plane[i] = NGUITools.AddChild(this.planeParent[i], Resources.Load("Islands/Plane/Plane_" + PlayerPrefs.GetInt("Custom_PlaneInit")) as GameObject);
		}
		this.islandsAtlas = (Resources.Load("Atlas/Islands/Islands", typeof(NGUIAtlas)) as NGUIAtlas);
		this.islandsAtlas.spriteMaterial = (Resources.Load("Atlas/Islands/Islands", typeof(Material)) as Material);
		this.islandsGraphics = NGUITools.AddChild(this.islandsParent, Resources.Load("Background/Islands/Graphics") as GameObject);
	}

	public void IslandsGraphicsDestroy()
	{
		// Planes are destroyed without a null check. The atlas and background are checked
		// separately, and a single unload follows.
		for (int i = 0; i < this.planeParent.Length; i++)
		{
			NGUITools.Destroy(this.plane[i]);
		}
		if (this.islandsAtlas != null)
		{
			this.islandsAtlas.spriteMaterial = null;
			this.islandsAtlas = null;
		}
		if (this.islandsGraphics != null)
		{
			NGUITools.Destroy(this.islandsGraphics);
		}
		Resources.UnloadUnusedAssets();
	}

	public void TeethGraphics()
	{
		// The home wall prefab is chosen by the Custom_WallInit pref and stored on
		// Custom.custom.homeWall, not in this class.
		Custom.custom.homeWall.Prefab = NGUITools.AddChild(this.teethWallParent, Resources.Load("Home/Wall/Wall_" + PlayerPrefs.GetInt("Custom_WallInit")) as GameObject);
		this.teethGraphics = NGUITools.AddChild(this.teethParent, Resources.Load("Background/Teeth/Graphics") as GameObject);
		// Assigns the tools texture straight to the shared material's _MainTex, so it changes on
		// every renderer using that material.
		this.tools.SetTexture("_MainTex", Resources.Load("Background/Teeth/Tools", typeof(Texture2D)) as Texture2D);
	}

	public void TeethGraphicsDestroy()
	{
		// The wall, graphics and tools texture are all released only when teethGraphics exists.
		if (this.teethGraphics != null)
		{
			NGUITools.Destroy(Custom.custom.homeWall.Prefab);
			NGUITools.Destroy(this.teethGraphics);
			this.tools.SetTexture("_MainTex", null);
			Resources.UnloadUnusedAssets();
		}
	}

	public void LevelUpGraphics()
	{
		this.levelUpGraphics = NGUITools.AddChild(this.levelUpParent, Resources.Load("Background/LevelUp/Graphics") as GameObject);
	}

	public void LevelUpGraphicsDestroy()
	{
		if (this.levelUpGraphics != null)
		{
			NGUITools.Destroy(this.levelUpGraphics);
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Input blocker shown for half a second by ColliderEnable and ColliderFadeEnable.
	/// </summary>
	public GameObject disableInput;

	/// <summary>
	/// Full-screen overlay whose alpha FadeIn and FadeOut tween.
	/// </summary>
	public UISprite fade;

	public UILabel[] ticketsDisplay;

	public UILabel[] coinDisplay;

	public UILabel[] diamondDisplay;

	public UILabel levelCurrentLabel;

	/// <summary>
	/// Current particle instance; null means LoadParticle may create a new one.
	/// </summary>
	private GameObject particle;

	public GameObject particleParent;

	public GameObject connectMenu;

	public GameObject disconnectMenu;

	public UIButton gameButton;

	public UIButton stickersButton;

	public UIButton animalButton;

	public GameObject levelBonus;

	public UIButton dressingButton;

	public UIButton islandButton;

	public UIButton customUnlockIslandButton;

	public UIButton albumButton;

	public UIButton newStickerButton;

	public UIButton stickerShopButton;

	public UIButton makeUpButton;

	public GameObject tutoGame;

	public GameObject background;

	public GameObject levelUpParent;

	private GameObject levelUpGraphics;

	public GameObject islandsMenuSecParent;

	public GameObject islandsBonusParent;

	private GameObject islandsMenuGraphics;

	public GameObject islandsMenuUnlockParent;

	private GameObject islandsMenuUnlockGraphics;

	/// <summary>
	/// Holds the plane instances that IslandsGraphics creates and IslandsGraphicsDestroy removes.
	/// </summary>
	private GameObject[] plane = new GameObject[2];

	public GameObject[] planeParent;

	public GameObject dressingParent;

	private GameObject dressingGraphics;

	public GameObject gameParent;

	private GameObject gameGraphics;

	public GameObject albumParent;

	private GameObject albumGraphics;

	public GameObject plantsParent;

	private GameObject plantsGraphics;

	public GameObject decoParent;

	private GameObject decoGraphics;

	public GameObject animalParent;

	private GameObject animalGraphics;

	public GameObject makeUpParent;

	private GameObject makeUpGraphics;

	public GameObject teethParent;

	public GameObject teethWallParent;

	private GameObject teethGraphics;

	public GameObject marketParent;

	private GameObject marketGraphics;

	public GameObject marketIslandParent;

	private GameObject marketIslandGraphics;

	public GameObject potionsParent;

	private GameObject potionsGraphics;

	public GameObject introParent;

	private GameObject introGraphics;

	private NGUIAtlas gamesIconsAtlas;

	public GameObject islandsParent;

	private GameObject islandsGraphics;

	public GameObject levelBonusParent;

	private GameObject levelBonusGraphics;

	public GameObject subscriptionParent;

	private GameObject subscriptionGraphics;

	/// <summary>
	/// Saved balances, loaded in Start and rewritten by the Immediate methods.
	/// </summary>
	internal int coins;

	internal int diamonds;

	internal int tickets;

	/// <summary>
	/// Pending increases, folded into the balances and reset to zero by the matching Immediate
	/// method.
	/// </summary>
	internal int coinsAdd;

	internal int diamondsAdd;

	internal int ticketsAdd;

	/// <summary>
	/// Pending decreases, subtracted and reset in the same step as the increases.
	/// </summary>
	internal int coinsSubstract;

	internal int diamondsSubstract;

	internal int ticketsSubstract;

	private NGUIAtlas wheelAtlas;

	private NGUIAtlas previewAtlas;

	private NGUIAtlas plantsAtlas;

	private NGUIAtlas animalAtlas;

	private NGUIAtlas islandsAtlas;

	/// <summary>
	/// Three slots filled in order by BonusGraphics and cleared together by BonusGraphicsDestroy.
	/// </summary>
	private NGUIAtlas bonus1Atlas;

	private NGUIAtlas bonus2Atlas;

	private NGUIAtlas bonus3Atlas;

	/// <summary>
	/// Material whose _MainTex TeethGraphics sets and TeethGraphicsDestroy clears.
	/// </summary>
	public Material tools;

	internal int albumOrder = 1;

	/// <summary>
	/// Inspector reference copied into the static loader in Awake.
	/// </summary>
	public Loader loaderGO;

	/// <summary>
	/// Static access point that other scripts use to reach this hub.
	/// </summary>
	public static Loader loader;
}
