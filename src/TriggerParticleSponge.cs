/*
 * Counts sponge scrubs and, when the running shower reaches the character after at least two
 * scrubs while it is dirty, cleans it once: it resets dirt, grants the reward and a level-up, and
 * restores a third of life.
 */
using UnityEngine;

public class TriggerParticleSponge : MonoBehaviour {


    /// <summary>
    /// Set after the first reward and not cleared in this class, so this component rewards only
    /// once.
    /// </summary>
    bool isRewarded;

    public ParticleSystem bubble;

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Collider - Sponge")
        {
            // Each sponge entry counts as one scrub; the shower reward needs a count above 1.
            DirtManager.dirt.dirtCount++;
            TutoManager.tuto.DisableTutoSpongeBath();
            Sound.sound.Bubble();
            bubble.Play();
        }
        if(other.name == "Particle - Shower" && TriggerShower.isShower == true)
        {
            AnimationManager.animationManager.Shower();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.name == "Collider - Shower" && TriggerShower.isShower == true 
           && DirtManager.dirt.dirtCount > 1 && isRewarded == false && DirtManager.dirt.isDirt == true)
        {
            TutoManager.tuto.DisableTutoShowerBath();
            DirtManager.dirt.dirtCount = 0;
            DirtManager.dirt.isDirt = false;
            DirtManager.dirt.Reward();
            DirtManager.dirt.isLevelUp = 1;
            DirtManager.dirt.LevelUp();
            isRewarded = true;
            Loader.loader.LoadParticle("Coins");
            Sound.sound.Reward();

            // Resets the dirt timer and adds one to the saved wash count.
            PlayerPrefs.SetFloat("Dirt_Time", 0);
            PlayerPrefs.SetInt("wash", PlayerPrefs.GetInt("wash") + 1);

            DirtManager.dirt.Init();
            // Restores the 1/3 share of life that BarManager.Init gives for a clean body.
            BarManager.bar.addLife = 0.33333334f;
            BarManager.bar.BarLife();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Collider - Sponge")
        {
            Sound.sound.Bubble();
        }
        // Cancels any pending stop so that only the latest exit stops the bubbles, after a delay
        // of 0 to 0.1 s.
        CancelInvoke();
        Invoke("DisableBubble", Random.Range(0f, 0.1f));
    }

    void DisableBubble()
    {
        bubble.Stop();
    }
}
