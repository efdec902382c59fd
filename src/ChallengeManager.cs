/*
 * Runs a timed score challenge for one of several games. Its state lives in PlayerPrefs keys built
 * from the active icon's name. Start restores the countdown and challenge index, then Check and
 * Init build the display. ChallengeTimer ticks once a second until the countdown ends, and then
 * ReactiveChallenge picks another game. GetReward pays diamonds once the saved score reaches the
 * stored target while Challenge_Done is 1, then enters a waiting state with a shorter countdown.
 */
using UnityEngine;
using System;

public class ChallengeManager : MonoBehaviour
{
    /// <summary>
    /// Icons, rewards and targets are read with the same index, so icone needs at least
    /// reward.Length entries.
    /// </summary>
    public GameObject[] icone;
    public GameObject challengeDone;
    public int[] reward;
    public int[] scoreToReach;
    GameObject particle;
    public GameObject particleParent;
    public GameObject wait;
    public UILabel challengeDoneLabel;
    public UILabel rewardLabel;
    public UILabel scoreToReachLabel;
    public UILabel challengeTimer;
    public Animation rewardAnimation;
    public TweenAlpha rewardAnimationBG;
    public int challengeCurrentIndex;
    public int challengeIndex;
    /// <summary>
    /// Static; the seconds left in the current countdown, saved as Challenge_Timer.
    /// </summary>
    public static int timer;

    private void Start()
    {

        // The saved countdown is reduced by TimeCompare.timeDiff and written back, so a later
        // Start subtracts from the updated value.
        timer = PlayerPrefs.GetInt("Challenge_Timer") - (int)TimeCompare.timeDiff;
        PlayerPrefs.SetInt("Challenge_Timer", timer);
        challengeCurrentIndex = PlayerPrefs.GetInt("Challenge_Index");
        // A saved index at or beyond reward.Length becomes 7 and a negative one becomes 0 before
        // it indexes the arrays.
        if (challengeCurrentIndex >= reward.Length)
        {
            challengeCurrentIndex = 7;
        }
        else if (challengeCurrentIndex < 0)
        {
            challengeCurrentIndex = 0;
        }
        Check();
        Init();
        // Cancelling first keeps a single repeating ChallengeTimer, since OnApplicationPause calls
        // Start again on resume.
        CancelInvoke("ChallengeTimer");
        InvokeRepeating("ChallengeTimer", 0, 1);

    }


