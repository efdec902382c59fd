/*
 * Central audio player reached through the static Sound.sound, which Awake copies from the
 * inspector-assigned soundGO, so callers must run after this Awake. The vacuum and shower sources
 * are started and stopped directly. Every other cue hands one clip to NGUITools.PlaySound at full
 * volume and normal pitch. Bubble adds chance both to whether a sound plays and to which clip is
 * picked.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public AudioSource vacuum; 
	public AudioSource shower; 
	public AudioClip animalIntro;
	public AudioClip bonus;
	public AudioClip brushTeeth;
	public AudioClip teethDirt;
	public AudioClip iapPurchase;
	public AudioClip iapCancel;
	public AudioClip wheel;
	public AudioClip level;
	public AudioClip babyOrGrow;
	public AudioClip specialOffer;
	public AudioClip reward;
	public AudioClip gift;
	public AudioClip spinWheel;
	public AudioClip drag;

	public AudioClip bath;
	public AudioClip achievement;
	public AudioClip transition;
	public AudioClip dragEnd;
	public AudioClip dragStart;
	public AudioClip islandUnlock;
	public AudioClip islandBonus;
	public AudioClip rare;
	public AudioClip epique;
	public AudioClip legendaire;
	public AudioClip islandOpen;
	public AudioClip button;
	public AudioClip album;
	
	/// <summary>
	/// Bubble reads only indices 0 to 2 of this array, so it needs at least three clips.
	/// </summary>
	public AudioClip[] bubble;

	public Sound soundGO;
	/// <summary>
	/// Shared instance, set in Awake and null until then.
	/// </summary>
	public static Sound sound ;
	void Awake () {
		sound=soundGO;
	}
	/// <summary>
	/// Skipping Play while the source is already playing keeps repeated calls, such as each laser
	/// press, from restarting the clip from the beginning.
	/// </summary>
	public	void Vacuum(){
		if(!vacuum.isPlaying){
			vacuum.Play();
		}
	}
	public void AnimalIntro(){
		NGUITools.PlaySound (animalIntro, 1f, 1f);
	}
	public void Transition(){
		NGUITools.PlaySound (transition, 1f, 1f);
	}
	public void Bath(){
		NGUITools.PlaySound (bath, 1f, 1f);
	}
	public void IslandOpen(){
		NGUITools.PlaySound (islandOpen, 1f, 1f);
	}
	public void Album(){
		NGUITools.PlaySound (album, 1f, 1f);
	}
	public void Button(){
		NGUITools.PlaySound (button, 1f, 1f);
	}
	public void Drag(){
		NGUITools.PlaySound (drag, 1f, 1f);
	}
	public void DragEnd(){
		NGUITools.PlaySound (dragEnd, 1f, 1f);
	}
	public void DragStart(){
		NGUITools.PlaySound (dragStart, 1f, 1f);
	}
	public void IslandUnlock(){
		NGUITools.PlaySound (islandUnlock, 1f, 1f);
	}
	public void IslandBonus(){
		NGUITools.PlaySound (islandBonus, 1f, 1f);
	}
	public void Rare(){
		NGUITools.PlaySound (rare, 1f, 1f);
	}
	public void Epique(){
		NGUITools.PlaySound (epique, 1f, 1f);
	}
	public void Legendaire(){
		NGUITools.PlaySound (legendaire, 1f, 1f);
	}
	public	void VacuumStop(){
		vacuum.Stop();
	}
	public	void Shower(){
		shower.Play();
	}
	public	void ShowerStop(){
		shower.Stop();
	}
	public	void Gift(){
		NGUITools.PlaySound (gift, 1f, 1f);
	}
	public void Brush(){
		NGUITools.PlaySound (brushTeeth, 1f, 1f);
	}
	public void TeethDirt(){
		NGUITools.PlaySound (teethDirt, 1f, 1f);
	}
	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so the test passes for one value out
	/// of 0 to 3, about one call in four, and the clip index falls in 0 to 2.
	/// </summary>
	public void Bubble(){
		if(Random.Range(0,4)==1){
			NGUITools.PlaySound (bubble[Random.Range(0,3)], 1f, 1f);
		}
	}
	public void SpecialOffer(){
		NGUITools.PlaySound (specialOffer, 1f, 1f);
	}
	public void Achievement(){
		NGUITools.PlaySound (achievement, 1f, 1f);
	}
	public void Level(){
		NGUITools.PlaySound (level, 1f, 1f);
	}
	public void Bonus(){
		NGUITools.PlaySound (bonus, 1f, 1f);
	}
	public void IAPPurchase(){
		NGUITools.PlaySound (iapPurchase, 1f, 1f);
	}
	public void IAPCancel(){
		NGUITools.PlaySound (iapCancel, 1f, 1f);
	}
	public void Reward(){
		NGUITools.PlaySound (reward, 1f, 1f);
		
	}
	public void Wheel(){
		NGUITools.PlaySound (wheel, 1f, 1f);
	}
	public void BabyOrGrow(){
		NGUITools.PlaySound (babyOrGrow, 1f, 1f);
	}
	public void SpinWheel(){
		NGUITools.PlaySound (spinWheel, 1f, 1f);
	}
}
