/*
 * Tracks four character stats (food, joy, energy, life) as target values, steps them once a second
 * through InvokeRepeating, and each frame eases the matching UISprite fill toward its target. Init
 * restores saved values from PlayerPrefs, rebuilds life from the dirt and teeth flags, applies the
 * offline gap in TimeCompare.timeDiff and schedules the ticks and a 10-second save. Other scripts
 * change a bar by setting its add or substract field and then calling the matching Bar method,
 * which applies the change and clears it. The sleep and play flags are mirrored in PlayerPrefs,
 * and Quit and SaveBar write the bar values back.
 */
using UnityEngine;

public class BarManager : MonoBehaviour
{

    /// <summary>
    /// Set to the current energy when Sleep starts a nap, saved under Character_EnergyDiff and read
    /// back in Init.
    /// </summary>
    public float energyDiff;
    public float joyDiff;
    /// <summary>
    /// Number of one-second ticks a full bar takes to drain; each tick subtracts 1/joySpeed, so a
    /// value of 300 empties 1.0 in 300 ticks, and Init divides the offline gap by the same value.
    /// </summary>
    public float joySpeed;
    public float foodSpeed;
    public float lifeSpeed;
    public float energySpeed;
    /// <summary>
    /// Refill counterparts of the drain speeds, used while the matching up flag is 1 or, in Init,
    /// while playing or sleeping.
    /// </summary>
    public float joyUp_Speed;
    public float lifeUp_Speed;
    public float energyUp_Speed;
    /// <summary>
    /// Target values the sprites ease toward; clamped to 0..1, except food, which allows up to 1.5.
    /// </summary>
    internal float joyNow;
    internal float foodNow;
    internal float lifeNow;
    internal float energyNow;
    /// <summary>
    /// A value of 1 makes the next ticks raise the bar instead of draining it.
    /// </summary>
    internal int joyUp;
    internal int energyUp;
    /// <summary>
    /// One-shot deltas from other scripts; the next call of the matching Bar method applies them
    /// and resets them to 0.
    /// </summary>
    internal float substractJoy;
    internal float substractLife;
    internal float substractEnergy;
    internal float substractFood;
    internal float addFood;
    internal float addLife;
    internal float addEnergy;
    internal float addJoy;
    bool isTired;
    internal bool isSleeping;
    internal bool isPlaying;

    public UISprite joy;
    public UISprite food;
    public UISprite life;
    public UISprite energy;
    /// <summary>
    /// Shared instance, filled from barGO in Awake so other scripts can reach it through
    /// BarManager.bar.
    /// </summary>
    public static BarManager bar;
    public BarManager barGO;

    void Awake()
    {
        bar = barGO;
    }

    /// <summary>
    /// Moves each fill by 0.01 per frame toward its target and stops inside a ±0.01 band so it does
    /// not jitter; a fill of 0.5 with a target of 0.8 arrives in about 30 frames.
    /// </summary>
    void Update()
    {
        
        if (food.fillAmount < foodNow - 0.01f)
        {
            food.fillAmount = food.fillAmount + 0.01f;
        } 
        else if (food.fillAmount > foodNow + 0.01f)
        {
            food.fillAmount = food.fillAmount - 0.01f;
        }

        if (life.fillAmount < lifeNow - 0.01f)
        {
            life.fillAmount = life.fillAmount + 0.01f;
        }
        else if (life.fillAmount > lifeNow + 0.01f)
        {
            life.fillAmount = life.fillAmount - 0.01f;
        }

        if (energy.fillAmount < energyNow - 0.01f)
        {
            energy.fillAmount = energy.fillAmount + 0.01f;
        }
        else if (energy.fillAmount > energyNow + 0.01f)
        {
            energy.fillAmount = energy.fillAmount - 0.01f;
        }

        if (joy.fillAmount < joyNow - 0.01f)
        {
            joy.fillAmount = joy.fillAmount + 0.01f;
        }
        else if (joy.fillAmount > joyNow + 0.01f)
        {
            joy.fillAmount = joy.fillAmount - 0.01f;
        }

    }

