/*
 * Skins closes the island bonus graphics and opens the dressing room on Skins. Destroy then shows
 * a rating prompt or an ad depending on the level, and removes the islands menu graphics.
 */
using UnityEngine;

public class IslandBonus : MonoBehaviour
{
    public void Skins()
    {
        Loader.loader.BonusGraphicsDestroy();
        Loader.loader.ColliderFadeEnable();
        Loader.loader.DressingOpen("Skins");
        Destroy();
    }

    private void Destroy()
    {
        if (PlayerPrefs.GetInt("Rate") == 1 && LevelManager.levelManager.currentLevel >= 4)
        {
            RateManager.RatePrompt();
        }
        else if (LevelManager.levelManager.currentLevel >= 3)
        {
            IDManager.ShowAdsImmediate();
        }
        Loader.loader.IslandsMenuGraphicsDestroy();
    }
}
