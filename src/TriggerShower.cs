/*
 * Turns the shower on or off together with its collider, sound and particles; the static isShower
 * flag lets the sponge trigger know when water is running.
 */
using UnityEngine;

public class TriggerShower : MonoBehaviour {
    public ParticleSystem showerParticle;
    public Collider showerCollider;
    public static bool isShower;
   

    public void EnableShower()
    {
        AnimationManager.animationManager.Shower();
        showerCollider.enabled = true;
        Sound.sound.Shower();
        showerParticle.Play();
        isShower = true;
    }

    public void DisableShower()
    {
        AnimationManager.animationManager.ShowerExit();
        showerCollider.enabled = false;
        Sound.sound.ShowerStop();
        showerParticle.Stop();
        isShower = false;
    }
}
