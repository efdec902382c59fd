/*
 * On a drop, disables the container collider, flags the drop and opens the island screen.
 */
using UnityEngine;

public class TriggerPlane : MonoBehaviour
{
    private void OnDrop(GameObject GO)
    {
        AnimationManager.animationManager.DisableContainerCollider();
        AnimationManager.animationManager.isDrop = true;
        Loader.loader.IslandOpen();
    }
}