    public void Init()
    {
        // During the tutorial the saved values are not loaded and the current ones are kept.
        if (!TutoManager.tuto.isTutoEnable)
        {
            foodNow = PlayerPrefs.GetFloat("Character_BarFood");
            joyNow = PlayerPrefs.GetFloat("Character_BarJoy");
            energyNow = PlayerPrefs.GetFloat("Character_BarEnergy"); 
            // Life is rebuilt from the hygiene flags: a clean body gives 1/3, each clean row of
            // teeth 1/6, and a clean laser 1/3, so all clean gives 1.0 and a dirty body with
            // everything else clean gives 2/3.
            if (DirtManager.dirt.isDirt)
            {
                lifeNow = 0;
            } 
            else
            {
                lifeNow = 0.33333334f;
            }
            if (!TeethManager.teeth.isUpperTeethDirt)
            {
                lifeNow = lifeNow + 0.16666667f;
            }
            if (!TeethManager.teeth.isLowerTeethDirt)
            {
                lifeNow = lifeNow + 0.16666667f;
            }
            if (!TeethManager.teeth.isLaserDirt)
            {
                lifeNow = lifeNow + 0.33333334f;
            }
        }

        // These checks only set the flags to true; a saved 0 leaves whatever value is already in
        // memory.
        if (PlayerPrefs.GetInt("Character_IsPlaying") == 1)
        {
            isPlaying = true;
        }
        if (PlayerPrefs.GetInt("Character_IsSleeping") == 1)
        {
            isSleeping = true;
            energyUp = 1;
        }

        // Cancelling first keeps a repeated Init, such as one on resume, from stacking a second
        // set of timers.
        CancelInvoke("BarJoy");
        CancelInvoke("BarFood");
        CancelInvoke("BarLife");
        CancelInvoke("BarEnergy");
        CancelInvoke("SaveBar");
        InvokeRepeating("BarJoy", 0, 1);
        InvokeRepeating("BarFood", 0, 1);
        InvokeRepeating("BarLife", 0, 1);
        InvokeRepeating("BarEnergy", 0, 1);
        InvokeRepeating("SaveBar", 10, 10);
        PlayerPrefs.SetFloat("Character_TimeDiff", 0);
        
        joyDiff = PlayerPrefs.GetFloat("Character_JoyDiff", energyDiff);
        energyDiff = PlayerPrefs.GetFloat("Character_EnergyDiff", energyDiff);
        // Applies the offline drain in one step; a timeDiff of 600 with a foodSpeed of 1200 lowers
        // food by 0.5.
        foodNow = Mathf.Clamp(foodNow - TimeCompare.timeDiff / foodSpeed, 0, 1.5f);

        // While sleeping, energy rises over the gap instead of falling.
        if (!isSleeping)
        {
            energyNow = Mathf.Clamp(energyNow - TimeCompare.timeDiff / energySpeed, 0, 1f);
        } 
        else
        {
            energyNow = Mathf.Clamp(energyNow + TimeCompare.timeDiff / energyUp_Speed, 0, 1f);
        }

        if (!isPlaying)
        {
            joyNow = Mathf.Clamp(joyNow - TimeCompare.timeDiff / joySpeed, 0, 1f);
        } 
        else
        {
            joyNow = Mathf.Clamp(joyNow + TimeCompare.timeDiff / joyUp_Speed, 0, 1);
        }

        // A play state left over from before the pause is closed with a level-up; sleep is cleared
        // here only when play was also set.
        if (isPlaying)
        {
            LevelManager.levelManager.LevelUp();
            IsPlayingFalse();
            if (isSleeping)
            {
                LevelManager.levelManager.LevelUp();
                IsSleepingFalse();
            }
        }
    }

