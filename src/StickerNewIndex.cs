/*
 * Copies a sticker prefab's album and sticker numbers into statics when it wakes. GiveSticker
 * reads them right after spawning, so the most recently woken instance wins.
 */
using UnityEngine;

public class StickerNewIndex : MonoBehaviour
{
    public int albumIndexGO;
    public int stickerIndexGO;

    public static int albumIndex;
    public static int stickerIndex;

    void Awake()
    {
        albumIndex = albumIndexGO;
        stickerIndex = stickerIndexGO;
    }
}
