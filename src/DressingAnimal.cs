/*
 * Dresses the active pet. Hats, collars and glasses are shared by all pets and saved under
 * "Animal_HatsInit", "Animal_CollarsInit" and "Animal_GlassesInit", while the skin is saved per
 * pet under "Animal_"+order+"SkinsInit"; 0 means nothing worn. Equipped items become child prefabs
 * under AnimalAnimator's parents, plus textures on the shared materials. The store flow runs
 * through static itemCategory and itemOrder: a category button reverts the previous preview and
 * loads that category's preview list, Preview shows itemOrder on the pet, and Select or Unselect
 * saves it. Change rebuilds everything after a different pet is spawned.
 */
using UnityEngine;

public class DressingAnimal : MonoBehaviour
{
	public Material skins;
	public Material collars;
	public Material glasses;
	public Material hats;

	public UIScrollView scrollCustom;
	public GameObject onButton;
	public GameObject offButton;
	public GameObject menuStore;
	public GameObject parentPreview;
	
	public static int animalHatsOrder;
	
	/// <summary>
	/// The Init fields hold the equipped item number read in Start and updated by Select, with 0
	/// for none. Each Prefab field holds the object spawned for that item, or null.
	/// </summary>
	int animalHatsInit;
	GameObject animalHatsPrefab;
	public static int animalCollarsOrder;

	int animalCollarsInit;
	GameObject animalCollarsPrefab;
	public static int animalGlassesOrder;

	int animalGlassesInit;
	GameObject animalGlassesPrefab;
	public static int animalSkinsOrder;

	int animalSkinsInit;

	public GameObject dressingHighlight;

	public Transform skinsPosition;
	public Transform glassesPosition;
	public Transform collarsPosition;
	public Transform hatsPosition;

	/// <summary>
	/// The item currently shown on the pet for itemCategory. Init resets it to the equipped item,
	/// and Preview shows whatever value it holds.
	/// </summary>
	public static int itemOrder;
	public static string itemCategory;
	
	public DressingAnimal dressingAnimalGO;
	public static DressingAnimal dressingAnimal;
	
	void Awake()
	{
		dressingAnimal = dressingAnimalGO;
	}

	void Start ()
	{
		animalHatsInit = PlayerPrefs.GetInt("Animal_HatsInit");
		animalCollarsInit = PlayerPrefs.GetInt("Animal_CollarsInit");
		animalGlassesInit = PlayerPrefs.GetInt("Animal_GlassesInit");
		// Reads the skin for whichever pet is active at Start; Change reads it again for a new pet.
		animalSkinsInit = PlayerPrefs.GetInt("Animal_"+AnimalManager.animalManager.animalOrder+"SkinsInit");
	}

	public void Change()
	{
		skins.SetTexture("_Skin", null);
		// Only the skin is re-read, since accessory choices are shared by all pets. The accessory
		// prefabs are destroyed and then recreated by Create under AnimalAnimator's current
		// parents.
		animalSkinsInit = PlayerPrefs.GetInt("Animal_"+AnimalManager.animalManager.animalOrder+"SkinsInit");
		
		if (animalCollarsPrefab != null)
		{
			NGUITools.Destroy(animalCollarsPrefab);
			animalCollarsPrefab = null;
			collars.SetTexture("_MainTex", null);
		}

		if (animalHatsPrefab != null)
		{
			NGUITools.Destroy(animalHatsPrefab);
			animalHatsPrefab = null;
			hats.SetTexture("_MainTex", null);
		}

		if (animalGlassesPrefab != null)
		{
			NGUITools.Destroy(animalGlassesPrefab);
			animalGlassesPrefab = null;
			glasses.SetTexture("_MainTex", null);
		}

		Resources.UnloadUnusedAssets();

		Create();
	}
	
	public void Create()
	{	
		// Each accessory is spawned only if it is equipped and not already present, so calling
		// Create again does not duplicate it.
		if (animalHatsPrefab == null && animalHatsInit != 0)
		{
			animalHatsPrefab = NGUITools.AddChild(AnimalAnimator.animalHatsParent, Resources.Load("Animal/Hats/Hats_"+animalHatsInit) as GameObject);
			hats.SetTexture("_MainTex", Resources.Load("Character/Hats/Textures/Hats_"+animalHatsInit, typeof(Texture2D)) as Texture2D);
		}

		if (animalCollarsInit != 0 && animalCollarsPrefab == null)
		{
			animalCollarsPrefab = NGUITools.AddChild(AnimalAnimator.animalCollarsParent, Resources.Load("Animal/Collars/Collars_"+animalCollarsInit) as GameObject);
			collars.SetTexture("_MainTex", Resources.Load("Character/Collars/Textures/Collars_"+animalCollarsInit, typeof(Texture2D)) as Texture2D);
		}

		if (animalGlassesPrefab == null && animalGlassesInit != 0)
		{
			animalGlassesPrefab = NGUITools.AddChild(AnimalAnimator.animalGlassesParent, Resources.Load("Animal/Glasses/Glasses_"+animalGlassesInit) as GameObject);
			glasses.SetTexture("_MainTex", Resources.Load("Character/Glasses/Textures/Glasses_"+animalGlassesInit, typeof(Texture2D)) as Texture2D);
		}

		// The skin is always applied, using Skins_0 when the saved value is 0. For example, pet 2
		// with saved skin 3 loads "Animal/Skins/Animal_2/Skins_3".
		skins.SetTexture("_MainTex", Resources.Load("Animal/Skins/Animal_"+AnimalManager.animalManager.animalOrder+"/Skins_"+animalSkinsInit, typeof(Texture2D)) as Texture2D);
	}

