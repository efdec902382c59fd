/*
 * Publishes the animal's accessory parents and Animator as statics in Awake, then in Start builds
 * the animal dressing, for a visitor or for the player's own animal. Because Awake runs before
 * Start, the statics are set before Create runs.
 */
using UnityEngine;

public class AnimalAnimator : MonoBehaviour
{
    public GameObject animalHatsParentGO;
    public GameObject animalCollarsParentGO;
    public GameObject animalGlassesParentGO;

    public static GameObject animalHatsParent;
    public static GameObject animalCollarsParent;
    public static GameObject animalGlassesParent;

    public Animator animalClipGO;
    public static Animator animalClip;

    void Awake()
    {
        animalHatsParent = animalHatsParentGO;
        animalCollarsParent = animalCollarsParentGO;
        animalGlassesParent = animalGlassesParentGO;
        animalClip = animalClipGO;
    }

    void Start()
    {
        if (Controller.isVisitor)
            VisitorCustom.custom.dressingAnimal.Create();
        else
            DressingAnimal.dressingAnimal.Create();
    }
}
