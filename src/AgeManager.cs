/*
 * Handles the age gate with a year picker, which sets the static currentAge, and a confirm action.
 * Confirming stores the IsCoppa pref: 1 when the picked value is 16 or less below the current
 * year, 2 otherwise. 0 means no answer has been saved yet. Init reads that pref on later launches,
 * or right after confirming. It sets the static isCoppa flag, hides the coppa objects when the
 * flag is 1, and starts Controller.
 */
using System;
using UnityEngine;

public class AgeManager : MonoBehaviour
{
    public UICenterOnChild centerChild;
    public GameObject[] coppa;
    public static int currentAge;
    public static bool isCoppa;

    void Start()
    {
        // The picker reports each newly centered item through this callback, so currentAge always
        // follows the selection.
        centerChild.onCenter = GetCenterIndex;

        // A stored 0 means the age question was never answered, so Init waits until AgeCheck
        // writes the pref.
        if (PlayerPrefs.GetInt("IsCoppa") != 0)
            Init();
    }

    void Init()
    {
        if (PlayerPrefs.GetInt("IsCoppa") == 1)
        {
            isCoppa = true;

            for (int i = 0; i < coppa.Length; i++)
            {
                NGUITools.SetActive(coppa[i], false);
            }
        }
        else
            isCoppa = false;

        Controller.Init();
    }

    public void AgeCheck()
    {
        // A currentAge of 0 means no valid item is centered, so confirming only plays the cancel
        // sound.
        if (currentAge != 0)
        {
            Sound.sound.IAPPurchase();

            // For example, a picked value 16 below the current year gives 16, so the pref is 1; a
            // value 17 below gives 17, so the pref is 2.
            if (DateTime.Today.Year - currentAge <= 16)
            {
                PlayerPrefs.SetInt("IsCoppa", 1);
                NGUITools.SetActive(TutoManager.tuto.ageMenu, false);
            }
            else
            {
                PlayerPrefs.SetInt("IsCoppa", 2);
                NGUITools.SetActive(TutoManager.tuto.ageMenu, false);
            }

            TutoManager.tuto.TutoGiftBirth();           
            VoiceManager.voice.Intro();

            // The pref is written above before Init runs, because Init reads it to set isCoppa.
            Init();
            Controller.InitAds();
        }
        else
        {
            Sound.sound.IAPCancel();
        }
    }

    void GetCenterIndex(GameObject CenteredItem)
    {
        // can be null if the selection is between two items, either because the selection is at the end or the middle of the animation
        if (CenteredItem != null && !CenteredItem.name.Contains("-"))
            currentAge = int.Parse(CenteredItem.name);
        else
            currentAge = 0;
    }
}
