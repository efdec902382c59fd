/*
 * Sets up the visitor's look and visibility. Awake clears the textures on the shared materials.
 * Start rolls the needs through VisitorBarManager and the dirt through VisitorDirtManager.
 * CheckIfSleep then shows or hides the character, its animal and the onomatopee object, depending
 * on which scene is built and whether the visitor sleeps.
 */
using UnityEngine;

public class VisitorCharacterManager : MonoBehaviour
{
	public Material skin, eyes, shoes, collar, dress, ears, glasses, hairs, hats, extra, upperTeeth, lowerTeeth;
	public GameObject character, onomatopee;
	public static VisitorBarManager bar;
	public VisitorBarManager barGO;
	public VisitorCharacterManager characterManagerGO;
	public static VisitorCharacterManager characterManager;

	void Awake()
	{
		characterManager = characterManagerGO;
		bar = barGO;
		// Every slot is cleared before anything loads, so Resources.UnloadUnusedAssets can release
		// textures an earlier visitor left on these materials.
		skin.SetTexture("_Skin", null);
		skin.SetTexture("_Dirt", null);
		skin.SetTexture("_Outfit", null);
		skin.SetTexture("_Cheeks", null);
		skin.SetTexture("_Lip", null);
		skin.SetTexture("_Eyelid", null);
		eyes.SetTexture("_MainTex", null);
		shoes.SetTexture("_MainTex", null);
		collar.SetTexture("_MainTex", null);
		dress.SetTexture("_MainTex", null);
		ears.SetTexture("_MainTex", null);
		glasses.SetTexture("_MainTex", null);
		hairs.SetTexture("_MainTex", null);
		hats.SetTexture("_MainTex", null);
		extra.SetTexture("_MainTex", null);
		Resources.UnloadUnusedAssets();
	}

	void Start()
	{
		Init();
	}

	public void Init()
	{
		// bar.Init must run before VisitorDirtManager.Init, which reads the lifeNow value it
		// rolls.
		bar.Init();
		VisitorDirtManager.Init();
		// A visitor who starts asleep is shown only as the onomatopee object.
		if (VisitorBarManager.isSleeping)
		{
			NGUITools.SetActive(onomatopee, true);
			NGUITools.SetActive(character, false);
			NGUITools.SetActive(VisitorAnimalManager.animalManager.animal, false);
			VisitorAnimationManager.animationManager.SleepEntry();
		}
	}

	public void CheckIfSleep()
	{
		// With neither scene built, all three objects are hidden. In the garden a sleeper shows
		// only the onomatopee; at home a sleeper stays visible and plays the sleep entry. An awake
		// visitor is visible in either scene.
		if (VisitorCustom.custom.isVisitorGardenCreated || VisitorCustom.custom.isVisitorHomeCreated)
		{
			if (VisitorBarManager.isSleeping)
			{
				if (VisitorCustom.custom.isVisitorGardenCreated)
				{

					NGUITools.SetActive(onomatopee, true);
					NGUITools.SetActive(character, false);
					NGUITools.SetActive(VisitorAnimalManager.animalManager.animal, false);
				}
				else if (VisitorCustom.custom.isVisitorHomeCreated)
				{
					NGUITools.SetActive(onomatopee, false);
					NGUITools.SetActive(character, true);
					NGUITools.SetActive(VisitorAnimalManager.animalManager.animal, true);
					VisitorAnimationManager.animationManager.SleepEntry();
				}
			}
			else
			{
				NGUITools.SetActive(onomatopee, false);
				NGUITools.SetActive(character, true);
				NGUITools.SetActive(VisitorAnimalManager.animalManager.animal, true);
			}
		}
		else
		{
			NGUITools.SetActive(onomatopee, false);
			NGUITools.SetActive(character, false);
			NGUITools.SetActive(VisitorAnimalManager.animalManager.animal, false);
		}
	}
}
