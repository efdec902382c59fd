/*
 * Exposes one ParticleSystem through static Play and Stop. The static is set in Start, so calls
 * made before then find it unset.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	public ParticleSystem particleGO;
	public static ParticleSystem particle;

	void Start()
	{
		particle = particleGO;
	}

    public static void Play()
    {
		particle.Play();
    }

	public static void Stop()
	{
		particle.Stop();
	}
}