    /// <summary>
    /// Outside the tutorial, asks the LevelManager for a bar-level gain of 10.
    /// </summary>
    void LevelUp()
    {
        if (!TutoManager.tuto.isTutoEnable)
        {
            LevelManager.levelManager.addLevel = 10;
            LevelManager.levelManager.BarLevel();
        }
    }

    /// <summary>
    /// Runs one tick of each bar at once, so it also applies one step of drain or refill.
    /// </summary>
    public void InitCharacter()
    {
        BarJoy();
        BarFood();
        BarEnergy();
        BarLife();
    }

    public void IsPlayingFalse()
    {
        PlayerPrefs.SetInt("Character_IsPlaying", 0);
        isPlaying = false;
    }

    public void IsPlayingTrue()
    {
        PlayerPrefs.SetInt("Character_IsPlaying", 1);
        isPlaying = true;
    }

    /// <summary>
    /// Leaves energyUp unchanged; Sleep sets it to 1 right after calling this.
    /// </summary>
    public void IsSleepingTrue()
    {
        PlayerPrefs.SetInt("Character_IsSleeping", 1);
        isSleeping = true;
    }

    /// <summary>
    /// Also resets energyUp, so energy drains again from the next tick.
    /// </summary>
    public void IsSleepingFalse()
    {
        PlayerPrefs.SetInt("Character_IsSleeping", 0);
        isSleeping = false;
        energyUp = 0;
    }



    /// <summary>
    /// Applies one tick of drift, then the pending deltas. When a delta was pending it clears it
    /// and calls itself, which adds a second drift step. With joyNow 0.5, joySpeed 100 and addJoy
    /// 0.1, the result is 0.49, then 0.59, then 0.58.
    /// </summary>
    public void BarJoy()
    {
        if (joyUp == 1)
        {
            joyNow = Mathf.Clamp(joyNow + 1f / joyUp_Speed, 0, 1);
        } 
        else
        {
            joyNow = Mathf.Clamp(joyNow - 1f / joySpeed, 0, 1);
        }
        joyNow = Mathf.Clamp(joyNow + addJoy - substractJoy, 0, 1);
        if (addJoy != 0 || substractJoy != 0)
        {
            addJoy = 0;
            substractJoy = 0;
            BarJoy();
        }
    }

    public void BarFood()
    {
        // The Fat animation check runs on every food tick, before the drain.
        AnimationManager.animationManager.Fat();
        foodNow = Mathf.Clamp(foodNow - 1f / foodSpeed, 0, 1.5f);
        foodNow = Mathf.Clamp(foodNow + addFood - substractFood, 0, 1.5f);
        if (addFood != 0 || substractFood != 0)
        {
            substractFood = 0;
            addFood = 0;
            BarFood();
        }
    }

    /// <summary>
    /// Life has no drift over time and changes only through its deltas; the recursive call finds
    /// them cleared and changes nothing.
    /// </summary>
    public void BarLife()
    {
        lifeNow = Mathf.Clamp(lifeNow + addLife - substractLife , 0, 1);
        if (addLife != 0 || substractLife != 0)
        {
            addLife = 0;
            substractLife = 0;
            BarLife();
        }
    }

    public void BarEnergy()
    {
        if(energyUp == 1)
        {
            energyNow = Mathf.Clamp(energyNow + 1f / energyUp_Speed, 0, 1);
        } 
        else
        {
            energyNow = Mathf.Clamp(energyNow - 1f / energySpeed, 0, 1);
        }
        energyNow = Mathf.Clamp(energyNow + addEnergy - substractEnergy, 0, 1);
        if (addEnergy != 0 || substractEnergy != 0)
        {
            addEnergy = 0;
            substractEnergy = 0;
            BarEnergy();
        }
    }