	void UnloadCustom()
	{
		NGUITools.DestroyChildren(parentPreview.transform);
		Loader.loader.PreviewGraphicsDestroy();
		Resources.UnloadUnusedAssets();
	}

	void LoadCustom()
	{
		UnloadCustom();
		
		// Preview items load only after the pet tutorial. Skins have a folder per pet, while the
		// other categories share one folder.
		if(PlayerPrefs.GetInt("TutoAnimal") == 1)
		{			
			if (itemCategory == "Skins")
			{
				Loader.loader.PreviewGraphics("Animal" + AnimalManager.animalManager.animalOrder + "_" + itemCategory);
				NGUITools.AddChild(parentPreview, Resources.Load("Preview/Animal/Animal" + AnimalManager.animalManager.animalOrder + "/" + itemCategory) as GameObject);
			}
			else
			{
				Loader.loader.PreviewGraphics("Animal_" + itemCategory);
				NGUITools.AddChild(parentPreview, Resources.Load("Preview/Animal/" + itemCategory) as GameObject);
			}
		}
		else
		{
			TutoManager.tuto.DisableTutoAnimalDressing();
		}

		scrollCustom.ResetPosition();
		CustomHighlight();
	}

	public void Skins()
	{
		CustomInit();

		itemCategory = "Skins";
		LoadCustom();
		
		NotifsManager.notifs.AnimalSkinsNotifs();
	}

	public void Hats()
	{
		CustomInit();

		itemCategory = "Hats";
		LoadCustom();

		NotifsManager.notifs.AnimalHatsNotifs();
	}

	public void Glasses()
	{
		CustomInit();

		itemCategory = "Glasses";
		LoadCustom();

		NotifsManager.notifs.AnimalGlassesNotifs();
	}

	public void Collars()
	{
		CustomInit();

		itemCategory = "Collars";
		LoadCustom();

		NotifsManager.notifs.AnimalCollarsNotifs();
	}

	void CustomHighlight()
	{
		switch (itemCategory)
		{
			case "Skins":
				dressingHighlight.transform.localPosition = skinsPosition.localPosition;
				break;

			case "Hats":
				dressingHighlight.transform.localPosition = hatsPosition.localPosition;
				break;

			case "Glasses":
				dressingHighlight.transform.localPosition = glassesPosition.localPosition;
				break;

			case "Collars":
				dressingHighlight.transform.localPosition = collarsPosition.localPosition;
				break;
		}
	}

	public void CustomInit()
	{
		NGUITools.SetActive(menuStore, false);

		// Init runs while itemCategory still names the previous category. This replaces an item
		// that was only previewed there with the equipped one before the category is cleared. With
		// a null category, Init leaves itemOrder unchanged and Destroy and Show do nothing.
		UnloadCustom();
		Init();
		itemCategory = null;
	}

	public void Preview()
	{
		NGUITools.SetActive(menuStore, true);

		// Removes this category's current item before showing itemOrder, so only one previewed
		// item exists at a time.
		Destroy();
		Show();
	}

	void Init()
	{
		switch (itemCategory)
		{
			case "Skins":
				itemOrder = animalSkinsInit;
				break;

			case "Hats":
				itemOrder = animalHatsInit;
				break;

			case "Glasses":
				itemOrder = animalGlassesInit;
				break;

			case "Collars":
				itemOrder = animalCollarsInit;
				break;
		}

		Destroy();
		Show();
	}
	
