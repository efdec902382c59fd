/*
 * Lets the player drag a sticker from the album container onto its slot. The album and sticker
 * numbers come from the object's name, which is in the form "Album{a}_Sticker{s}". A sticker in
 * state 1 can be dragged. Releasing it anywhere other than the container locks it into its slot,
 * sets the pref to 2 and registers it in AlbumManager's prefab array.
 */
using UnityEngine;

public class DragStickers : MonoBehaviour
{
    public GameObject stickerNumberMenu;
    public BoxCollider stickerCollider;
    string[] getIndex = new string[2];
    string stickerName;
    int stickerOrder;
    int albumOrder;

    void Start()
    {
        stickerName = name;
        // For example, "Album3_Sticker7" becomes "3_7", which splits into album 3 and sticker 7.
        stickerName = stickerName.Replace("Sticker", "").Replace("Album", "");

        getIndex = stickerName.Split("_"[0]);

        albumOrder = int.Parse(getIndex[0]);
        stickerOrder = int.Parse(getIndex[1]);

        Init();
    }

    void Init()
    {
        // The parent is shifted by minus the collider's center, so a won but unplaced sticker sits
        // centered in the container. Stickers in any other state lose their collider and cannot be
        // dragged.
        if (PlayerPrefs.GetInt("Album" + albumOrder + "_Sticker" + stickerOrder) == 1)
            this.transform.parent.localPosition = new Vector2(stickerCollider.center.x * -1, stickerCollider.center.y * -1);
        else
            stickerCollider.enabled = false;
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            Sound.sound.DragStart();

            // Picking up a sticker from another album switches the page to that album. The current
            // page is hidden here because Next only hides the page at the index it is given.
            // Setting albumOrder to album - 1 makes Next step onto that album exactly.
            if (AlbumManager.stickers.albumOrder != albumOrder)
            {
                NGUITools.SetActive(AlbumManager.stickers.album[AlbumManager.stickers.albumOrder], false);
                AlbumManager.stickers.albumOrder = albumOrder - 1;
                AlbumManager.stickers.Next();
            }
        }
        else
        {
            Sound.sound.Drag();

            // Still being parented to the container means the drop was refused, which
            // StickersTrigger decides through reparentTarget. Any other parent is the slot, so the
            // sticker is fixed there and Destroy will clean it up on page change.
            if (transform.parent.name != AlbumManager.stickers.container.name)
            {
                NGUITools.SetActive(stickerNumberMenu, false);
                stickerCollider.enabled = false;
                AlbumManager.stickers.prefab[stickerOrder] = this.gameObject;
                PlayerPrefs.SetInt("Album" + albumOrder + "_Sticker" + stickerOrder, 2);
            }
        }
    }
}