    /// <summary>
    /// Toggles sleep. Waking gives a level-up. Falling asleep shows an ad, stores the current
    /// energy and starts the energy refill. In the tutorial it only turns off the tutorial light.
    /// </summary>
    public void Sleep()
    {
        if (!TutoManager.tuto.isTutoEnable)
        {
            if (isSleeping)
            {
                LevelManager.levelManager.LevelUp();
                IsSleepingFalse();
            } else
            {

                IDManager.ShowAdsImmediate();
                energyDiff = energyNow;
                PlayerPrefs.SetFloat("Character_EnergyDiff", energyDiff);
                IsSleepingTrue();
                energyUp = 1;
            }
        } else
        {
            TutoManager.tuto.DisableTutoLight();
        }
    }

    /// <summary>
    /// Wakes with a level-up only if the character is asleep, and does nothing during the tutorial.
    /// </summary>
    public void AwakeIfSleep()
    {
        if (!TutoManager.tuto.isTutoEnable)
        {
            if (isSleeping)
            {
                LevelManager.levelManager.LevelUp();
                IsSleepingFalse();
            }
        }
            
    }

    /// <summary>
    /// Starts play and ends any sleep without a level-up, then stores the current joy under
    /// Character_JoyDiff.
    /// </summary>
    public void Play()
    {
        IsPlayingTrue();
        IsSleepingFalse();
        PlayerPrefs.SetFloat("Character_JoyDiff", joyNow);
    }

    /// <summary>
    /// Energy at or below 0.3 counts as tired; the tutoGame object is shown only when the character
    /// is tired and no subscription is active.
    /// </summary>
    public void TooTiredToPLay()
    {
        if (energyNow <= 0.3f)
        {
            isTired = true;
        } 
        else
        {
            isTired = false;
        }
        if (isTired == true && Controller.isSubscriptionEnable == false)
        {
            NGUITools.SetActive(Loader.loader.tutoGame, true);
        } 
        else
        {
            NGUITools.SetActive(Loader.loader.tutoGame, false);
        }
    }

    /// <summary>
    /// Calls AddJoy every second, starting now, until StopCuddleJoy cancels it.
    /// </summary>
    public void CuddleJoy()
    {
        InvokeRepeating("AddJoy", 0, 1);
    }

    /// <summary>
    /// Joy always rises by 0.1 per call. Level progress of 5 is granted only outside the tutorial,
    /// while awake, and while joy is below 0.9.
    /// </summary>
    void AddJoy()
    {
        if (!TutoManager.tuto.isTutoEnable)
        {
            if (!bar.isSleeping)
            {
                if (joyNow < 0.9f)
                {
                    LevelManager.levelManager.addLevel = 5;
                    LevelManager.levelManager.BarLevel();
                }
            }
        }
        addJoy = 0.1f;
        BarJoy();  
    }

    public void StopCuddleJoy()
    {
        CancelInvoke("AddJoy");
    }

    /// <summary>
    /// Saves the play flag, food, joy and energy; life is not saved because Init rebuilds it from
    /// the hygiene flags.
    /// </summary>
    public void Quit()
    {
        IsPlayingFalse();
        PlayerPrefs.SetFloat("Character_BarFood", foodNow);
        PlayerPrefs.SetFloat("Character_BarJoy", joyNow);
        PlayerPrefs.SetFloat("Character_BarEnergy", energyNow);
    }


    /// <summary>
    /// Saves on pause and runs Init on resume, which also applies the time spent away.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if(paused)
        {
            Quit();
        }
        if(!paused)
        {
            Init();
        }
    }

    /// <summary>
    /// Runs every 10 seconds after a first 10-second delay, as scheduled in Init.
    /// </summary>
    void SaveBar()
    {
        PlayerPrefs.SetFloat("Character_BarFood", foodNow);
        PlayerPrefs.SetFloat("Character_BarJoy", joyNow);
        PlayerPrefs.SetFloat("Character_BarEnergy", energyNow);
    }


}
