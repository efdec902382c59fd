/*
 * A sticker slot on an album page that accepts only the sticker with the same name. A correct drop
 * passes the next won sticker to the container, hides the slot's hook and disables the slot.
 */
using UnityEngine;

public class StickersTrigger : MonoBehaviour
{
    public int stickerNumber;
    public Collider containerCollider;
    public UIDragDropContainer container;

    void Start()
    {
        // Slots whose sticker is already placed take no drops.
        if (AlbumManager.stickers.prefab[stickerNumber] != null)
            containerCollider.enabled = false;
    }

    void OnDrop(GameObject GO)
    {
        // The target is checked because OnDragOver may have pointed it at the container; only a
        // correct sticker fills the slot.
        if (container.reparentTarget == transform)
        {
            AlbumManager.stickers.StickersToStick();
            NGUITools.SetActiveChildren(transform.Find("Hook").gameObject, false);
            containerCollider.enabled = false;
        }
    }

    void OnDragOver(GameObject GO)
    {
        NGUITools.SetActiveChildren(this.gameObject, false);

        // A sticker with a different name is sent back to the container on release, and only the
        // matching one is parented to this slot.
        if (GO.name != name)
        {
            container.reparentTarget = AlbumManager.stickers.container;
        }
        else
        {
            container.reparentTarget = transform;
        }
    }

    void OnDragOut(GameObject GO)
    {
        // Moving the dragged sticker away restores the slot children that OnDragOver hid.
        NGUITools.SetActiveChildren(this.gameObject, true);
    }
}
