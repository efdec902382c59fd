/*
 * Drives the character's Animator, and a companion animal's Animator whenever
 * AnimalAnimator.animalClip is present and active, by setting a float that picks a variant and
 * then firing a trigger. Most moves are paired with a VoiceManager call. Start schedules two
 * repeating timers: one chooses an idle pose from BarManager energy and joy, and the other may
 * fire a teeth, tired or hungry reaction while nothing else is playing on Animator layer 1. Shared
 * flags such as isSleeping, isTeeth, isDrag and isDressing gate these reactions. Many tap, food
 * and drag handlers end in CheckNext, which steers the Animator to a teeth, sleep or awake
 * follow-up. The rest moves the character, animal, home and garden by retargeting TweenTransform
 * components, toggles two collider arrays, and runs the drag cycle StartDragging, StopDragging,
 * then a delayed CheckPosition.
 */
using UnityEngine;

/// <summary>
/// Reads and calls other scripts through their static instances (TutoManager.tuto, BarManager.bar,
/// TeethManager.teeth, LevelManager.levelManager, VoiceManager.voice, Custom.custom,
/// TriggerBath.bath, Sound.sound). Each of these must exist before the timers from Start or any
/// handler runs.
/// </summary>
public class AnimationManager : MonoBehaviour
{
	/// <summary>
	/// Character Animator. Most state checks read layer 1 and compare against names prefixed
	/// "ANIMATION.", so renaming states or that layer silently changes the gating.
	/// </summary>
	public Animator clip;
	/// <summary>
	/// Its enabled flag marks a drag in progress. StartDragging sets it, and
	/// CharacterPlacementDragEnd and StopDragging do nothing unless it is still true.
	/// </summary>
	public UIDragDropItem drag;

	/// <summary>
	/// Each placement method assigns a Transform to one of these tweens' "to" field and calls
	/// PlayForward. The "from" field is only reassigned by CharacterPlacementIntro.
	/// </summary>
	public TweenTransform homePlacement;
	public TweenTransform characterPlacement;
	public TweenTransform animalPlacement;
	public TweenTransform gardenPlacement;

	public Transform animalHomePlacement;
	public Transform animalGardenPlacement;
	public Transform animalDressingPlacement;

	public Transform homeCustomPlacement;
	public Transform homeMainPlacement;
	public Transform gardenCustomPlacement;
	public Transform gardenMainPlacement;

	public Transform characterPhotoPlacement;
	public Transform characterDressingPlacement;
	public Transform characterBathPlacement;
	/// <summary>
	/// Indexed by the saved Character_Grow value in CharacterPlacementTeeth, so it needs an entry
	/// for every grow value that can be stored.
	/// </summary>
	public Transform[] characterTeethPlacement;
	public Transform characterMainPlacement;
	public Transform characterIntroPlacement;
	public Transform characterLeftPlacement;
	public Transform characterRightPlacement;
	public Transform characterGardenPlacement;

	/// <summary>
	/// Blend shape 0 of both renderers is driven together by Fat from the food bar.
	/// </summary>
	public SkinnedMeshRenderer fat;
	public SkinnedMeshRenderer fatDress;

	/// <summary>
	/// Set by TeethBrush and cleared by TeethBrushExit or Quit. While true, RandomAnimation is
	/// skipped, and CheckNext prefers TEETH_CHECK as long as any teeth dirt flag is still set.
	/// </summary>
	internal bool isTeeth;
	/// <summary>
	/// Only read in this class, by CaresseEnter, which ignores cuddles while it is true.
	/// </summary>
	internal bool isBath;
	/// <summary>
	/// Set when a drag begins and cleared by CheckPosition, DragLimit or Quit. While true, random
	/// reactions are suppressed.
	/// </summary>
	internal bool isDrag;
	/// <summary>
	/// When true at CheckPosition time, the character's dropped position is kept and the flag is
	/// cleared, so it applies to one drop only.
	/// </summary>
	internal bool isDrop;
	/// <summary>
	/// Toggled by SleepAnimation, SleepEntry/SleepExit and TutoSleep/TutoAwake. Many handlers do
	/// nothing while it is true, and CheckNext routes to SLEEP_CHECK.
	/// </summary>
	internal bool isSleeping;
	/// <summary>
	/// Set by PurchaseDressing and cleared by DressingExit or Quit. While true, it blocks
	/// RandomAnimation.
	/// </summary>
	internal bool isDressing;
	/// <summary>
	/// One-shot arms for PurchaseHome and PurchaseGarden. Each purchase method clears its own flag,
	/// so the reaction plays once per arming.
	/// </summary>
	internal bool isDecoHome;
	internal bool isDecoGarden;

	/// <summary>
	/// Colliders that receive taps on the character. They are switched off during growth and
	/// dressing placement and switched back on by EnableAnimationCollider.
	/// </summary>
	public Collider[] enableAnimation;
	/// <summary>
	/// Colliders enabled for the duration of a drag and disabled again on a short delay after
	/// release.
	/// </summary>
	public Collider[] enableContainer;
	public Collider foodContainer;

	/// <summary>
	/// Scratch value shared by every handler. Each handler overwrites it with the variant it
	/// picked, so any read sees whatever the last handler left.
	/// </summary>
	internal int random;
	/// <summary>
	/// Head-tap counter used by Head. It is reset only by KoExit.
	/// </summary>
	int ko;

	string idleName;
	/// <summary>
	/// Inspector reference copied into the static field in Awake so other scripts can reach this
	/// instance through AnimationManager.animationManager.
	/// </summary>
	public AnimationManager animationManagerGO;
	public static AnimationManager animationManager;

	/// <summary>
	/// Runs before any Start, so the static reference is ready for other scripts' Start methods.
	/// GROW is restored from PlayerPrefs, which returns 0 when Character_Grow has never been saved.
	/// </summary>
	void Awake()
	{
		//##### Recup Animation Manager //#####
		animationManager = animationManagerGO;

		//##### Recup Grow pour PNJ //#####
		clip.SetFloat("GROW", PlayerPrefs.GetInt("Character_Grow"));
	}

	/// <summary>
	/// Kicks off the repeating timers once the scene's Awake calls are done.
	/// </summary>
	void Start()
	{
		//##### Init de toutes les Coroutines //#####
		Init();
	}

	//==================== INTRO ====================

	public void Intro()
	{
		clip.SetTrigger("INTRO");
	}

