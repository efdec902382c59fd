/*
 * Acts as the drop target for the bath. The first drop puts the character in the bath, with water,
 * shower and sponge animations; a drop while already bathing closes the bath and ends the drag
 * placement. Whether a bath is running is held in AnimationManager.isBath, which BathDisable also
 * checks.
 */
using UnityEngine;

public class TriggerBath : MonoBehaviour {

    public UISpriteAnimation water;
    public Animation bathShower;
    public Animation bathSponge;
    public Collider bathCollider;
    public Collider spongeCollider;
    public static TriggerBath bath;
    public TriggerBath bathGO;


    void Awake()
    { 
        bath = bathGO;
    }

    /// <summary>
    /// Receives the drop message from the UI; the shared isBath flag decides whether this drop
    /// opens or closes the bath.
    /// </summary>
    void OnDrop(GameObject go)
    {
        if (AnimationManager.animationManager.isBath == false)
        {
            AnimationManager.animationManager.DisableContainerCollider();
            AnimationManager.animationManager.isDrop = true;
            AnimationManager.animationManager.isBath = true;
            Sound.sound.Bath();
            TutoManager.tuto.EnableTutoSpongeBath();

            water.enabled = true;
            water.Play();
            AnimationManager.animationManager.CharacterPlacementBath();
            ActiveAnimation.Play(bathShower, "Bath_Shower", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
            ActiveAnimation.Play(bathSponge, "Bath_Sponge", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        }
        else
        {
            BathDisable();
            AnimationManager.animationManager.CharacterPlacementDragEnd();
        }
    }

    /// <summary>
    /// Does nothing unless a bath is running; otherwise it plays both animations in reverse and
    /// disables them when they finish.
    /// </summary>
    public void BathDisable()
    {
        if (AnimationManager.animationManager.isBath == true)
        {
            Sound.sound.Bubble();
            AnimationManager.animationManager.isBath = false;
            ActiveAnimation.Play(bathShower, "Bath_Shower", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
            ActiveAnimation.Play(bathSponge, "Bath_Sponge", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
        }
    }

    /// <summary>
    /// Turning the sponge collider on or off controls whether the sponge can reach the scrub
    /// trigger.
    /// </summary>
    public void SpongeEnable()
    {
        spongeCollider.enabled = true;
    }
    public void SpongeDisable()
    {
        spongeCollider.enabled = false;
    }



}
