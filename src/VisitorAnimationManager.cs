/*
 * Drives the visitor character's Animator, and the companion animal's Animator when one exists,
 * from the shared need values in VisitorBarManager. Init sets a GROW size band from the level.
 * Timers then keep the idle pose in step with energy and joy and fire random sleep or hungry
 * actions, while Like, SleepEntry and the placement methods are called from outside. Voice lines
 * go to VisitorVoiceManager with the same variant number the Animator gets, so sound and motion
 * match. The isSleeping flag set by SleepEntry decides which check trigger CheckNext fires and
 * silences RandomAnimation.
 */
using UnityEngine;

public class VisitorAnimationManager : MonoBehaviour
{
	public Animator clip;
	public TweenTransform visitorAnimalPlacement;
	public Transform visitorAnimalHomePlacement;
	public Transform visitorAnimalGardenPlacement;
	public SkinnedMeshRenderer fat;
	public SkinnedMeshRenderer fatDress;
	internal bool isSleeping;
	internal int random, grow;
	string idleName;
	public VisitorAnimationManager animationManagerGO;
	/// <summary>
	/// Static handle that other managers use; it is assigned from the inspector reference in Awake,
	/// so it is only valid once this Awake has run.
	/// </summary>
	public static VisitorAnimationManager animationManager;

	void Awake()
	{
		animationManager = animationManagerGO;
		Init();
	}

	public void Like()
	{
		// Random.Range with ints excludes the upper bound, so this picks 1 (home) or 2 (dressing),
		// and the inner draw picks variant 1, 2 or 3.
		random = Random.Range(1, 3);
		switch (random)
		{
			case 1:
				random = Random.Range(1, 4);
				clip.SetFloat("HOME", random);
				clip.SetTrigger("HOME_ANY_STATE");
				VisitorVoiceManager.voice.Home(random);
				clip.SetTrigger("HOME_EXIT");
				break;
			case 2:
				random = Random.Range(1, 4);
				clip.SetFloat("DRESSING", random);
				VisitorVoiceManager.voice.Dressing(random);
				clip.SetTrigger("DRESSING_ANY_STATE");
				break;
		}
		// The animal reacts only when an animal Animator exists; its HEAD value 2 is paired with
		// the AnimalHappy sound.
		if (AnimalAnimator.animalClip != null)
		{
			VisitorVoiceManager.voice.AnimalHappy();
			AnimalAnimator.animalClip.SetFloat("HEAD", 2);
			AnimalAnimator.animalClip.SetTrigger("HEAD_ANY_STATE");
		}
		// Ends with a sleep or awake check trigger on both Animators, chosen by isSleeping.
		CheckNext();
	}

	void Init()
	{
		NoGift();
		// Levels map to GROW in bands of five: 1-5 gives 1, level 12 gives 3, 31-35 gives 7, and
		// anything above 35 gives 8. grow is kept for VisitorVoiceManager.Pitch, which reads it in
		// Start.
		if (VisitorLevelManager.currentLevel <= 5)
		{
			grow = 1;
			clip.SetFloat("GROW", 1);
		}
		else if (VisitorLevelManager.currentLevel <= 10)
		{
			grow = 2;
			clip.SetFloat("GROW", 2);
		}
		else if (VisitorLevelManager.currentLevel <= 15)
		{
			grow = 3;
			clip.SetFloat("GROW", 3);
		}
		else if (VisitorLevelManager.currentLevel <= 20)
		{
			grow = 4;
			clip.SetFloat("GROW", 4);
		}
		else if (VisitorLevelManager.currentLevel <= 25)
		{
			grow = 5;
			clip.SetFloat("GROW", 5);
		}
		else if (VisitorLevelManager.currentLevel <= 30)
		{
			grow = 6;
			clip.SetFloat("GROW", 6);
		}
		else if (VisitorLevelManager.currentLevel <= 35)
		{
			grow = 7;
			clip.SetFloat("GROW", 7);
		}
		else
		{
			grow = 8;
			clip.SetFloat("GROW", 8);
		}
		// InitIdleAll runs at once and then every 5 seconds; RandomAnimation first runs after 3
		// seconds, then every 10.
		InvokeRepeating("InitIdleAll", 0, 5);
		InvokeRepeating("RandomAnimation", 3, 10);
	}

