/*
 * Runs the sticker album, with its pages, pending sticker rewards, drag-to-place flow and per-page
 * completion bonus. Each sticker's state lives in the pref "Album{a}_Sticker{s}": 0 means not
 * owned, 1 means won but not placed, and 2 means placed on its page. GiveSticker uses up the saved
 * won counts, spawns a random sticker prefab and marks it won. After a delay, newStickerEffect
 * plays feedback for the rank it chose. StickersToStick feeds won stickers into the drag container
 * one at a time. CheckAlbumBonus pays the page bonus through GiveBonus once every sticker on the
 * current page has state 2.
 */
using UnityEngine;

public class AlbumManager : MonoBehaviour
{
    public GameObject[] album;
    /// <summary>
    /// Album index 0 is not a real page: the label counts album.Length - 1 pages, and Next and
    /// Previous wrap within 1..album.Length - 1.
    /// </summary>
    internal int albumOrder = 0;
    public Animation rarityAnimation;
    public GameObject[] rarity;
    public UILabel albumIndex;
    public int[] albumStickerCount;
    public Animation bonusPreview;
    public Animation bonusMenu;
    public TweenAlpha bonusMenuBG;
    public GameObject bonusRewardMenu;
    public GameObject bonusPreviewMenu;
    public GameObject bonusMissionMenu;
    public GameObject[] rewardMission;
    public int[] albumBonus;
    public UILabel[] bonus;
    bool isAlbumCompleted = false;
    public Transform newStickerButton;
    internal int newStickerCount;
    internal int rareStickerCount;
    internal int epicStickerCount;
    /// <summary>
    /// Slot 0 holds the temporary sticker (a just-won one or the one waiting in the container).
    /// Slots 1 and up hold the placed sticker instances of the current page, indexed by sticker
    /// number.
    /// </summary>
    internal GameObject[] prefab = new GameObject[60];
    /// <summary>
    /// Holds at most one particle at a time; LoadParticle does nothing while it is set.
    /// </summary>
    internal GameObject particle;
    public GameObject[] particleParent;
    public GameObject newStickersParent;
    public GameObject noNewSticker;
    public Transform container;
    int giveAlbumRandom;
    int giveStickerRandom;
    string rank;
    public AlbumManager stickersGO;
    /// <summary>
    /// Shared instance, assigned in Start, through which DragStickers, StickersTrigger and this
    /// class's own methods reach the album.
    /// </summary>
    public static AlbumManager stickers;

    void Start()
    {
        stickers = stickersGO;
    }

    public void Init()
    {
        // These three counters are the rewards still to be opened, one per rarity tier;
        // GiveSticker uses up the epic ones first, then the rare ones, then the common pool.
        newStickerCount = PlayerPrefs.GetInt("Stickers_Won");
        rareStickerCount = PlayerPrefs.GetInt("StickersRare_Won");
        epicStickerCount = PlayerPrefs.GetInt("StickersEpic_Won");

        TutoManager.tuto.EnableTutoDragSticker();

        // On first opening, albumOrder is still 0, so Next moves to page 1 instead of showing
        // index 0.
        if (albumOrder == 0)
            Next();
        else
            CheckStickers();

        if (newStickerCount + rareStickerCount + epicStickerCount <= 0)
        {
            // The x of -5000 moves the new-sticker button off screen when nothing is left to open;
            // -100 puts it back.
            stickers.newStickerButton.localPosition = new Vector2(-5000, -850);
            NGUITools.SetActive(noNewSticker, true);
        }
        else
        {
            stickers.newStickerButton.localPosition = new Vector2(-100, -850);
            NGUITools.SetActive(noNewSticker, false);
        }

        // This runs after CheckStickers so the current page's placed stickers exist before the
        // next unplaced one is offered.
        StickersToStick();

        Resources.UnloadUnusedAssets();
    }

