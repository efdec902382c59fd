/*
 * Reacts to NGUI press and drag events on the food item. A drag turns on the food container and
 * plays the excited animation when the food bar is below 1. It also hides the animation collider
 * and the eat tutorial hint. The release that follows a drag reverses this and shows the hint
 * again.
 */
using UnityEngine;

public class DragEat : MonoBehaviour
{
    /// <summary>
    /// Set by OnDrag so that the next release knows a drag took place; that release clears it.
    /// </summary>
    private bool wasDragging;

    private void OnPress(bool pressed)
    {
        // A press, or a release with no drag before it, only plays the drag-start sound.
        if (!pressed && this.wasDragging)
        {
            Sound.sound.Drag();
            AnimationManager.animationManager.foodContainer.enabled = false;
            AnimationManager.animationManager.ExcitingEnd();
            AnimationManager.animationManager.EnableAnimationCollider();
            this.wasDragging = false;
            if (TutoManager.tuto.isTutoEnable)
            {
                NGUITools.SetActive(TutoManager.tuto.tutoEat, true);
            }
        }
        else
        {
            Sound.sound.DragStart();
        }
    }

    private void OnDrag(Vector2 delta)
    {
        AnimationManager.animationManager.foodContainer.enabled = true;
        if (BarManager.bar.foodNow < 1f)
        {
            AnimationManager.animationManager.Exciting();
        }
        AnimationManager.animationManager.DisableAnimationCollider();
        this.wasDragging = true;
        if (TutoManager.tuto.isTutoEnable)
        {
            NGUITools.SetActive(TutoManager.tuto.tutoEat, false);
        }
    }
}