	public void ExitIntro()
	{
		clip.SetTrigger("INTRO_EXIT");
	}

	/// <summary>
	/// Clears the sleeping, teeth, drag and dressing flags only. isBath, isDrop and the deco arms
	/// keep their values.
	/// </summary>
	public void Quit()
	{
		isSleeping = false;
		isTeeth = false;
		isDrag = false;
		isDressing = false;
	}

	/// <summary>
	/// InvokeRepeating looks the methods up by name, so renaming InitIdleAll or RandomAnimation
	/// stops them without a compile error. Idle runs at 0, 5, 10 seconds and so on; random
	/// reactions run at 3, 13, 23 seconds and so on.
	/// </summary>
	void Init()
	{
		InvokeRepeating("InitIdleAll", 0, 5);
		InvokeRepeating("RandomAnimation", 3, 10);
	}

	//==================== IDLE ====================

	public void InitIdleAll()
	{
		//##### Idle selon Sleeping / Joy //#####
		if (!TutoManager.tuto.isTutoEnable)
		{
			// Low energy wins over joy. IDLE becomes 5 when energy is under 0.35; otherwise 3 when
			// joy is under 0.35 (both the 0.1 and 0.35 branches give 3), 2 when joy is under 0.5,
			// and else 1. Example: energy 0.6 with joy 0.2 gives IDLE 3 on both Animators.
			if (BarManager.bar.energyNow < 0.35f)
			{
				clip.SetFloat("IDLE", 5);

				// The animal Animator is optional. This null-and-active check guards every animal
				// call in the class.
				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetFloat("IDLE", 5);
				}
			}

			else if (BarManager.bar.joyNow < 0.1f)
			{
				clip.SetFloat("IDLE", 3);

				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetFloat("IDLE", 3);
				}
			}