	public void InitIdleAll()
	{
		// Low energy (below 0.35) wins over joy. Otherwise joy below 0.35 gives idle 3, below 0.5
		// gives 2, and anything else gives 1. Example: energy 0.6 and joy 0.4 yield IDLE 2 on both
		// Animators.
		if (VisitorBarManager.energyNow < 0.35f)
		{
			clip.SetFloat("IDLE", 5);
			if (AnimalAnimator.animalClip != null)
				AnimalAnimator.animalClip.SetFloat("IDLE", 5);
		}
		else if (VisitorBarManager.joyNow < 0.1f)
		{
			clip.SetFloat("IDLE", 3);
			if (AnimalAnimator.animalClip != null)
				AnimalAnimator.animalClip.SetFloat("IDLE", 3);
		}
		else if (VisitorBarManager.joyNow < 0.35f)
		{
			clip.SetFloat("IDLE", 3);
			if (AnimalAnimator.animalClip != null)
				AnimalAnimator.animalClip.SetFloat("IDLE", 3);
		}
		else if (VisitorBarManager.joyNow < 0.50f)
		{
			clip.SetFloat("IDLE", 2);
			if (AnimalAnimator.animalClip != null)
				AnimalAnimator.animalClip.SetFloat("IDLE", 2);
		}
		else
		{
			clip.SetFloat("IDLE", 1);
			if (AnimalAnimator.animalClip != null)
				AnimalAnimator.animalClip.SetFloat("IDLE", 1);
		}
	}

	public void SleepEntry()
	{
		// Marks this manager as sleeping so RandomAnimation stops and CheckNext sends SLEEP_CHECK;
		// this flag is separate from VisitorBarManager.isSleeping.
		isSleeping = true;
		if (AnimalAnimator.animalClip != null)
		{
			AnimalAnimator.animalClip.SetTrigger("SLEEP_ENTRY");
		}
		VisitorVoiceManager.voice.Sleeping();
		clip.SetTrigger("SLEEP_ENTRY");
	}

	void RandomAnimation()
	{
		// Skips while asleep, or while layer 1 is already playing an awake, dressing or home
		// state, so a random action does not cut into one.
		if (isSleeping)
			return;
		if (clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.AWAKE"))
			return;
		if (clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.DRESSING"))
			return;
		if (clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.HOME"))
			return;
		// When both energy and food are low, a coin flip picks sleep or hungry; each uses variants
		// 1 to 4 for both the Animator and the voice. If neither need is low, nothing plays.
		if (VisitorBarManager.energyNow < 0.5f && VisitorBarManager.foodNow < 0.7f)
		{
			switch (Random.Range(0, 2))
			{
				case 0:
					random = Random.Range(1, 5);
					clip.SetFloat("SLEEP", random);
					clip.SetTrigger("SLEEP_ANY_STATE");
					VisitorVoiceManager.voice.Sleep(random);
					return;
				case 1:
					random = Random.Range(1, 5);
					clip.SetFloat("HUNGRY", random);
					clip.SetTrigger("HUNGRY_ANY_STATE");
					VisitorVoiceManager.voice.Hungry(random);
					return;
			}
		}
		else if (VisitorBarManager.energyNow < 0.5f)
		{
			random = Random.Range(1, 5);
			clip.SetFloat("SLEEP", random);
			clip.SetTrigger("SLEEP_ANY_STATE");
			VisitorVoiceManager.voice.Sleep(random);
		}
		else if (VisitorBarManager.foodNow < 0.7f)
		{
			random = Random.Range(1, 5);
			clip.SetFloat("HUNGRY", random);
			clip.SetTrigger("HUNGRY_ANY_STATE");
			VisitorVoiceManager.voice.Hungry(random);
		}
	}

	public void NoGift()
	{
		clip.ResetTrigger("GIFT");
		clip.SetTrigger("NO_GIFT");
	}

	public void Fat()
	{
		// Food above 1 (up to 1.2 from VisitorBarManager.Init) swells the body and dress blend
		// shapes by foodNow*100-60, so 1.1 gives 50 and 1.2 gives 60. At or below 1 the shapes are
		// flat.
		if (VisitorBarManager.foodNow > 1f)
		{
			fat.SetBlendShapeWeight(0, VisitorBarManager.foodNow * 100 - 60);
			fatDress.SetBlendShapeWeight(0, VisitorBarManager.foodNow * 100 - 60);
		}
		else
		{
			fat.SetBlendShapeWeight(0, 0);
			fatDress.SetBlendShapeWeight(0, 0);
		}
	}

	public void AnimalPlacementGarden()
	{
		// Retargets the shared tween's end point and plays it forward, moving the animal to the
		// garden spot; AnimalPlacementHome does the same with the home spot.
		visitorAnimalPlacement.to = visitorAnimalGardenPlacement;
		visitorAnimalPlacement.PlayForward();
	}

	public void AnimalPlacementHome()
	{
		visitorAnimalPlacement.to = visitorAnimalHomePlacement;
		visitorAnimalPlacement.PlayForward();
	}

	void CheckNext()
	{
		// The animal receives the trigger only when its Animator is active and enabled; the
		// visitor's Animator always receives it.
		if (isSleeping)
		{
			if (AnimalAnimator.animalClip != null)
			{
				if (AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetTrigger("SLEEP_CHECK");
				}
			}
			clip.SetTrigger("SLEEP_CHECK");
		}
		else
		{
			if (AnimalAnimator.animalClip != null)
			{
				if (AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetTrigger("AWAKE_CHECK");
				}
			}
			clip.SetTrigger("AWAKE_CHECK");
		}
	}
}