    public void Next()
    {
        // Placed instances of the outgoing page are destroyed before it is hidden, so prefab slots
        // can be refilled for the new page.
        Destroy();
        NGUITools.SetActive(album[albumOrder], false);

        // For example, with album.Length 4 (pages 1..3), going forward from 3 gives 4, which is at
        // least 4, so the page wraps to 1 and the label reads "1/3".
        albumOrder = Mathf.Clamp(albumOrder + 1, 0, album.Length);

        if (albumOrder >= album.Length)
        {
            albumOrder = 1;
        }

        albumIndex.text = albumOrder.ToString() + "/" + (album.Length - 1).ToString();

        CheckStickers();

        for (int i = 0; i < bonus.Length; i++)
        {
            bonus[i].text = "+" + albumBonus[albumOrder].ToString();
        }

        NGUITools.SetActive(album[albumOrder], true);
    }

    public void Previous()
    {
        Destroy();
        NGUITools.SetActive(album[albumOrder], false);

        // Going back from page 1 gives 0, which wraps to the last page, album.Length - 1.
        albumOrder = Mathf.Clamp(albumOrder - 1, 0, album.Length);

        if (albumOrder <= 0)
        {
            albumOrder = album.Length - 1;
        }

        albumIndex.text = albumOrder.ToString() + "/" + (album.Length - 1).ToString();

        CheckStickers();

        for (int i = 0; i < bonus.Length; i++)
        {
            bonus[i].text = "+" + albumBonus[albumOrder].ToString();
        }

        NGUITools.SetActive(album[albumOrder], true);
    }

    public void Destroy()
    {
        // Starts at 1, so the temporary sticker in slot 0 survives a page change.
        for (int i = 1; i < prefab.Length; i++)
        {
            NGUITools.Destroy(prefab[i]);
            prefab[i] = null;
        }

        Resources.UnloadUnusedAssets();
    }

    public void CheckStickers()
    {
        HideShowBonusMenu();

        if (albumOrder != 0)
        {
            // Index 0 is never copied to Loader, so it keeps the last real page.
            Loader.loader.albumOrder = albumOrder;
        }

        // Only placed stickers (state 2) with no instance yet are built, which makes calling this
        // again on the same page harmless. Each one is parented under the page's child named after
        // its key, and its number label and the slot's hook are hidden.
        for (int i = 1; i <= albumStickerCount[albumOrder]; i++)
        {
            if ((PlayerPrefs.GetInt("Album" + albumOrder + "_Sticker" + i) == 2) && prefab[i] == null)
            {
                prefab[i] = NGUITools.AddChild(album[albumOrder].transform.Find("Album" + albumOrder + "_Sticker" + i).gameObject, Resources.Load("Stickers/Album" + albumOrder + "_Sticker" + i) as GameObject);
                NGUITools.SetActive(prefab[i].transform.Find("Menu - Number").gameObject, false);
                NGUITools.SetActive(prefab[i].transform.parent.Find("Hook").gameObject, false);
            }
        }
    }

    public void StickersToStick()
    {
        // Only one sticker waits in the container at a time. StickersTrigger.OnDrop calls this
        // again after a drop, which supplies the next one.
        if (container.childCount == 0)
        {
            // The completion check runs first, so a page that the last drop has just filled pays
            // its bonus before the next sticker is offered.
            CheckAlbumBonus();

            for (int i = 1; i < album.Length; i++)
            {
                for (int j = 1; j <= albumStickerCount[i]; j++)
                {
                    // Albums and stickers are scanned in order, and the first won-but-unplaced
                    // sticker (state 1) is spawned; the return stops the scan after that one.
                    if ((PlayerPrefs.GetInt("Album" + i + "_Sticker" + j) == 1))
                    {
                        prefab[0] = NGUITools.AddChild(container.gameObject, Resources.Load("Stickers/Album" + i + "_Sticker" + j) as GameObject);
                        return;
                    }
                }
            }
        }
    }

