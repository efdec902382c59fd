/*
 * Sets up the on-screen character at scene load and switches which of the character, its animal
 * and the sleep onomatopoeia object are visible. Awake publishes the static instance and empties
 * the texture slots of the character materials. Start then runs Init, which initialises the dirt,
 * teeth and bar managers, plays a greeting and enters the sleep pose when the bar reports
 * sleeping. CheckIfSleep recomputes visibility later from the garden and home flags and the sleep
 * state.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour
{
    private void Awake()
    {
        // The static is taken from the inspector field, not from this, so it points at whichever
        // instance is wired there.
        CharacterManager.characterManager = this.characterManagerGO;
        // Emptying these slots drops the materials' references to their textures so that
        // UnloadUnusedAssets below can free them if nothing else holds them; the two teeth
        // materials are left untouched.
        this.skin.SetTexture("_Skin", null);
        this.skin.SetTexture("_Dirt", null);
        this.skin.SetTexture("_Outfit", null);
        this.skin.SetTexture("_Cheeks", null);
        this.skin.SetTexture("_Lip", null);
        this.skin.SetTexture("_Eyelid", null);
        this.eyes.SetTexture("_MainTex", null);
        this.shoes.SetTexture("_MainTex", null);
        this.collar.SetTexture("_MainTex", null);
        this.dress.SetTexture("_MainTex", null);
        this.ears.SetTexture("_MainTex", null);
        this.glasses.SetTexture("_MainTex", null);
        this.hairs.SetTexture("_MainTex", null);
        this.hats.SetTexture("_MainTex", null);
        this.extra.SetTexture("_MainTex", null);
        Resources.UnloadUnusedAssets();
    }

    private void Start()
    {
        this.Init();
    }

    public void Init()
    {
        DirtManager.dirt.Init();
        TeethManager.teeth.Init();
        BarManager.bar.Init();
        // The tutorial flag gates both showing the character and the greeting, so with the
        // tutorial on neither happens.
        if (!TutoManager.tuto.isTutoEnable)
        {
            NGUITools.SetActive(this.character, true);
        }
        // A nonzero diamond bonus picks the gift line instead of the hello line.
        if (LevelManager.levelManager.levelBonusDiamond != 0 && !TutoManager.tuto.isTutoEnable)
        {
            VoiceManager.voice.Gift();
        }
        else if (!TutoManager.tuto.isTutoEnable)
        {
            VoiceManager.voice.Hello();
        }
        AnimationManager.animationManager.CharacterPlacementReset();
        // isSleeping is read after BarManager.bar.Init above, so it reflects the initialised bar
        // state.
        if (BarManager.bar.isSleeping)
        {
            NGUITools.SetActive(this.onomatopee, true);
            NGUITools.SetActive(this.character, false);
            NGUITools.SetActive(AnimalManager.animalManager.animal, false);
            AnimationManager.animationManager.SleepEntry();
        }
    }

    public void CheckIfSleep()
    {
        // With neither garden nor home created, all three objects are hidden, and when awake the
        // character and animal show. While sleeping, a created garden wins over home and shows
        // only the onomatopoeia, whereas home alone keeps character and animal visible and starts
        // the sleep animation.
        if (Custom.custom.isGardenCreated || Custom.custom.isHomeCreated)
        {
            if (BarManager.bar.isSleeping)
            {
                if (Custom.custom.isGardenCreated)
                {
                    NGUITools.SetActive(this.onomatopee, true);
                    NGUITools.SetActive(this.character, false);
                    NGUITools.SetActive(AnimalManager.animalManager.animal, false);
                    return;
                }
                if (Custom.custom.isHomeCreated)
                {
                    NGUITools.SetActive(this.onomatopee, false);
                    NGUITools.SetActive(this.character, true);
                    NGUITools.SetActive(AnimalManager.animalManager.animal, true);
                    AnimationManager.animationManager.SleepEntry();
                    return;
                }
            }
            else
            {
                NGUITools.SetActive(this.onomatopee, false);
                NGUITools.SetActive(this.character, true);
                NGUITools.SetActive(AnimalManager.animalManager.animal, true);
            }
        }
        else
        {
            NGUITools.SetActive(this.onomatopee, false);
            NGUITools.SetActive(this.character, false);
            NGUITools.SetActive(AnimalManager.animalManager.animal, false);
        }
    }

    public GameObject characterBG;

    public GameObject character;

    public Material skin;

    public Material eyes;

    public Material shoes;

    public Material collar;

    public Material dress;

    public Material ears;

    public Material glasses;

    public Material hairs;

    public Material hats;

    public Material extra;

    public Material upperTeeth;

    public Material lowerTeeth;

    public UISprite shadow;

    public GameObject onomatopee;

    public CharacterManager characterManagerGO;

    public static CharacterManager characterManager;

    public Custom custom;
}
