/*
 * On a drop, disables the container collider, flags the drop and places the character in the
 * garden.
 */
using UnityEngine;

public class TriggerGarden : MonoBehaviour
{
    private void OnDrop(GameObject GO)
    {
        AnimationManager.animationManager.DisableContainerCollider();
        AnimationManager.animationManager.isDrop = true;
        AnimationManager.animationManager.CharacterPlacementGarden();
    }
}