			else if (BarManager.bar.joyNow < 0.35f)
			{
				clip.SetFloat("IDLE", 3);

				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetFloat("IDLE", 3);
				}
			}

			else if (BarManager.bar.joyNow < 0.5f)
			{
				clip.SetFloat("IDLE", 2);

				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetFloat("IDLE", 2);
				}
			}

			else
			{
				clip.SetFloat("IDLE", 1);

				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetFloat("IDLE", 1);
				}
			}
		}

		else
		{
			// During the tutorial the idle is pinned to 1, whatever the bars say.
			clip.SetFloat("IDLE", 1);

			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.SetFloat("IDLE", 1);
			}
		}
	}

	//==================== SLEEP ====================

	public void SleepAnimation()
	{
		// Toggles sleep. If asleep it wakes with an awake variant and voice line; otherwise it
		// goes to sleep. Nothing happens while the tutorial is on.
		if (!TutoManager.tuto.isTutoEnable)
		{
			if (isSleeping)
			{
				//##### Shut Up Sleeping //#####
				VoiceManager.voice.SleepingStop();

				//##### Wake Up //#####
				isSleeping = false;
				// Random.Range with int arguments excludes the upper bound, so this picks 1 or 2.
				random = Random.Range(1, 3);

				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.SetTrigger("AWAKE_ANY_STATE");
				}

				clip.SetFloat("AWAKE", random);
				clip.SetTrigger("AWAKE_ANY_STATE");

				VoiceManager.voice.WakeUp(random);
			}

			else
			{
				//##### Sleeping //#####
				isSleeping = true;

				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					// Clearing any pending AWAKE_ANY_STATE trigger first stops a leftover wake
					// trigger from pulling the animal straight back out of SLEEP_IDLE.
					AnimalAnimator.animalClip.ResetTrigger("AWAKE_ANY_STATE");
					AnimalAnimator.animalClip.SetTrigger("SLEEP_IDLE");

				}

				VoiceManager.voice.Sleeping();

				clip.ResetTrigger("AWAKE_ANY_STATE");
				clip.SetTrigger("SLEEP_IDLE");
			}
		}
	}

	/// <summary>
	/// Entry into sleep through SLEEP_ENTRY instead of SLEEP_IDLE. Unlike SleepAnimation, it has no
	/// tutorial check and does not reset the awake trigger.
	/// </summary>
	public void SleepEntry()
	{
		//##### Sleeping //#####
		isSleeping = true;

		//##### Animations // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("SLEEP_ENTRY");

		}

		VoiceManager.voice.Sleeping();

		clip.SetTrigger("SLEEP_ENTRY");
	}

	/// <summary>
	/// Same wake sequence as SleepAnimation, but with no tutorial check and without the WakeUp
	/// voice line.
	/// </summary>
	public void SleepExit()
	{
		//##### Wake Up //#####
		isSleeping = false;
		random = Random.Range(1, 3);

		//##### Animations // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("AWAKE_ANY_STATE");

		}

		VoiceManager.voice.SleepingStop();

		clip.SetFloat("AWAKE", random);
		clip.SetTrigger("AWAKE_ANY_STATE");
	}

	//==================== RANDOM ANIM ====================

	void RandomAnimation()
	{
		//##### Test Animations // Voices //#####
		if (!TutoManager.tuto.isTutoEnable)
		{
			// Reactions are suppressed during level-up, sleep, teeth care, dragging or dressing.
			if (!LevelManager.levelManager.isLevelUp && !isSleeping && !isTeeth && !isDrag && !isDressing)
			{
				// Each nested check skips the reaction while the matching layer-1 state is
				// playing, so a need reaction never cuts into a grow, cuddle, tap, KO, food,
				// shower, potion, bath, awake or foot animation.
				if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.GROW"))
				{
					if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.CUDDLE"))
					{
						if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.HIP"))
						{
							if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.HEAD"))
							{
								if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.KO"))
								{
									if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.FOOD_FULL"))
									{
										if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.SHOWER"))
										{
											if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.EAT"))
											{
												if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.POTION"))
												{
													if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.BATH_FINISH"))
													{
														if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.AWAKE"))
														{
															if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.FOOT_LEFT"))
															{
																if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.FOOT_RIGHT"))
																{
																	//##### If Need Teeth //#####
																	if (TeethManager.teeth.isLaserDirt || TeethManager.teeth.isUpperTeethDirt || TeethManager.teeth.isLowerTeethDirt)
																	{
																		// Random.Range(0, 10) yields 0 to 9, so a dirty
																		// mouth gets about a 1-in-10 chance per tick. The
																		// return skips the need checks for that tick.
																		if (Random.Range(0, 10) == 5)
																		{
																			//##### Teeth //#####
																			clip.SetTrigger("TEETH");
																			VoiceManager.voice.Teeth();
																			return;
																		}
																	}

																	//##### If Need Energy & Food //#####
																	if (BarManager.bar.energyNow < 0.5f && BarManager.bar.foodNow < 0.7f)
																	{
																		//##### Sleep // Hungry //#####
																		switch (Random.Range(0, 2))
																		{
																			// Reached only when energy is under 0.5 and food is
																			// under 0.7. A 0-or-1 roll chooses between tired and
																			// hungry, and Range(1, 5) then picks variant 1 to 4
																			// for both the Animator float and the voice.
																			case 0:
																				random = Random.Range(1, 5);

																				//##### Tired //#####
																				clip.SetFloat("SLEEP", random);
																				clip.SetTrigger("SLEEP_ANY_STATE");
																				VoiceManager.voice.Sleep(random);
																				break;

																			case 1:
																				random = Random.Range(1, 5);

																				//##### Hungry //#####
																				clip.SetFloat("HUNGRY", random);
																				clip.SetTrigger("HUNGRY_ANY_STATE");
																				VoiceManager.voice.Hungry(random);
																				break;
																		}
																	}

																	//##### If Need Energy //#####
																	else if (BarManager.bar.energyNow < 0.5f)
																	{
																		// Only energy is low (food at 0.7 or above), so it
																		// is always the tired reaction.
																		random = Random.Range(1, 5);

																		//##### Tired //#####
																		clip.SetFloat("SLEEP", random);
																		clip.SetTrigger("SLEEP_ANY_STATE");
																		VoiceManager.voice.Sleep(random);
																	}

																	//##### If Need Food //#####
																	else if (BarManager.bar.foodNow < 0.7f)
																	{
																		// Only food is low. Example: energy 0.8 with food
																		// 0.6 lands here and plays a hungry variant from 1
																		// to 4.
																		random = Random.Range(1, 5);

																		//##### Hungry //#####
																		clip.SetFloat("HUNGRY", random);
																		clip.SetTrigger("HUNGRY_ANY_STATE");
																		VoiceManager.voice.Hungry(random);
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	//==================== YUMMY YUMMY ====================

	public void Eat()
	{
		//##### Food Type ! Random Throughout Time //#####
		random = Random.Range(1, 4);

		//##### Animations // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			// Clearing FOOD_EXCITING keeps a trigger left over from Exciting from firing after the
			// eat animation. The same reset is repeated on the character below. The eat variant is
			// 1 to 3.
			AnimalAnimator.animalClip.ResetTrigger("FOOD_EXCITING");
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("EAT", random);
		clip.ResetTrigger("FOOD_EXCITING");
		clip.SetTrigger("EAT_ANY_STATE");
		VoiceManager.voice.Eat(random);

		//##### Check Next //#####
		CheckNext();
	}

	/// <summary>
	/// Potion reaction. The animal reuses its eat trigger, then CheckNext picks the follow-up.
	/// </summary>
	public void Potions()
	{
		//##### Animations // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetTrigger("POTION");
		VoiceManager.voice.Potion();

		//##### Check Next //#####
		CheckNext();
	}

	/// <summary>
	/// Priority is teeth first, then sleep, then awake. If isTeeth is set but every dirt flag is
	/// already clear, control falls through to the sleep or awake check.
	/// </summary>
	void CheckNext()
	{
		//##### Test Animation //#####
		if (isTeeth)
		{
			if (TeethManager.teeth.isLaserDirt || TeethManager.teeth.isUpperTeethDirt || TeethManager.teeth.isLowerTeethDirt)
			{
				clip.SetTrigger("TEETH_CHECK");
				return;
			}
		}

		if (isSleeping)
		{
			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.SetTrigger("SLEEP_CHECK");
			}

			clip.SetTrigger("SLEEP_CHECK");
		}

		else
		{
			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.SetTrigger("AWAKE_CHECK");
			}

			clip.SetTrigger("AWAKE_CHECK");
		}
	}

	//==================== REPLETE ====================

	public void Full()
	{
		//##### Test Animations // Voices //#####
		if (!isSleeping)
		{
			// Skipped while asleep or while the mouth is open for cleaning, so a full-stomach
			// reaction never interrupts teeth brushing.
			if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.TEETH_CLEAN"))
			{
				if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.TEETH_IDLE"))
				{
					//##### Food Type ! Random Throughout Time //#####
					random = Random.Range(1, 4);

					//##### Animations // Voice //#####
					if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
					{
						AnimalAnimator.animalClip.SetTrigger("FOOD_FULL_ANY_STATE");

						VoiceManager.voice.AnimalSad();
					}

					clip.SetFloat("FOOD_FULL", random);
					clip.SetTrigger("FOOD_FULL_ANY_STATE");
					VoiceManager.voice.Full(random);

					//##### Check Next //#####
					CheckNext();
				}
			}
		}
	}

	/// <summary>
	/// Only while the laser flag is clear. It plays the full-stomach animation with fixed variant 3
	/// (TeethEyeRight uses 2) and voice variant 2 in both cases.
	/// </summary>
	public void TeethEyeLeft()
	{
		//##### Test Animations // Voices //#####
		if (!TeethManager.teeth.isLaserDirt)
		{
			//##### Animations // Voice //#####
			clip.SetFloat("FOOD_FULL", 3);
			clip.SetTrigger("FOOD_FULL_ANY_STATE");
			VoiceManager.voice.Full(2);

			//##### Check Next //#####
			CheckNext();
		}
	}

	public void TeethEyeRight()
	{
		//##### Test Animations // Voices //#####
		if (!TeethManager.teeth.isLaserDirt)
		{
			//##### Animations // Voice //#####
			clip.SetFloat("FOOD_FULL", 2);
			clip.SetTrigger("FOOD_FULL_ANY_STATE");
			VoiceManager.voice.Full(2);

			//##### Check Next //#####
			CheckNext();
		}
	}

	//==================== EXCITATION ====================

	public void Exciting()
	{
		// The excitement trigger is only fired while awake, on both the character and, if present,
		// the animal.
		if (!isSleeping)
		{
			//##### Animations //#####
			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.SetTrigger("FOOD_EXCITING");
			}

			clip.SetTrigger("FOOD_EXCITING");
		}
	}

	public void ExcitingEnd()
	{
		// Delays FOOD_FINISH by one second. isSleeping is read when the delayed call runs, not
		// when ExcitingEnd is called.
		Invoke("ExcitingExitDelay", 1);
	}

	void ExcitingExitDelay()
	{
		if (!isSleeping)
		{
			//##### Animations //#####
			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.SetTrigger("FOOD_FINISH");
			}

			clip.SetTrigger("FOOD_FINISH");
		}
	}

	//==================== SHOWER ====================

	public void ShowerSpongeEnter()
	{
		// Sponge start is ignored while asleep. The matching exit below always fires.
		if (!isSleeping)
		{
			//##### Animations //#####
			clip.SetTrigger("BATH_SPONGE");
		}
	}

	public void ShowerSpongeExit()
	{
		//##### Animations //#####
		clip.SetTrigger("BATH_SPONGE_EXIT");
	}

	//==================== CUDDLE ====================

	public void CaresseEnter()
	{
		// During a bath, cuddles are ignored entirely.
		if (!isBath)
		{
			if (!LevelManager.levelManager.isLevelUp)
			{
				//##### Voice //#####
				random = Random.Range(1, 3);

				if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
				{
					AnimalAnimator.animalClip.ResetTrigger("CUDDLE_EXIT_ANY_STATE");
					AnimalAnimator.animalClip.SetTrigger("CUDDLE_ANY_STATE");
				}

				VoiceManager.voice.Caresse();

				clip.SetFloat("CUDDLE", random);
				clip.ResetTrigger("CUDDLE_EXIT_ANY_STATE");
				// Resetting CUDDLE_EXIT_ANY_STATE first keeps a stale exit from ending the new
				// cuddle at once. After the tutorial island flag is set to 1, each cuddle also
				// calls CuddleJoy.
				clip.SetTrigger("CUDDLE_ANY_STATE");

				//##### Tuto Island //#####
				if (PlayerPrefs.GetInt("TutoIsland") == 1)
				{
					//##### Joy Spamming //#####
					BarManager.bar.CuddleJoy();
				}
			}

			// When a level-up is running, the cuddle is closed right away instead of started.
			if (LevelManager.levelManager.isLevelUp)
			{
				//##### Animations //#####
				CaresseExit();
			}
		}
	}

	/// <summary>
	/// Also used by CaresseEnter during level-up. It stops the cuddle voice and then lets CheckNext
	/// choose the next state.
	/// </summary>
	public void CaresseExit()
	{
		//##### Animations // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("CUDDLE_EXIT_ANY_STATE");
		}

		VoiceManager.voice.CaresseStop();
		clip.SetTrigger("CUDDLE_EXIT_ANY_STATE");

		//##### Check Next //#####
		CheckNext();
	}

	//==================== SPONGE + SHOWER END ====================

	public void Shower()
	{
		// The shower variant is 1 to 3. The pending exit trigger is cleared first so the new
		// shower is not ended immediately.
		if (!isSleeping)
		{
			//##### Bath Type ! Random Throughout Time //#####
			random = Random.Range(1, 4);

			//##### Animations //#####
			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.ResetTrigger("SHOWER_EXIT_ANY_STATE");
				AnimalAnimator.animalClip.SetTrigger("SHOWER_ANY_STATE");
			}

			clip.SetFloat("SHOWER", random);
			clip.ResetTrigger("SHOWER_EXIT_ANY_STATE");
			clip.SetTrigger("SHOWER_ANY_STATE");
		}
	}

	/// <summary>
	/// Rolls its own variant for the exit animation and matching voice line, with no sleep check.
	/// </summary>
	public void ShowerExit()
	{
		//##### Bath Type ! Random Throughout Time //#####
		random = Random.Range(1, 4);

		//##### Animations // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("SHOWER_EXIT_ANY_STATE");

		}

		clip.SetFloat("SHOWER_EXIT", random);
		clip.SetTrigger("SHOWER_EXIT_ANY_STATE");
		VoiceManager.voice.ShowerEnd(random);
	}

	//==================== BUY DRESSING ====================

	public void PurchaseDressing()
	{
		// isDressing stays true until DressingExit or Quit, keeping random reactions off for the
		// whole dressing session.
		if (!isSleeping)
		{
			isDressing = true;

			//##### Voice //#####
			//##### Dressing Type ! Random Throughout Time //#####
			random = Random.Range(1, 4);
			clip.SetFloat("DRESSING", random);
			VoiceManager.voice.Dressing(random);

			//##### Start Dressing //#####
			clip.SetTrigger("DRESSING_ANY_STATE");
		}
	}

	//==================== TUTO ====================

	public void TutoAnimal(int index)
	{
		//##### Purchase Animal //#####
		clip.SetFloat("HOME", index);
		// Entry and exit triggers are set back to back. Animator triggers stay pending until a
		// transition consumes them, so the exit is taken after the HOME state is entered.
		clip.SetTrigger("HOME_ANY_STATE");
		VoiceManager.voice.Home(index);

		//##### End Purchase Animal //#####
		clip.SetTrigger("HOME_EXIT");
	}

	/// <summary>
	/// Tutorial versions take the variant from the caller instead of rolling it, so each index must
	/// match an existing Animator and voice variant.
	/// </summary>
	public void TutoHungry(int index)
	{
		//##### Food Type ! Left or Right //#####
		clip.SetFloat("HUNGRY", index);
		clip.SetTrigger("HUNGRY_ANY_STATE");
		VoiceManager.voice.Hungry(index);
	}

	public void TutoTeeth()
	{
		//##### Teeth //#####
		clip.SetTrigger("TEETH");
		VoiceManager.voice.Teeth();
	}

	public void TutoTired(int index)
	{
		//##### Tired //#####
		clip.SetFloat("SLEEP", index);
		clip.SetTrigger("SLEEP_ANY_STATE");
		VoiceManager.voice.Sleep(index);
	}

	/// <summary>
	/// Same as the sleep branch of SleepAnimation, without the tutorial guard.
	/// </summary>
	public void TutoSleep()
	{
		//##### Sleeping //#####
		isSleeping = true;

		//##### Animations //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.ResetTrigger("AWAKE_ANY_STATE");
			AnimalAnimator.animalClip.SetTrigger("SLEEP_IDLE");

		}

		clip.ResetTrigger("AWAKE_ANY_STATE");
		clip.SetTrigger("SLEEP_IDLE");
		VoiceManager.voice.Sleeping();
	}

	/// <summary>
	/// Mirrors the wake branch of SleepAnimation, without the tutorial guard.
	/// </summary>
	public void TutoAwake()
	{
		//##### Wake Up //#####
		isSleeping = false;
		random = Random.Range(1, 3);

		//##### Animations // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("AWAKE_ANY_STATE");

		}

		VoiceManager.voice.SleepingStop();

		clip.SetFloat("AWAKE", random);
		clip.SetTrigger("AWAKE_ANY_STATE");
		VoiceManager.voice.WakeUp(random);
	}

	public void PurchaseAnimalDressing()
	{
		//##### Animation //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			// Fixed HEAD variant 2 on the animal only. The character gets just the CheckNext
			// follow-up.
			AnimalAnimator.animalClip.SetFloat("HEAD", 2);
			AnimalAnimator.animalClip.SetTrigger("HEAD_ANY_STATE");
		}

		//##### Check Next //#####
		CheckNext();
	}

	//==================== HOME DECO FIRST PURCHASE ====================

	public void PurchaseGarden()
	{
		// Plays only when armed by isDecoGarden and awake. Clearing the flag first means repeat
		// calls do nothing until it is set again.
		if (!isSleeping && isDecoGarden)
		{
			//##### Open Bool //#####
			isDecoGarden = false;

			//##### Voice //#####
			//##### Home Type ! Random Throughout Time //#####
			random = Random.Range(1, 4);

			//##### Animation //#####
			clip.SetFloat("HOME", random);
			clip.SetTrigger("HOME_ANY_STATE");
			VoiceManager.voice.Home(random);

			//##### Start Home //#####
			clip.SetTrigger("HOME_EXIT");
		}
	}

	//==================== BUY DRESSING ====================

	public void Dressing()
	{
		// Same HOME reaction as the purchase methods, but with no arming flag, so it plays on
		// every call while awake.
		if (!isSleeping)
		{
			//##### Voice //#####
			//##### Home Type ! Random Throughout Time //#####
			random = Random.Range(1, 4);

			//##### Animation //#####
			clip.SetFloat("HOME", random);
			clip.SetTrigger("HOME_ANY_STATE");
			VoiceManager.voice.Home(random);

			//##### Start Home //#####
			clip.SetTrigger("HOME_EXIT");
		}
	}

	//==================== HOME DECO FIRST PURCHASE ====================

	public void PurchaseHome()
	{
		// Home counterpart of PurchaseGarden, armed by isDecoHome.
		if (!isSleeping && isDecoHome)
		{
			//##### Open Bool //#####
			isDecoHome = false;

			//##### Voice //#####
			//##### Home Type ! Random Throughout Time //#####
			random = Random.Range(1, 4);

			//##### Animation //#####
			clip.SetFloat("HOME", random);
			clip.SetTrigger("HOME_ANY_STATE");
			VoiceManager.voice.Home(random);

			//##### Start Home //#####
			clip.SetTrigger("HOME_EXIT");
		}
	}

	//==================== SHOP EXIT ====================

	public void DressingExit()
	{
		// Re-enables the tap colliders that CharacterPlacementDressing switched off and ends the
		// dressing block on RandomAnimation.
		EnableAnimationCollider();
		isDressing = false;
	}

	//==================== EAR ====================

	public void EarLeft()
	{
		// Ear taps need no variant. They play a trigger and a voice line, then CheckNext.
		clip.SetTrigger("EAR_LEFT");
		VoiceManager.voice.Ear();

		//##### Check Next //#####
		CheckNext();
	}

	public void EarRight()
	{
		clip.SetTrigger("EAR_RIGHT");
		VoiceManager.voice.Ear();

		//##### Check Next //#####
		CheckNext();
	}

	//==================== TAP ====================

	public void Tap()
	{
		//##### Special Tap //#####
		if (!TutoManager.tuto.isTutoEnable)
		{
			//##### Animations //#####
			if (UICamera.lastHit.point.y > -0.1f)
			{
				//##### Head || Body //#####
				Head();
			}

			else
			{
				//##### Hip //#####
				Hip();
			}
		}
	}

	/// <summary>
	/// Counts head taps. Taps 1 to 9 play a head reaction. Tap 10 matches neither branch and plays
	/// nothing. Tap 11 and every further tap before KoExit runs plays a KO and schedules another
	/// KoExit four seconds later.
	/// </summary>
	void Head()
	{
		ko++;

		// Example: after ten quick taps ko is 10. The next tap makes it 11, so the KO variant (1
		// to 3) plays and HEAD_ANY_STATE is cleared so a queued head reaction does not follow it.
		if (ko > 10)
		{
			//##### Body Type ! Random Throughout Time //#####
			random = Random.Range(1, 4);

			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.ResetTrigger("HEAD_ANY_STATE");
				AnimalAnimator.animalClip.SetTrigger("KO_ANY_STATE");
				VoiceManager.voice.AnimalSad();
			}

			//##### KO //#####
			clip.SetFloat("KO", random);
			clip.ResetTrigger("HEAD_ANY_STATE");
			clip.SetTrigger("KO_ANY_STATE");

			VoiceManager.voice.Ko(random);

			//##### KO End //#####
			Invoke("KoExit", 4);
		}

		else if (ko < 10)
		{
			//##### Animations //#####
			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				// The animal's HEAD float takes the random value left by the previous handler,
				// because the new pick is made afterwards for the character.
				AnimalAnimator.animalClip.SetFloat("HEAD", random);
				AnimalAnimator.animalClip.SetTrigger("HEAD_ANY_STATE");
				VoiceManager.voice.AnimalSad();
			}

			//##### Head Type ! Random Throughout Time //#####
			random = Random.Range(1, 4);

			//##### Head Tap //#####
			clip.SetFloat("HEAD", random);
			clip.SetTrigger("HEAD_ANY_STATE");

			//##### Check Next //#####
			CheckNext();
			VoiceManager.voice.Head(random);
		}
	}

	void KoExit()
	{
		// Returns the counter to zero so head taps start counting again, then picks the follow-up
		// state.
		ko = 0;

		//##### Check Next //#####
		CheckNext();
	}

	/// <summary>
	/// Hip tap. It plays a body variant from 1 to 3, and the animal shows the same number as a HEAD
	/// variant.
	/// </summary>
	void Hip()
	{
		//##### Body Type ! Random Throughout Time //#####
		random = Random.Range(1, 4);

		//##### Body Tap //#####
		clip.SetFloat("BODY", random);
		clip.SetTrigger("BODY_ANY_STATE");

		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetFloat("HEAD", random);
			AnimalAnimator.animalClip.SetTrigger("HEAD_ANY_STATE");
			VoiceManager.voice.AnimalSad();
		}

		//##### Check Next //#####
		CheckNext();
		VoiceManager.voice.Hip(random);
	}

	//==================== FOOT ====================

	public void FootLeft()
	{
		//##### Body Type ! Random Throughout Time //#####
		random = Random.Range(1, 3);

		//##### Foot Left //#####
		clip.SetFloat("FOOT_LEFT", random);
		clip.SetTrigger("FOOT_LEFT_ANY_STATE");

		//##### Check Next //#####
		CheckNext();
		VoiceManager.voice.FootLeft(random);
	}

	public void FootRight()
	{
		//##### Body Type ! Random Throughout Time //#####
		random = Random.Range(1, 3);

		//##### Foot Right //#####
		clip.SetFloat("FOOT_RIGHT", random);
		clip.SetTrigger("FOOT_RIGHT_ANY_STATE");

		//##### Check Next //#####
		CheckNext();
		VoiceManager.voice.FootRight(random);
	}

	//==================== OPEN MOUTH ====================

	public void TeethBrush()
	{
		if (!isSleeping)
		{
			// Brushing only starts while asleep is false and some dirt remains. isTeeth then keeps
			// CheckNext returning to TEETH_CHECK.
			if (TeethManager.teeth.isLaserDirt || TeethManager.teeth.isUpperTeethDirt || TeethManager.teeth.isLowerTeethDirt)
			{
				clip.SetTrigger("TEETH_BRUSH");
				isTeeth = true;
			}
		}
	}

	public void TeethBrushExit()
	{
		if (!isSleeping)
		{
			// Closes the mouth and clears isTeeth, but only while awake.
			clip.SetTrigger("TEETH_CLEAN");
			isTeeth = false;
		}
	}

	public void TeethLeftUp_Over()
	{
		// Each hover zone sets its trigger on Over and resets it on Out, so a trigger never stays
		// pending after the pointer leaves that zone.
		clip.SetTrigger("TEETH_LEFT_UP");
	}

	public void TeethLeftUp_Out()
	{
		clip.ResetTrigger("TEETH_LEFT_UP");
	}

	public void TeethRightUp_Over()
	{
		clip.SetTrigger("TEETH_RIGHT_UP");
	}

	public void TeethRightUp_Out()
	{
		clip.ResetTrigger("TEETH_RIGHT_UP");
	}

	public void TeethLeftDown_Over()
	{
		clip.SetTrigger("TEETH_LEFT_DOWN");
	}

	public void TeethLeftDown_Out()
	{
		clip.ResetTrigger("TEETH_LEFT_DOWN");
	}

	public void TeethRightDown_Over()
	{
		clip.SetTrigger("TEETH_RIGHT_DOWN");
	}

	public void TeethRightDown_Out()
	{
		clip.ResetTrigger("TEETH_RIGHT_DOWN");
	}

	public void TeethCenter_Over()
	{
		// The center zone shares TEETH_CHECK with CheckNext, so resetting it on Out can also
		// cancel a check that CheckNext queued.
		clip.SetTrigger("TEETH_CHECK");
	}

	public void TeethCenter_Out()
	{
		clip.ResetTrigger("TEETH_CHECK");
	}

	/// <summary>
	/// Restores the tap colliders before closing the mouth, while awake.
	/// </summary>
	public void TeethClean()
	{
		if (!isSleeping)
		{
			//##### Enable Animation Colliders //#####
			EnableAnimationCollider();

			//##### Animation //#####
			clip.SetTrigger("TEETH_CLEAN");
		}
	}

	public void TeethFinish()
	{
		if (!isSleeping)
		{
			clip.SetTrigger("TEETH_FINISH");
		}
	}

	//==================== GIFT ====================

	public void Gift()
	{
		//##### Hello //#####
		clip.ResetTrigger("NO_GIFT");
		// Each of Gift and NoGift clears the other's trigger first, so only the last call is
		// pending.
		clip.SetTrigger("GIFT");
	}

	public void NoGift()
	{
		//##### Idle //#####
		clip.ResetTrigger("GIFT");
		clip.SetTrigger("NO_GIFT");
	}

	//==================== GROW ====================

	public void Tall01()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");
		}

		// Tall01 to Tall08 differ only in the GROW stage they set, and Tall01 plays no AnimalHappy
		// line. Each one recenters the character and blocks taps, then re-enables the colliders
		// seven seconds later through a name-based Invoke.
		clip.SetFloat("GROW", 1);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	public void Tall02()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("GROW", 2);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	public void Tall03()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("GROW", 3);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	public void Tall04()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("GROW", 4);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	public void Tall05()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("GROW", 5);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	public void Tall06()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("GROW", 6);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	public void Tall07()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("GROW", 7);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	public void Tall08()
	{
		//##### Placement //#####
		CharacterPlacementReset();

		//##### Disable Animation Colliders //#####
		DisableAnimationCollider();

		//##### Animation // Voice //#####
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("EAT_ANY_STATE");

			VoiceManager.voice.AnimalHappy();
		}

		clip.SetFloat("GROW", 8);
		clip.SetTrigger("GROW_ANY_STATE");

		//##### Voice //#####
		VoiceManager.voice.Pitch();
		VoiceManager.voice.BabyOrGrow();

		//##### Enable Animation Colliders //#####
		Invoke("EnableAnimationCollider", 7);
	}

	//==================== STOCK ====================

	public void DisableAnimationCollider()
	{
		// Tap colliders are switched as a group. Both loops assume every array slot holds a
		// collider.
		for (int a = 0; a < enableAnimation.Length; a++)
		{
			enableAnimation[a].enabled = false;
		}
	}

	public void EnableAnimationCollider()
	{
		for (int a = 0; a < enableAnimation.Length; a++)
		{
			enableAnimation[a].enabled = true;
		}
	}

	public void DisableContainerCollider()
	{
		// Container colliders are enabled at drag start and disabled on a timer after release.
		for (int a = 0; a < enableContainer.Length; a++)
		{
			enableContainer[a].enabled = false;
		}
	}

	public void EnableContainerCollider()
	{
		for (int a = 0; a < enableContainer.Length; a++)
		{
			enableContainer[a].enabled = true;
		}
	}

	public void Fat()
	{
		//##### Food Is > 100% //#####
		if (BarManager.bar.foodNow > 1)
		{
			// Only food above 1 adds fat: weight = food × 100 − 60. Example: food 1.2 gives 120 −
			// 60 = 60 on both meshes. At exactly 1.0 the else branch sets 0.
			fat.SetBlendShapeWeight(0, (BarManager.bar.foodNow * 100) - 60);
			fatDress.SetBlendShapeWeight(0, (BarManager.bar.foodNow * 100) - 60);
		}

		//##### Food Is < 100% //#####
		else
		{
			fat.SetBlendShapeWeight(0, 0);
			fatDress.SetBlendShapeWeight(0, 0);
		}
	}

	//==================== All ANIMATIONS COMING FROM OTHERS SCRIPTS ====================

	public void HomePlacementCustom()
	{
		// The placement methods differ only in the target. Each retargets a tween and plays it
		// forward from its current "from".
		homePlacement.to = homeCustomPlacement;
		homePlacement.PlayForward();
	}

	public void HomePlacementMain()
	{
		homePlacement.to = homeMainPlacement;
		homePlacement.PlayForward();
	}

	public void GardenPlacementCustom()
	{
		gardenPlacement.to = gardenCustomPlacement;
		gardenPlacement.PlayForward();
	}

	public void GardenPlacementMain()
	{
		gardenPlacement.to = gardenMainPlacement;
		gardenPlacement.PlayForward();
	}

	public void CharacterPlacementDressing()
	{
		// Taps are blocked while dressing. DressingExit switches them back on.
		DisableAnimationCollider();
		characterPlacement.to = characterDressingPlacement;
		characterPlacement.PlayForward();
	}

	public void CharacterPlacementPhoto()
	{
		characterPlacement.to = characterPhotoPlacement;
		characterPlacement.PlayForward();
	}

	public void CharacterPlacementReset()
	{
		// Puts the main anchor back to local origin at unit scale before tweening to it, undoing
		// the offsets that intro and drag leave on it.
		characterMainPlacement.transform.localPosition = Vector3.zero;
		characterMainPlacement.transform.localScale = Vector3.one;
		characterPlacement.to = characterMainPlacement;
		characterPlacement.PlayForward();
	}

	public void AnimalPlacementReset()
	{
		// A created home takes precedence over a garden. If neither exists, the animal is not
		// moved.
		if (Custom.custom.isHomeCreated)
		{
			AnimalPlacementHome();
		}

		else if (Custom.custom.isGardenCreated)
		{
			AnimalPlacementGarden();
		}
	}

	public void AnimalPlacementGarden()
	{
		animalPlacement.to = animalGardenPlacement;
		animalPlacement.PlayForward();
	}

	public void AnimalPlacementHome()
	{
		animalPlacement.to = animalHomePlacement;
		animalPlacement.PlayForward();
	}

	public void AnimalPlacementDressing()
	{
		animalPlacement.to = animalDressingPlacement;
		animalPlacement.PlayForward();
	}

	public void CharacterPlacementBath()
	{
		characterPlacement.to = characterBathPlacement;
		characterPlacement.PlayForward();
	}

	public void CharacterPlacementTeeth()
	{
		// Swaps the tutorial overlay from teeth to make-up, then targets the teeth placement that
		// matches the saved growth stage.
		TutoManager.tuto.DisableTutoTeeth();
		TutoManager.tuto.EnableTutoMakeUp();
		characterPlacement.to = characterTeethPlacement[PlayerPrefs.GetInt("Character_Grow")];
		characterPlacement.PlayForward();
	}

	public void CharacterPlacementGarden()
	{
		characterPlacement.to = characterGardenPlacement;
		characterPlacement.PlayForward();
	}

	public void CharacterPlacementIntro()
	{
		// Places the main anchor 50 units below the intro spot at one tenth scale and uses it as
		// the tween's start, so the character rises and grows into the intro placement.
		characterMainPlacement.transform.localPosition = new Vector3(characterIntroPlacement.localPosition.x, characterIntroPlacement.localPosition.y - 50, characterIntroPlacement.localPosition.z);
		characterMainPlacement.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		characterPlacement.from = characterMainPlacement;
		characterPlacement.to = characterIntroPlacement;
		characterPlacement.PlayForward();
	}

	public void CharacterPlacementLeft()
	{
		characterPlacement.to = characterLeftPlacement;
		characterPlacement.PlayForward();
	}

	public void CharacterPlacementRight()
	{
		characterPlacement.to = characterRightPlacement;
		characterPlacement.PlayForward();
	}
	//==================== DRAG ====================

	public void CharacterPlacementDragStart()
	{
		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			// Stale DRAG_FINISH triggers are cleared before DRAG is set, so a finish left from the
			// last drop does not end this drag at once.
			AnimalAnimator.animalClip.ResetTrigger("DRAG_FINISH");
		}

		clip.ResetTrigger("DRAG_FINISH");

		if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
		{
			AnimalAnimator.animalClip.SetTrigger("DRAG");
		}

		clip.SetTrigger("DRAG");
		characterPlacement.transform.localScale = Vector3.one;
		// A null target marks that no placement has been chosen during this drag. CheckPosition
		// checks for this and falls back to the main placement.
		characterPlacement.to = null;
	}

	public void CharacterPlacementDragEnd()
	{
		// Does nothing unless a drag is active. Callers must run it before they clear
		// drag.enabled.
		if (drag.enabled)
		{
			if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
			{
				AnimalAnimator.animalClip.ResetTrigger("DRAG");
				AnimalAnimator.animalClip.SetTrigger("DRAG_FINISH");

			}

			clip.ResetTrigger("DRAG");
			clip.SetTrigger("DRAG_FINISH");

			//##### Random Reaction to Drag //#####
			random = Random.Range(1, 5);

			// A 1 to 4 roll picks the landing reaction: KO, left foot, hip or head. Each case
			// rolls its own variant, and the animal gets KO_ANY_STATE in every case.
			switch (random)
			{
				case 1:
					//##### Body Type ! Random Throughout Time //#####
					random = Random.Range(1, 4);

					//##### Body KO //#####
					if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
					{
						AnimalAnimator.animalClip.ResetTrigger("HEAD_ANY_STATE");
						AnimalAnimator.animalClip.SetTrigger("KO_ANY_STATE");
						VoiceManager.voice.AnimalHappy();
					}

					//##### KO //#####
					random = Random.Range(1, 4);
					clip.SetFloat("KO", random);
					clip.ResetTrigger("HEAD_ANY_STATE");
					clip.SetTrigger("KO_ANY_STATE");

					VoiceManager.voice.Ko(random);
					break;

				case 2:
					//##### Body Type ! Random Throughout Time //#####
					random = Random.Range(1, 3);

					//##### Body KO //#####
					if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
					{
						AnimalAnimator.animalClip.ResetTrigger("HEAD_ANY_STATE");
						AnimalAnimator.animalClip.SetTrigger("KO_ANY_STATE");
						VoiceManager.voice.AnimalHappy();
					}

					//##### Foot Left //#####
					clip.SetFloat("FOOT_LEFT", random);
					clip.SetTrigger("FOOT_LEFT_ANY_STATE");

					VoiceManager.voice.FootLeft(random);
					break;

				case 3:
					//##### Body Type ! Random Throughout Time //#####
					random = Random.Range(1, 4);

					//##### Body KO //#####
					if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
					{
						AnimalAnimator.animalClip.ResetTrigger("HEAD_ANY_STATE");
						AnimalAnimator.animalClip.SetTrigger("KO_ANY_STATE");
						VoiceManager.voice.AnimalHappy();
					}

					//##### Hip //#####
					clip.SetFloat("BODY", random);
					clip.SetTrigger("BODY_ANY_STATE");
					VoiceManager.voice.Hip(random);
					break;

				case 4:
					//##### Body Type ! Random Throughout Time //#####
					random = Random.Range(1, 4);

					//##### Body KO //#####
					if (AnimalAnimator.animalClip != null && AnimalAnimator.animalClip.isActiveAndEnabled)
					{
						AnimalAnimator.animalClip.ResetTrigger("HEAD_ANY_STATE");
						AnimalAnimator.animalClip.SetTrigger("KO_ANY_STATE");
						VoiceManager.voice.AnimalHappy();
					}

					//##### Head //#####
					clip.SetFloat("HEAD", random);
					clip.SetTrigger("HEAD_ANY_STATE");
					VoiceManager.voice.Head(random);
					break;
			}

			//##### Check Next //#####
			CheckNext();
		}
	}

	/// <summary>
	/// Runs 0.075 s after StopDragging, once the release reaction has started.
	/// </summary>
	void CheckPosition()
	{
		isDrag = false;

		//##### If Tuto on Island Level //#####
		if (TutoManager.tuto.isTutoEnable || PlayerPrefs.GetInt("TutoIsland") == 0)
		{
			// In the tutorial, or before the island tutorial flag is set, the character snaps back
			// to the origin. Outside it, an ordinary drop keeps the dragged x and resets y; a drop
			// with isDrop set keeps the position and clears the flag. Assigning a Vector2 to
			// localPosition sets z to 0.
			TutoManager.tuto.EnableTutoLight();

			characterMainPlacement.transform.localPosition = new Vector2(0, 0);
		}

		//##### If NO Isn't Drop //#####
		else if (!isDrop)
		{
			//##### Back UP //#####
			characterMainPlacement.transform.localPosition = new Vector2(characterPlacement.transform.localPosition.x, 0);
		}

		//##### If NO is Drop //#####
		else if (isDrop)
		{
			isDrop = false;
		}

		//##### If No Placement Selected //#####
		if (characterPlacement.to == null)
		{
			// The tween is played toward the main placement and then reset to its beginning.
			characterPlacement.to = characterMainPlacement;
			characterPlacement.PlayForward();
			characterPlacement.ResetToBeginning();
		}

		//##### If Home Created && NOT Character Bath's //#####
		if (Custom.custom.isHomeCreated)
		{
			// Leaving anywhere but the bath placement turns the bath off, but only when a home
			// exists.
			if (characterPlacement.to != characterBathPlacement)
			{
				TriggerBath.bath.BathDisable();
			}
		}

		Sound.sound.DragEnd();
	}

	public void StartDragging()
	{
		//##### Test Caresse Tuto //#####
		if (!TutoManager.tuto.tutoCaresse.activeSelf)
		{
			// Dragging cannot start while the cuddle tutorial is showing, while a cuddle plays on
			// layer 1, or when the touch is dragging some other object.
			if (!clip.GetCurrentAnimatorStateInfo(1).IsName("ANIMATION.CUDDLE"))
			{
				if ((UICamera.currentTouch.dragged == drag.gameObject))
				{
					drag.enabled = true;
					isDrag = true;
					// Cancels a container shutdown still pending from the last release, so a quick
					// re-grab keeps the containers enabled.
					CancelInvoke("DisableContainerCollider");
					EnableContainerCollider();
					CharacterPlacementDragStart();

					//##### Joy Spamming //#####
					BarManager.bar.StopCuddleJoy();
					VoiceManager.voice.CaresseStop();
					VoiceManager.voice.Intro();

					drag.StartDragging();
				}
			}
		}
	}

	public void StopDragging()
	{
		//##### Disable Tuto Caresse //#####
		TutoManager.tuto.DisableTutoCaresse();

		if (drag.enabled)
		{
			// Called while drag.enabled is still true, because CharacterPlacementDragEnd returns
			// early otherwise. drag.enabled is cleared only afterwards.
			CharacterPlacementDragEnd();

			// Containers stay live for half a second after release, which is longer than the 0.075
			// s wait before CheckPosition.
			Invoke("DisableContainerCollider", 0.5f);

			Invoke("CheckPosition", 0.075f);

			drag.enabled = false;
			drag.StopDragging(null);
		}
	}

	public void DragLimit()
	{
		// Forced release. It plays the landing reaction while drag is still enabled, then resets
		// immediately to the main placement instead of waiting for CheckPosition, and keeps
		// containers enabled for one more second.
		CharacterPlacementDragEnd();

		drag.enabled = false;
		drag.StopDragging(null);

		Invoke("DisableContainerCollider", 1);

		if (Custom.custom.isHomeCreated)
		{
			TriggerBath.bath.BathDisable();
		}

		isDrag = false;

		characterMainPlacement.transform.localPosition = new Vector2(0, 0);

		characterPlacement.to = characterMainPlacement;
		characterPlacement.PlayForward();
		characterPlacement.ResetToBeginning();
	}
}
