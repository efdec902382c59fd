/*
 * Plays the visitor's voice lines and the animal's sound on two AudioSources, matching the variant
 * numbers VisitorAnimationManager sends to its Animator. Pitch makes the voice lower as the GROW
 * band rises. Sleeping loops the sleeping clip by re-invoking itself until SleepingStop cancels
 * it. The voice methods play nothing while the character source is inactive.
 */
using UnityEngine;

public class VisitorVoiceManager : MonoBehaviour
{
	public AudioSource character, animal;
	public AudioClip sleepingClip;
	public AudioClip[] sleepClip;
	public AudioClip[] hungryClip;
	public AudioClip[] dressingClip;
	public AudioClip[] homeClip;
	public AudioClip[] awakeClip;
	public VisitorVoiceManager voiceGO;
	public static VisitorVoiceManager voice;

	void Awake()
	{
		voice = voiceGO;
	}

	void Start()
	{
		// Start runs after every Awake, so grow, set during VisitorAnimationManager's Awake, is
		// ready here.
		Pitch();
	}

	public void Pitch()
	{
		// Each band lowers pitch by 0.025, from 1.1 at grow 1 to 1 at grow 5 and 0.925 at grow 8;
		// an unmatched value keeps the current pitch.
		switch (VisitorAnimationManager.animationManager.grow)
		{
			case 1:
				character.pitch = 1.1f;
				break;
			case 2:
				character.pitch = 1.075f;
				break;
			case 3:
				character.pitch = 1.050f;
				break;
			case 4:
				character.pitch = 1.025f;
				break;
			case 5:
				character.pitch = 1f;
				break;
			case 6:
				character.pitch = 0.975f;
				break;
			case 7:
				character.pitch = 0.95f;
				break;
			case 8:
				character.pitch = 0.925f;
				break;
			case 9:
				character.pitch = 0.9f;
				break;
			case 10:
				character.pitch = 1.1f;
				break;
			case 11:
				character.pitch = 0.9f;
				break;
		}
	}

	public void Dressing(int random)
	{
		if (character.isActiveAndEnabled)
		{
			// Variant numbers index the clip arrays directly, so dressingClip and homeClip need
			// entries at 1-3, and sleepClip and hungryClip need entries at 1-4.
			switch (random)
			{
				case 1:
					character.clip = dressingClip[1];
					character.Play();
					break;
				case 2:
					character.clip = dressingClip[2];
					character.Play();
					break;
				case 3:
					character.clip = dressingClip[3];
					character.Play();
					break;
			}
		}
	}

	public void Home(int random)
	{
		if (character.isActiveAndEnabled)
		{
			switch (random)
			{
				case 1:
					character.clip = homeClip[1];
					character.Play();
					break;
				case 2:
					character.clip = homeClip[2];
					character.Play();
					break;
				case 3:
					character.clip = homeClip[3];
					character.Play();
					break;
			}
		}
	}

	public void AnimalHappy()
	{
		if (animal.isActiveAndEnabled)
		{
			animal.Play();
		}
	}

	public void Sleeping()
	{
		if (character.isActiveAndEnabled)
		{
			character.clip = sleepingClip;
			character.Play();
		}
		// Re-schedules itself after one clip length to loop the sound; the IsInvoking check stops
		// a second call from stacking another timer.
		if (!IsInvoking("Sleeping"))
			Invoke("Sleeping", sleepingClip.length);
	}

	public void SleepingStop()
	{
		// Clears only when the sleeping clip is the current one, so a different line that has
		// replaced it is left alone.
		if (character.clip == sleepingClip)
		{
			CancelInvoke("Sleeping");
			character.clip = null;
		}
	}

	public void Sleep(int random)
	{
		if (character.isActiveAndEnabled)
		{
			switch (random)
			{
				case 1:
					character.clip = sleepClip[1];
					character.Play();
					break;
				case 2:
					character.clip = sleepClip[2];
					character.Play();
					break;
				case 3:
					character.clip = sleepClip[3];
					character.Play();
					break;
				case 4:
					character.clip = sleepClip[4];
					character.Play();
					break;
			}
		}
	}

	public void Hungry(int random)
	{
		if (character.isActiveAndEnabled)
		{
			switch (random)
			{
				case 1:
					character.clip = hungryClip[1];
					character.Play();
					break;
				case 2:
					character.clip = hungryClip[2];
					character.Play();
					break;
				case 3:
					character.clip = hungryClip[3];
					character.Play();
					break;
					case 4:
					character.clip = hungryClip[4];
					character.Play();
					break;
			}
		}
	}
}
