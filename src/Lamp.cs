/*
 * Updates the lamp and the free energy potion button from the current state. Outside dressing and
 * home, the lamp shows only while the character sleeps. Outside the tutorial, the potion button
 * shows when energy is at most 0.5, there is no subscription and isPotionFree is set.
 */
using UnityEngine;

public class Lamp : MonoBehaviour
{
    public GameObject potionVideo;
    public GameObject lamp;
    /// <summary>
    /// Static, so every Lamp shares it; it starts as true.
    /// </summary>
    public static bool isPotionFree = true;

    public void LampOnOff()
    {
        if (!Custom.custom.isDressing && !Custom.custom.isHome)
        {
            if (!BarManager.bar.isSleeping)
            {
                NGUITools.SetActive(this.lamp, false);
            }
            else
            {
                NGUITools.SetActive(this.lamp, true);
            }
            if (!TutoManager.tuto.isTutoEnable)
            {
                if (BarManager.bar.energyNow <= 0.5f && !Controller.isSubscriptionEnable)
                {
                    // When isPotionFree is false, the button keeps its current state rather than
                    // being hidden.
                    if (isPotionFree)
                    {
                        NGUITools.SetActive(potionVideo, true);
                    }
                }
                else
                {
                    NGUITools.SetActive(potionVideo, false);
                }
            }
        }
        else
        {
            NGUITools.SetActive(this.lamp, false);
        }
    }
}