    public void GiveSticker()
    {
        // Input stays blocked from the draw until DestroyTemporaryStickers releases it.
        NGUITools.SetActive(Loader.loader.disableInput, true);

        DestroyParticle();

        for (int i = 0; i < rarity.Length; i++)
        {
            NGUITools.SetActive(rarity[i], false);
        }

        // Pending epic rewards are drawn before rare ones, and rare before common. Each branch
        // takes one from its counter and saves it back.
        if (epicStickerCount > 0)
        {
            // Random.Range with ints excludes the upper bound, so this picks Epique prefabs 0 to
            // 11; the rare pool is 0 to 14 and the common pool 0 to 32.
            giveStickerRandom = UnityEngine.Random.Range(0, 12);
            prefab[0] = NGUITools.AddChild(newStickersParent, Resources.Load("Stickers/Epique/Sticker" + giveStickerRandom) as GameObject);

            // The StickerNewIndex statics are read right after AddChild, so they come from the
            // prefab just spawned, whose Awake copied its own indices. A sticker already owned
            // (state 1 or 2) becomes a "Double" and its state is left unchanged.
            if (PlayerPrefs.GetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex) >= 1)
            {
                rank = "Double";
                Invoke("newStickerEffect", 0.8f);
            }
            else
            {
                rank = "Epic";
                Invoke("newStickerEffect", 0.8f);
                PlayerPrefs.SetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex, 1);
            }