    void Init()
    {

        // All icons are hidden first; the block below shows only the active one, and only while a
        // challenge is open.
        for (int i = 0; i < reward.Length; i++)
        {
            NGUITools.SetActive(icone[i], false);
        }
        if (PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_BestScore") > scoreToReach[challengeCurrentIndex] && PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_Challenge") == 0)
        {
            // Picks the largest multiplier, from 5 down to 1, that the best score beats. With a
            // target of 100 and a best of 350, i = 3 triples the reward. The target then becomes
            // 80% of the best, here 280.
            for (int i = 5; i > 0; i--)
            {
                if (PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_BestScore") > scoreToReach[challengeCurrentIndex] * i)
                {
                    reward[challengeCurrentIndex] = reward[challengeCurrentIndex] * i;
                    break;
                }
            }
            scoreToReach[challengeCurrentIndex] = (int)(0.8f * PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_BestScore"));

        }
        // Only when no reward is pending or waiting is the target raised to 80% of the best score.
        // It is then stored under the game's _Challenge key, which Check and GetReward compare the
        // score against.
        if (PlayerPrefs.GetInt("Challenge_Done") == 0 && PlayerPrefs.GetInt("Challenge_Wait") == 0)
        {
            if (scoreToReach[challengeCurrentIndex] < PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_BestScore"))
            {
                scoreToReach[challengeCurrentIndex] = (int)(0.8f * PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_BestScore"));
            }
            NGUITools.SetActive(icone[challengeCurrentIndex], true);
            PlayerPrefs.SetInt("Game_" + icone[challengeCurrentIndex].name + "_Challenge", scoreToReach[challengeCurrentIndex]);
        }

        rewardLabel.text = "+" + reward[challengeCurrentIndex].ToString();
        scoreToReachLabel.text = scoreToReach[challengeCurrentIndex].ToString();
    }

    void ChallengeTimer()
    {
        // Runs each second via InvokeRepeating. PlayerPrefs is written only when the value is a
        // multiple of 20, so the saved value can trail the live one by up to 19 seconds.
        if (timer > 0)
        {
            timer--;
            if (timer % 20 == 0)
            {
                PlayerPrefs.SetInt("Challenge_Timer", timer);
            }
            // Hours is only the hour part of the span, so 36000 displays as 10:00:00.
            TimeSpan t = TimeSpan.FromSeconds(timer);

            string answer = string.Format("{0:D2}:{1:D2}:{2:D2}",
                            t.Hours,
                            t.Minutes,
                            t.Seconds);

            challengeTimer.text = answer;
        }
        else
        {
            // At zero a new challenge starts, and timer is reset, so later ticks count down again.
            ReactiveChallenge();
           
        }
    }

    void ReactiveChallenge()
    {
        PlayerPrefs.SetInt("Challenge_Wait", 0);
        PlayerPrefs.SetInt("Game_" + icone[challengeCurrentIndex].name + "_Challenge", 0);
        // 36000 seconds gives the new challenge a ten-hour window.
        PlayerPrefs.SetInt("Challenge_Timer", 36000);
        timer = 36000;
        // Chooses a game other than the current one. If the random pick equals it, the next index
        // is used, or the previous one at the end, so with 8 entries a repeated pick of 7 gives 6.
        challengeIndex = UnityEngine.Random.Range(0, reward.Length);
        if (challengeIndex != challengeCurrentIndex)
        {
            PlayerPrefs.SetInt("Challenge_Index", challengeIndex);
            challengeCurrentIndex = challengeIndex;
        }
        else if (challengeIndex + 1 < reward.Length)
        {
            PlayerPrefs.SetInt("Challenge_Index", challengeIndex + 1);
            challengeCurrentIndex = challengeIndex + 1;
        }
        else
        {
            PlayerPrefs.SetInt("Challenge_Index", challengeIndex - 1);
            challengeCurrentIndex = challengeIndex - 1;
        }
        PlayerPrefs.SetInt("Notifs_Achievements", 0);
        NGUITools.SetActive(challengeDone, true);
        NGUITools.SetActive(icone[challengeCurrentIndex], true);
        PlayerPrefs.SetInt("Game_" + icone[challengeCurrentIndex].name + "_Score", 0);
        PlayerPrefs.SetInt("Challenge_Done", 0);
        NGUITools.SetActive(wait, false);
        Init();
    }

    void Check()
    {
        // A met target with Challenge_Done set raises a notification through NotifsManager; a
        // pending wait hides the icons and shows the wait view.
        if (PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_Score") >= PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_Challenge") && PlayerPrefs.GetInt("Challenge_Done") == 1)
        {
            NotifsManager.notifs.GameNotifs();
        }
        if (PlayerPrefs.GetInt("Challenge_Wait") == 1)
        {
            ChallengeWait();
        }
    }

    void ChallengeWait()
    {
        NGUITools.SetActive(challengeDone, false);
        for (int i = 0; i < reward.Length; i++)
        {
            NGUITools.SetActive(icone[i], false);
        }

        NGUITools.SetActive(wait, true);

    }

    public void GetReward()
    {
        // Pays only when the saved score reaches the stored target and Challenge_Done is 1;
        // otherwise the call does nothing.
        if (PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_Score") >= PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_Challenge") && PlayerPrefs.GetInt("Challenge_Done") == 1)
        {
            ChallengeWait();
            // Counts claimed rewards for the challenger achievement, which Trophy reports as
            // progress out of 25.
            PlayerPrefs.SetInt("challenger", PlayerPrefs.GetInt("challenger") + 1);
            PlayerPrefs.SetInt("Notifs_Achievements", 0);
            PlayerPrefs.SetInt("Challenge_Wait", 1);
            // Applies the same 5-to-1 multiplier search as Init before the payout.
            for (int i = 5; i > 0; i--)
            {
                if (PlayerPrefs.GetInt("Game_" + icone[challengeCurrentIndex].name + "_BestScore") > scoreToReach[challengeCurrentIndex] * i)
                {
                    reward[challengeCurrentIndex] = reward[challengeCurrentIndex] * i;
                    break;
                }
            }
            PlayerPrefs.SetInt("Game_" + icone[challengeCurrentIndex].name + "_Challenge", 0);
            PlayerPrefs.SetInt("Game_" + icone[challengeCurrentIndex].name + "_Score", 0);
            PlayerPrefs.SetInt("Challenge_Done", 0);
            // The reward goes to Loader as diamondsAdd and is applied by DiamondsImmediate.
            Loader.loader.diamondsAdd = reward[challengeCurrentIndex];
            Loader.loader.DiamondsImmediate();
            Sound.sound.Reward();
            LoadParticle();
            challengeDoneLabel.text = "+" + reward[challengeCurrentIndex].ToString();
            // A three-hour wait of 10800 seconds follows; when it ends, ChallengeTimer calls
            // ReactiveChallenge.
            PlayerPrefs.SetInt("Challenge_Timer", 10800);
            timer = 10800;

            Sound.sound.Bonus();
            ActiveAnimation.Play(rewardAnimation, "Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
            rewardAnimationBG.PlayForward();
            rewardAnimationBG.ResetToBeginning();
        }
    }

    public void LoadParticle()
    {
        // Spawns at most one particle at a time. DestroyParticle clears the field a second later,
        // so the next reward can spawn another.
        if (particle == null)
        {
            particle = NGUITools.AddChild(particleParent, Resources.Load("Particles/Particle - Gems") as GameObject);

            Invoke("DestroyParticle", 1);
        }

    }

    void DestroyParticle()
    {
        NGUITools.Destroy(particle);
        particle = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// On resume Start reruns, applying TimeCompare.timeDiff to the saved timer again and
    /// restarting the tick.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            Start();
        }
    }

}
