/*
 * Plays the character's and the animal's voice lines through two AudioSources and exposes the
 * instance through a static field for other managers. Each method assigns one clip and plays it,
 * doing nothing when the source is inactive or disabled; the numbered variants pick an array
 * element from the caller's number, starting at index 1. The caress and sleeping lines loop by
 * rescheduling themselves with Invoke after the clip's length until their stop method or WakeUp
 * cancels them. Start sets the character's pitch once from a saved growth value.
 */
using UnityEngine;

public class VoiceManager : MonoBehaviour
{
    private void Awake()
    {
        // As in CharacterManager, the static comes from the inspector-wired voiceGO and is set in
        // Awake, ahead of other objects' Start methods.
        VoiceManager.voice = this.voiceGO;
    }

    private void Start()
    {
        this.Pitch();
    }

    public void Intro()
    {
        // The isActiveAndEnabled guard means calls made while the source or its object is off are
        // dropped, not queued.
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.introClip;
            this.character.Play();
        }
    }

    public void Hello()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.helloClip;
            this.character.Play();
        }
    }

    /// <summary>
    /// random selects koClip[1] to koClip[3]; element 0 is never read here, so the array needs at
    /// least four entries. Any other value leaves the current clip assigned and plays it again.
    /// </summary>
    public void Ko(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.koClip[1];
                break;
            case 2:
                this.character.clip = this.koClip[2];
                break;
            case 3:
                this.character.clip = this.koClip[3];
                break;
            }
            this.character.Play();
        }
    }

    /// <summary>
    /// After starting the clip it schedules itself to run again after the clip's length. When that
    /// call fires the invoke is no longer pending, so IsInvoking is false and the next one is
    /// scheduled; the guard only blocks a second chain when Caresse is called while one is waiting.
    /// The loop ends when CaresseStop cancels it or when the source is inactive as the scheduled
    /// call fires.
    /// </summary>
    public void Caresse()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.caresseClip;
            this.character.Play();
            if (!IsInvoking("Caresse"))
            {
                Invoke("Caresse", this.caresseClip.length);
            }
        }
    }

    /// <summary>
    /// Animal lines use the separate animal source, so they are gated by its state and can sound
    /// alongside a character line.
    /// </summary>
    public void AnimalHappy()
    {
        if (this.animal.isActiveAndEnabled)
        {
            this.animal.clip = this.animalHappyClip;
            this.animal.Play();
        }
    }

    public void AnimalSad()
    {
        if (this.animal.isActiveAndEnabled)
        {
            this.animal.clip = this.animalSadClip;
            this.animal.Play();
        }
    }

    /// <summary>
    /// Acts only while the caress clip is the assigned one; clearing the clip afterwards makes a
    /// repeated call skip both steps.
    /// </summary>
    public void CaresseStop()
    {
        if (this.character.clip == this.caresseClip)
        {
            CancelInvoke("Caresse");
            this.character.clip = null;
        }
    }

    /// <summary>
    /// Unlike Caresse, the reschedule sits outside the active check, so the chain keeps firing
    /// every sleepingClip.length seconds while the character is off and becomes audible again once
    /// its source is active.
    /// </summary>
    public void Sleeping()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.sleepingClip;
            this.character.Play();
        }
        if (!IsInvoking("Sleeping"))
        {
            Invoke("Sleeping", this.sleepingClip.length);
        }
    }

    /// <summary>
    /// Same pattern as CaresseStop, keyed on the sleeping clip.
    /// </summary>
    public void SleepingStop()
    {
        if (this.character.clip == this.sleepingClip)
        {
            CancelInvoke("Sleeping");
            this.character.clip = null;
        }
    }

    /// <summary>
    /// Maps the saved Character_Grow value to the voice pitch: 1 gives 1.1 and each step up to 9
    /// lowers it by 0.025, so 5 gives 1.0 and 9 gives 0.9; 10 and 11 reuse 1.1 and 0.9. Any other
    /// value, including the 0 that GetInt returns for a missing key, keeps the current pitch. It
    /// runs from Start, so a later change to the key applies only if Pitch is called again.
    /// </summary>
    public void Pitch()
    {
        switch (PlayerPrefs.GetInt("Character_Grow"))
        {
        default:
            return;
        case 1:
            this.character.pitch = 1.1f;
            return;
        case 2:
            this.character.pitch = 1.075f;
            return;
        case 3:
            this.character.pitch = 1.05f;
            return;
        case 4:
            this.character.pitch = 1.025f;
            return;
        case 5:
            this.character.pitch = 1f;
            return;
        case 6:
            this.character.pitch = 0.975f;
            return;
        case 7:
            this.character.pitch = 0.95f;
            return;
        case 8:
            this.character.pitch = 0.925f;
            return;
        case 9:
            this.character.pitch = 0.9f;
            return;
        case 10:
            this.character.pitch = 1.1f;
            return;
        case 11:
            this.character.pitch = 0.9f;
            return;
        }
    }

    public void Home(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.homeClip[1];
                break;
            case 2:
                this.character.clip = this.homeClip[2];
                break;
            case 3:
                this.character.clip = this.homeClip[3];
                break;
            }
            this.character.Play();
        }
    }

    public void Dressing(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.dressingClip[1];
                break;
            case 2:
                this.character.clip = this.dressingClip[2];
                break;
            case 3:
                this.character.clip = this.dressingClip[3];
                break;
            }
            this.character.Play();
        }
    }

    /// <summary>
    /// Sleep and Hungry accept 1 to 4, so their arrays need five entries, with element 0 unused.
    /// </summary>
    public void Sleep(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.sleepClip[1];
                break;
            case 2:
                this.character.clip = this.sleepClip[2];
                break;
            case 3:
                this.character.clip = this.sleepClip[3];
                break;
            case 4:
                this.character.clip = this.sleepClip[4];
                break;
            }
            this.character.Play();
        }
    }

    public void Hungry(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.hungryClip[1];
                break;
            case 2:
                this.character.clip = this.hungryClip[2];
                break;
            case 3:
                this.character.clip = this.hungryClip[3];
                break;
            case 4:
                this.character.clip = this.hungryClip[4];
                break;
            }
            this.character.Play();
        }
    }

    /// <summary>
    /// Only 1 and 2 are mapped. The Sleeping loop is cancelled only inside the active check, so a
    /// wake-up while the source is off leaves that loop scheduled.
    /// </summary>
    public void WakeUp(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.awakeClip[1];
                break;
            case 2:
                this.character.clip = this.awakeClip[2];
                break;
            }
            this.character.Play();
            CancelInvoke("Sleeping");
        }
    }

    public void Eat(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.eatClip[1];
                break;
            case 2:
                this.character.clip = this.eatClip[2];
                break;
            case 3:
                this.character.clip = this.eatClip[3];
                break;
            }
            this.character.Play();
        }
    }

    public void Potion()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.potionClip;
            this.character.Play();
        }
    }

    public void Gift()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.giftClip;
            this.character.Play();
        }
    }

    public void Full(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.fullClip[1];
                break;
            case 2:
                this.character.clip = this.fullClip[2];
                break;
            case 3:
                this.character.clip = this.fullClip[3];
                break;
            }
            this.character.Play();
        }
    }

    public void ShowerEnd(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.showerEndClip[1];
                break;
            case 2:
                this.character.clip = this.showerEndClip[2];
                break;
            case 3:
                this.character.clip = this.showerEndClip[3];
                break;
            }
            this.character.Play();
        }
    }

    public void Head(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.headClip[1];
                break;
            case 2:
                this.character.clip = this.headClip[2];
                break;
            case 3:
                this.character.clip = this.headClip[3];
                break;
            }
            this.character.Play();
        }
    }

    /// <summary>
    /// Hip draws from bodyClip, indices 1 to 3.
    /// </summary>
    public void Hip(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.bodyClip[1];
                break;
            case 2:
                this.character.clip = this.bodyClip[2];
                break;
            case 3:
                this.character.clip = this.bodyClip[3];
                break;
            }
            this.character.Play();
        }
    }

    /// <summary>
    /// The foot methods map only 1 and 2, each from its own left or right array.
    /// </summary>
    public void FootLeft(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.footLeftClip[1];
                break;
            case 2:
                this.character.clip = this.footLeftClip[2];
                break;
            }
            this.character.Play();
        }
    }

    public void FootRight(int random)
    {
        if (this.character.isActiveAndEnabled)
        {
            switch (random)
            {
            case 1:
                this.character.clip = this.footRightClip[1];
                break;
            case 2:
                this.character.clip = this.footRightClip[2];
                break;
            }
            this.character.Play();
        }
    }

    public void Teeth()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.teethClip;
            this.character.Play();
        }
    }

    public void Ear()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.earClip;
            this.character.Play();
        }
    }

    public void BabyOrGrow()
    {
        if (this.character.isActiveAndEnabled)
        {
            this.character.clip = this.babyOrGrowClip;
            this.character.Play();
        }
    }

    /// <summary>
    /// Shared by every character line; assigning a new clip and calling Play replaces whatever it
    /// was playing, so one character line sounds at a time.
    /// </summary>
    public AudioSource character;

    public AudioSource animal;

    public AudioClip introClip;

    public AudioClip[] sleepClip;

    public AudioClip[] hungryClip;

    public AudioClip[] awakeClip;

    public AudioClip[] eatClip;

    public AudioClip[] bodyClip;

    public AudioClip[] headClip;

    public AudioClip[] fullClip;

    public AudioClip[] showerEndClip;

    public AudioClip[] koClip;

    public AudioClip[] dressingClip;

    public AudioClip[] homeClip;

    /// <summary>
    /// Its length sets the caress loop period, and CaresseStop compares the assigned clip against
    /// it.
    /// </summary>
    public AudioClip caresseClip;

    /// <summary>
    /// Its length sets the sleeping loop period, and SleepingStop compares the assigned clip
    /// against it.
    /// </summary>
    public AudioClip sleepingClip;

    public AudioClip potionClip;

    public AudioClip[] footLeftClip;

    public AudioClip[] footRightClip;

    public AudioClip babyOrGrowClip;

    public AudioClip teethClip;

    public AudioClip earClip;

    public AudioClip helloClip;

    public AudioClip giftClip;

    public AudioClip animalHappyClip;

    public AudioClip animalSadClip;

    public VoiceManager voiceGO;

    public static VoiceManager voice;
}