            epicStickerCount--;
            PlayerPrefs.SetInt("StickersEpic_Won", epicStickerCount);
        }
        else if (rareStickerCount > 0)
        {
            giveStickerRandom = UnityEngine.Random.Range(0, 15);
            prefab[0] = NGUITools.AddChild(newStickersParent, Resources.Load("Stickers/Rare/Sticker" + giveStickerRandom) as GameObject);

            if (PlayerPrefs.GetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex) >= 1)
            {
                rank = "Double";
                Invoke("newStickerEffect", 0.8f);
            }
            else
            {
                rank = "Rare";
                Invoke("newStickerEffect", 0.8f);
                PlayerPrefs.SetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex, 1);
            }

            rareStickerCount--;
            PlayerPrefs.SetInt("StickersRare_Won", rareStickerCount);
        }
        else
        {
            // A draw from the common counter can still upgrade: epic on a 1 in 15 roll, otherwise
            // rare on a 1 in 10 roll. That gives about 6.7% epic, (14/15)·(1/10) ≈ 9.3% rare and
            // 84% common.
            if (UnityEngine.Random.Range(0, 15) == 0)
            {
                giveStickerRandom = UnityEngine.Random.Range(0, 12);
                prefab[0] = NGUITools.AddChild(newStickersParent, Resources.Load("Stickers/Epique/Sticker" + giveStickerRandom) as GameObject);

                if (PlayerPrefs.GetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex) >= 1)
                {
                    rank = "Double";
                    Invoke("newStickerEffect", 0.8f);
                }
                else
                {
                    rank = "Epic";
                    Invoke("newStickerEffect", 0.8f);
                    PlayerPrefs.SetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex, 1);
                }
            }
            else if (UnityEngine.Random.Range(0, 10) == 0)
            {
                giveStickerRandom = UnityEngine.Random.Range(0, 15);
                prefab[0] = NGUITools.AddChild(newStickersParent, Resources.Load("Stickers/Rare/Sticker" + giveStickerRandom) as GameObject);

                if (PlayerPrefs.GetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex) >= 1)
                {
                    rank = "Double";
                    Invoke("newStickerEffect", 0.8f);
                }
                else
                {
                    rank = "Rare";
                    Invoke("newStickerEffect", 0.8f);
                    PlayerPrefs.SetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex, 1);
                }
            }
            else
            {
                giveStickerRandom = UnityEngine.Random.Range(0, 33);
                prefab[0] = NGUITools.AddChild(newStickersParent, Resources.Load("Stickers/Commun/Sticker" + giveStickerRandom) as GameObject);

                if (PlayerPrefs.GetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex) >= 1)
                {
                    rank = "Double";
                    Invoke("newStickerEffect", 0.8f);
                }
                else
                {
                    rank = "New";
                    Invoke("newStickerEffect", 0.8f);
                    PlayerPrefs.SetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex, 1);
                }
            }

            // Every draw in this branch, even an upgraded one, is taken from the common counter
            // only.
            newStickerCount--;
            PlayerPrefs.SetInt("Stickers_Won", newStickerCount);
        }
    }

    /// <summary>
    /// GiveSticker calls this 0.8 s after the draw, and it uses the rank that GiveSticker stored in
    /// the field.
    /// </summary>
    void newStickerEffect()
    {
        if (newStickerCount + epicStickerCount + rareStickerCount <= 0)
        {
            stickers.newStickerButton.localPosition = new Vector2(-5000, -850);
            NGUITools.SetActive(noNewSticker, true);
        }

        switch (rank)
        {
            case "Double":
                // The rarity banners are indexed 0 Double, 1 New, 2 Rare and 3 Epic.
                NGUITools.SetActive(rarity[0], true);

                Sound.sound.Reward();

                LoadParticle(0, "Coins");

                // A duplicate pays 5 coins as soon as it is drawn.
                Loader.loader.coinsAdd = 5;
                Loader.loader.CoinsImmediate();
                break;
            case "New":
                Sound.sound.Achievement();

                NGUITools.SetActive(rarity[1], true);
                break;
            case "Rare":
                Sound.sound.Rare();
                LoadParticle(0, "Explosion");

                PlayerPrefs.SetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex, 1);

                NGUITools.SetActive(rarity[2], true);
                break;
            case "Epic":
                Sound.sound.Epique();
                LoadParticle(0, "Purchase");

                PlayerPrefs.SetInt("Album" + StickerNewIndex.albumIndex + "_Sticker" + StickerNewIndex.stickerIndex, 1);

                NGUITools.SetActive(rarity[3], true);
                break;
        }
    }

    /// <summary>
    /// Undoes what GiveSticker left behind: the particle, the rarity banner, the input block and
    /// the drawn sticker in slot 0.
    /// </summary>
    public void DestroyTemporaryStickers()
    {
        DestroyParticle();

        for (int i = 0; i < rarity.Length; i++)
        {
            NGUITools.SetActive(rarity[i], false);
        }

        NGUITools.SetActive(Loader.loader.disableInput, false);

        if (prefab[0] != null)
        {
            NGUITools.Destroy(prefab[0]);
            prefab[0] = null;

            Resources.UnloadUnusedAssets();
        }
    }

    public void LoadParticle(int parentIndex, string particleName)
    {
        // A particle that already exists is kept, so callers that want a new effect call
        // DestroyParticle first.
        if (particle == null)
        {
            particle = NGUITools.AddChild(particleParent[parentIndex], Resources.Load("Particles/Particle - " + particleName) as GameObject);
        }
    }

    public void DestroyParticle()
    {
        if (particle != null)
        {
            NGUITools.Destroy(particle);
            particle = null;

            Resources.UnloadUnusedAssets();
        }
    }

    public void CheckAlbumBonus()
    {
        // Only the current page is checked, and only while its bonus pref is still 0, so each page
        // pays at most once.
        if (PlayerPrefs.GetInt("Album" + albumOrder + "_Bonus") == 0)
        {
            // The loop stops at the first sticker that is not placed (state 2), so the page counts
            // as complete only when all its stickers are placed.
            for (int j = 1; j <= albumStickerCount[albumOrder]; j++)
            {
                if (PlayerPrefs.GetInt("Album" + albumOrder + "_Sticker" + j) == 2)
                {
                    isAlbumCompleted = true;
                }
                else
                {
                    isAlbumCompleted = false;
                    break;
                }
            }

            if (isAlbumCompleted)
            {
                NGUITools.SetActive(Loader.loader.disableInput, true);

                DestroyParticle();
                LoadParticle(1, "Purchase");

                Sound.sound.Bonus();
                ActiveAnimation.Play(bonusPreview, "Bonus_Reward", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);

                TutoManager.tuto.DisableTutoDragSticker();

                // The bonus is paid 1 s later, after the preview animation has started.
                Invoke("GiveBonus", 1f);
            }
        }
    }

    public void ShowBonus()
    {
        NGUITools.SetActive(bonusPreviewMenu, true);
        NGUITools.SetActive(bonusRewardMenu, false);

        // Pages with no reward item (null entry) only hide the mission panel. Otherwise every
        // other active reward item is hidden, so only this page's item shows.
        if (rewardMission[albumOrder] != null)
        {
            for (int i = 1; i < rewardMission.Length; i++)
            {
                if (rewardMission[i] != null && rewardMission[i].activeSelf)
                {
                    NGUITools.SetActive(rewardMission[i], false);
                }
            }

            if (rewardMission[albumOrder].name.Contains("Eyelids"))
            {
                Loader.loader.PreviewGraphics("Eyelids");
            }
            else if (rewardMission[albumOrder].name.Contains("Lips"))
            {
                Loader.loader.PreviewGraphics("Lips");
            }
            else if (rewardMission[albumOrder].name.Contains("Cheeks"))
            {
                // The Cheeks reward also previews Skins.
                Loader.loader.PreviewGraphics("Cheeks");
                PlayerPrefs.SetInt("Notifs_MakeUp_Cheeks", 1);

                //Skins
                Loader.loader.PreviewGraphics("Skins");
            }

            NGUITools.SetActive(rewardMission[albumOrder], true);

            NGUITools.SetActive(bonusMissionMenu, true);
        }
        else
        {
            NGUITools.SetActive(bonusMissionMenu, false);
        }
    }

    void GiveBonus()
    {
        // StickersUnlocked counts completed pages and is reported through
        // Controller.Stickers_Funnel.
        PlayerPrefs.SetInt("StickersUnlocked", PlayerPrefs.GetInt("StickersUnlocked") + 1);
        Controller.Stickers_Funnel();

        DestroyParticle();

        Sound.sound.Reward();
        LoadParticle(1, "Gems");
        Invoke("DestroyParticle", 1f);

        // Input is released here only when the TutoAlbum pref is 1.
        if (PlayerPrefs.GetInt("TutoAlbum") == 1)
            NGUITools.SetActive(Loader.loader.disableInput, false);

        NGUITools.SetActive(bonusPreviewMenu, false);
        NGUITools.SetActive(bonusRewardMenu, true);
        ActiveAnimation.Play(bonusMenu, "Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);

        bonusMenuBG.PlayForward();
        bonusMenuBG.ResetToBeginning();

        if (rewardMission[albumOrder] != null)
        {
            for (int i = 1; i < rewardMission.Length; i++)
            {
                if (rewardMission[i] != null && rewardMission[i].activeSelf)
                {
                    NGUITools.SetActive(rewardMission[i], false);
                }
            }

            // The "Sticker{page}" pref records that this page's reward item is unlocked. The
            // Notifs_ prefs below flag it and raise the menu badge counters.
            PlayerPrefs.SetInt("Sticker" + albumOrder, 1);
            NGUITools.SetActive(rewardMission[albumOrder], true);

            if (rewardMission[albumOrder].name.Contains("Eyelids"))
            {

                Loader.loader.PreviewGraphics("Eyelids");
                PlayerPrefs.SetInt("Notifs_MakeUp_Eyelids", 1);
                PlayerPrefs.SetInt("Notifs_MakeUp", PlayerPrefs.GetInt("Notifs_MakeUp") + 1);
            }
            else if (rewardMission[albumOrder].name.Contains("Lips"))
            {
                Loader.loader.PreviewGraphics("Lips");
                PlayerPrefs.SetInt("Notifs_MakeUp_Lips", 1);
                PlayerPrefs.SetInt("Notifs_MakeUp", PlayerPrefs.GetInt("Notifs_MakeUp") + 1);
            }
            else if (rewardMission[albumOrder].name.Contains("Cheeks"))
            {
                Loader.loader.PreviewGraphics("Cheeks");
                PlayerPrefs.SetInt("Notifs_MakeUp_Cheeks", 1);
                PlayerPrefs.SetInt("Notifs_MakeUp", PlayerPrefs.GetInt("Notifs_MakeUp") + 1);
            }
            else if (rewardMission[albumOrder].name.Contains("Skins"))
            {
                Loader.loader.PreviewGraphics("Skins");
                PlayerPrefs.SetInt("Notifs_Skins", 1);
                PlayerPrefs.SetInt("Notifs_Dressing", PlayerPrefs.GetInt("Notifs_Dressing") + 1);
            }

            NGUITools.SetActive(bonusMissionMenu, true);
        }
        else
        {
            NGUITools.SetActive(bonusMissionMenu, false);
        }

        Sound.sound.Achievement();

        isAlbumCompleted = false;
        // The diamond amount comes from albumBonus for this page. Setting the page's bonus pref to
        // 1 then stops CheckAlbumBonus from paying again and hides the preview in
        // HideShowBonusMenu.
        Loader.loader.diamondsAdd = albumBonus[albumOrder];
        Loader.loader.DiamondsImmediate();
        PlayerPrefs.SetInt("Album" + albumOrder + "_Bonus", 1);
    }

    public void HideShowBonusMenu()
    {
        // The bonus preview stays visible until this page's bonus pref is 1.
        if (PlayerPrefs.GetInt("Album" + albumOrder.ToString() + "_Bonus") == 1)
        {
            NGUITools.SetActive(bonusPreview.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(bonusPreview.gameObject, true);
        }
    }

    public void ShowReward()
    {
        NGUITools.SetActive(bonusMenu.gameObject, false);
        // The scale is reset to zero so the next Screen_Scale play starts from nothing.
        bonusMenu.transform.localScale = Vector3.zero;

        // The item number comes from the reward's name after its category prefix; for example,
        // "Lips_3" sets fastAccessItemOrder to 3 before the Lips make-up menu opens.
        if (rewardMission[albumOrder].name.Contains("Skins"))
        {
            NotifsManager.notifs.InitDressingNotifs();
            Custom.custom.fastAccessItemOrder = int.Parse(rewardMission[albumOrder].name.Replace("Skins_", ""));
            Loader.loader.DressingOpen("Skins");
        }
        else if (rewardMission[albumOrder].name.Contains("Eyelids"))
        {
            NotifsManager.notifs.InitMakeUpNotifs();
            Custom.custom.fastAccessItemOrder = int.Parse(rewardMission[albumOrder].name.Replace("Eyelids_", ""));
            Loader.loader.MakeUpOpen("Eyelids");
        }
        else if (rewardMission[albumOrder].name.Contains("Lips"))
        {
            NotifsManager.notifs.InitMakeUpNotifs();
            Custom.custom.fastAccessItemOrder = int.Parse(rewardMission[albumOrder].name.Replace("Lips_", ""));
            Loader.loader.MakeUpOpen("Lips");
        }
        else if (rewardMission[albumOrder].name.Contains("Cheeks"))
        {
            NotifsManager.notifs.InitMakeUpNotifs();
            Custom.custom.fastAccessItemOrder = int.Parse(rewardMission[albumOrder].name.Replace("Cheeks_", ""));
            Loader.loader.MakeUpOpen("Cheeks");
        }
    }
}