	public void Destroy()
	{
		switch(itemCategory)
		{
			case "Skins":
				skins.SetTexture("_Skin", null);
				Resources.UnloadUnusedAssets();
				break;

			case "Collars":
				if(animalCollarsPrefab != null)
				{
					NGUITools.Destroy(animalCollarsPrefab);
					animalCollarsPrefab = null;
					collars.SetTexture("_MainTex", null);
					Resources.UnloadUnusedAssets();
				}
				break;

			case "Hats":
				if(animalHatsPrefab != null)
				{
					NGUITools.Destroy(animalHatsPrefab);
					animalHatsPrefab = null;
					hats.SetTexture("_MainTex", null);
					Resources.UnloadUnusedAssets();
				}
				break;

			case "Glasses":
				if (animalGlassesPrefab != null)
				{
					NGUITools.Destroy(animalGlassesPrefab);
					animalGlassesPrefab = null;
					glasses.SetTexture("_MainTex", null);
					Resources.UnloadUnusedAssets();
				}
				break;
		}
	}

	void Show()
	{
		switch (itemCategory)
		{
			case "Skins":		
				skins.SetTexture("_MainTex", Resources.Load("Animal/Skins/Animal_"+AnimalManager.animalManager.animalOrder+"/Skins_"+itemOrder, typeof(Texture2D)) as Texture2D);

				// The on button marks the previewed item as the equipped one. For skins, the store
				// menu is hidden as well.
				if (itemOrder == animalSkinsInit)
				{
					NGUITools.SetActive(menuStore, false);
					ButtonOn();
				}
				else
				{
					ButtonOff();
				}
				break;

			case "Collars":
				if (itemOrder != 0)
				{
					animalCollarsPrefab = NGUITools.AddChild(AnimalAnimator.animalCollarsParent, Resources.Load("Animal/Collars/Collars_"+itemOrder) as GameObject);
					
					collars.SetTexture("_MainTex", Resources.Load("Character/Collars/Textures/Collars_"+itemOrder, typeof(Texture2D)) as Texture2D);
				}

				// Item 0 means none, so it never shows as on. For example, with hats equipped 3,
				// previewing 3 gives ButtonOn and previewing 0 gives ButtonOff.
				if (itemOrder == animalCollarsInit && itemOrder != 0)
				{
					ButtonOn();
				}
				else
				{
					ButtonOff();
				}

				break;

			case "Hats":
				if (itemOrder != 0)
				{
					animalHatsPrefab = NGUITools.AddChild(AnimalAnimator.animalHatsParent, Resources.Load("Animal/Hats/Hats_"+itemOrder) as GameObject);
				
					hats.SetTexture("_MainTex", Resources.Load("Character/Hats/Textures/Hats_"+itemOrder, typeof(Texture2D)) as Texture2D);
				}

				if (itemOrder == animalHatsInit && itemOrder != 0)
				{
					ButtonOn();
				}
				else
				{
					ButtonOff();
				}

				break;

			case "Glasses":
				if (itemOrder != 0)
				{
					animalGlassesPrefab = NGUITools.AddChild(AnimalAnimator.animalGlassesParent, Resources.Load("Animal/Glasses/Glasses_"+itemOrder) as GameObject);
				
					glasses.SetTexture("_MainTex", Resources.Load("Character/Glasses/Textures/Glasses_"+itemOrder, typeof(Texture2D)) as Texture2D);
				}

				if (itemOrder == animalGlassesInit && itemOrder != 0)
				{
					ButtonOn();
				}
				else
				{
					ButtonOff();
				}
				break;

		}
	}

	void ButtonOn()
	{
		NGUITools.SetActive(onButton, true);
		NGUITools.SetActive(offButton, false);
	}

	void ButtonOff()
	{
		NGUITools.SetActive(onButton, false);
		NGUITools.SetActive(offButton, true);
	}

	public void Unselect()
	{
		// Item 0 saves the category as empty. For skins it stores 0, which Create and Show load as
		// Skins_0.
		itemOrder = 0;
		Select();
	}

	public void Select()
	{
		// Saves itemOrder as the equipped item, then Init redraws the pet from the saved value.
		switch(itemCategory)
		{
			case "Skins":
				PlayerPrefs.SetInt("Animal_"+AnimalManager.animalManager.animalOrder+"SkinsInit", itemOrder);
				animalSkinsInit = itemOrder;
				Init();
				break;

			case "Collars":
				PlayerPrefs.SetInt("Animal_CollarsInit", itemOrder);
				animalCollarsInit = itemOrder;
				Init();
				break;

			case "Hats":
				PlayerPrefs.SetInt("Animal_HatsInit", itemOrder);
				animalHatsInit = itemOrder;
				Init();
				break;
				
			case "Glasses":
				PlayerPrefs.SetInt("Animal_GlassesInit", itemOrder);
				animalGlassesInit = itemOrder;
				Init();
				break;
		}
		
		// Logged as category plus item, for example "AnimalHats3"; Unselect logs item 0.
		Controller.Custom_Analytic("Animal"+itemCategory+itemOrder);
	}
}
