/*
 * Each trigger callback shrinks about 1 in 25 of the bubble particles inside the trigger volume to
 * a random size below their current start size, then writes all of them back.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerParticleShower : MonoBehaviour {

    public ParticleSystem bubble;
    /// <summary>
    /// Reused on every callback so no new list is built each time.
    /// </summary>
    List<ParticleSystem.Particle> inside = new List<ParticleSystem.Particle>();

    void OnParticleTrigger()
    {
        int numInside = bubble.GetTriggerParticles(ParticleSystemTriggerEventType.Inside, inside);
        for (int i = 0; i < numInside; i++)
        {
            if (Random.Range(0, 25) == 1)
            {
                // Particle is a struct, so the copy is changed and stored back into the list, and
                // SetTriggerParticles then applies it.
                ParticleSystem.Particle p = inside[i];
                p.startSize = Random.Range(0f, p.startSize);
                inside[i] = p;
            }
            
        }
        bubble.SetTriggerParticles(ParticleSystemTriggerEventType.Inside, inside);
    }

}
