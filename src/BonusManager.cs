/*
 * Runs the daily login bonus and a random diamond gift. Awake reads the saved day index. Outside
 * the tutorial, Start advances the saved index on a new day, may schedule the gift, and schedules
 * the bonus popup. Bonus ticks off past days, highlights today and credits its reward, and
 * LoadParticle plays the effect that matches the same choice of reward.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour {

    public Animation bonusMenu;
    public TweenAlpha bonusMenuBG;
    public Animation rewardAnimation;
    internal int bonusDay;

    public UILabel[] coinsBonus;
    public UILabel[] diamondsBonus;
    public GameObject[] bonusCheck;
    public UISprite[] bonusBG;
    public Animation[] bonusAnimation;
    public BonusManager bonusManagerGO;
    public static BonusManager bonusManager;
    void Awake()
    {
        bonusManager = bonusManagerGO;
        // Read once; Start saves the next index but leaves this field as it is.
        bonusDay = PlayerPrefs.GetInt("Bonus");
    }
    public void Start()
    {
        if (!TutoManager.tuto.isTutoEnable)
        {
            if (TimeCompare.newDay)
            {
                // The popup in this session still uses the old index: a saved 2 shows slot 2 and
                // saves 3 for next time.
                PlayerPrefs.SetInt("Bonus", bonusDay + 1);
            }
            // Random.Range with ints excludes the upper bound, so 0..3 gives a 1 in 4 chance, and
            // only while levelBonusDiamond is 0.
            if (Random.Range(0, 4) == 1 && LevelManager.levelManager.levelBonusDiamond == 0)
            {
                Invoke("RewardDiamond", 2);
            }
            // No popup once the index reaches the number of coin slots.
            if (TimeCompare.newDay && bonusDay < coinsBonus.Length)
            {

                Invoke("Bonus", 1);
            }
        }
    }

    void RewardDiamond()
    {
        // The gift animation plays only once the home exists.
        if (Custom.custom.isHomeCreated)
        {
            Sound.sound.Gift();
            ActiveAnimation.Play(rewardAnimation, "Gift", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        }
    }

    void Bonus()
    {

        ActiveAnimation.Play(bonusMenu, "Screen_Scale", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        bonusMenuBG.PlayForward();
        bonusMenuBG.ResetToBeginning();



        // Checks only the slots before today; today and later slots are left as they are.
        for (int i = 0; i < bonusCheck.Length; i++)
        {
            if (i < bonusDay)
            {
                NGUITools.SetActive(bonusCheck[i], true);
            }
        }
        bonusBG[bonusDay].color = Color.green;
        bonusAnimation[bonusDay].Play();
        // Slot 7 gives one ticket. Other slots give coins when a coin label is set and diamonds
        // otherwise, and the amount is parsed from the label text, so that text must be a plain
        // integer or int.Parse throws.
        if (bonusDay == 7)
        {
            Loader.loader.ticketsAdd = 1;
            Loader.loader.TicketsImmediate();
        }
        else if (coinsBonus[bonusDay] != null)
        {
            Loader.loader.coinsAdd = int.Parse(coinsBonus[bonusDay].text);
            Loader.loader.CoinsImmediate();
        } 
        else
        {
            Loader.loader.diamondsAdd = int.Parse(diamondsBonus[bonusDay].text);
            Loader.loader.DiamondsImmediate();
        }
    }

    /// <summary>
    /// Uses the same branch order as Bonus, so the sound and particle match the reward given.
    /// </summary>
    public void LoadParticle()
    {
        if (bonusDay == 7)
        {
            Sound.sound.IAPPurchase();
            Loader.loader.LoadParticle("Purchase");
        }
        else if (coinsBonus[bonusDay] != null)
        {
            Sound.sound.Reward();
            Loader.loader.LoadParticle("Coins");
        } 
        else
        {
            Sound.sound.Reward();
            Loader.loader.LoadParticle("Gems");
        
        }
    }

}
