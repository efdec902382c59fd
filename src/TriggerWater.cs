/*
 * On a drop, flags it and places the character left or right based on this object's name. It then
 * plays the bath sound and the water animation.
 */
using UnityEngine;

public class TriggerWater : MonoBehaviour
{
    public UISpriteAnimation water;

    private void OnDrop(GameObject GO)
    {
        AnimationManager.animationManager.DisableContainerCollider();
        AnimationManager.animationManager.isDrop = true;
        // A name containing neither Left nor Right moves nothing, but the water still plays.
        if (name.Contains("Left"))
        {
            AnimationManager.animationManager.CharacterPlacementLeft();
        }
        else if (name.Contains("Right"))
        {
            AnimationManager.animationManager.CharacterPlacementRight();
        }
        Sound.sound.Bath();
        this.water.Play();
        this.water.ResetToBeginning();
    }
}
