/*
 * Tracks three kinds of tooth dirt, upper row, lower row and laser spots, each from an elapsed
 * time kept in PlayerPrefs. Outside the tutorial, Start ages those times by TimeCompare.timeDiff.
 * Init turns any time above 18000 into a dirty state, lowering the life bar and swapping textures
 * or showing dirt objects. Press handlers enable the brush and laser colliders that the trigger
 * scripts react to. Those scripts clear the flags, zero the stored times and call Init and Reward,
 * and teethExit turns isLevelUp into level progress.
 */
using UnityEngine;

public class TeethManager : MonoBehaviour {

	public Animation brushAnimation;
	public Animation laserAnimation;
	public Collider brushCollider;
	public Collider laserCollider;
	public GameObject animalShadow;
	public GameObject[] dirt;
	public static int random;

	internal float upperTeethDirtTime;
	internal float lowerTeethDirtTime;
	internal float laserDirtTime;
	internal int dirtLaserCount;
	internal int dirtUpperTeethCount;
	internal int dirtLowerTeethCount;
	internal bool isLaserDirt;
	internal bool isUpperTeethDirt;
	internal bool isLowerTeethDirt;
	/// <summary>
	/// Set to 1 by the trigger scripts after a cleaning reward, then turned into level points and
	/// reset to 0 by LevelUp.
	/// </summary>
	internal int isLevelUp;

	public TeethManager teethGO;
	public static TeethManager teeth ;
	void Awake () {
		teeth=teethGO;

	}
	void Start(){
		if(!TutoManager.tuto.isTutoEnable){
			PlayerPrefs.SetFloat ("UpperTeethDirt_Time", PlayerPrefs.GetFloat ("UpperTeethDirt_Time") + TimeCompare.timeDiff);
			PlayerPrefs.SetFloat ("LowerTeethDirt_Time", PlayerPrefs.GetFloat ("LowerTeethDirt_Time") + TimeCompare.timeDiff);
			PlayerPrefs.SetFloat ("TeethLaserDirt_Time", PlayerPrefs.GetFloat ("TeethLaserDirt_Time") + TimeCompare.timeDiff);
		}
	}
	public void Init() {


		if(PlayerPrefs.GetInt("TutoAnimal")==0){
			NGUITools.SetActive(animalShadow,false);
		}else{
			NGUITools.SetActive(animalShadow,true);
		}
		upperTeethDirtTime=PlayerPrefs.GetFloat("UpperTeethDirt_Time");
		if(upperTeethDirtTime>18000){
			// substractLife is assigned only while the flag is still false, so a repeat Init while
			// already dirty calls BarLife without setting a new penalty here.
			if(!isUpperTeethDirt) BarManager.bar.substractLife=0.16666667f;
			isUpperTeethDirt=true;
			BarManager.bar.BarLife();
			CharacterManager.characterManager.upperTeeth.SetTexture
				("_MainTex", Resources.Load("Character/Teeth/UpperTeethDirt",typeof(Texture2D)) as Texture2D);
		}else{
			CharacterManager.characterManager.upperTeeth.SetTexture
				("_MainTex", Resources.Load("Character/Teeth/UpperTeeth",typeof(Texture2D)) as Texture2D);
		}
		
		lowerTeethDirtTime=PlayerPrefs.GetFloat("LowerTeethDirt_Time");
		if(lowerTeethDirtTime>18000){
			if(!isLowerTeethDirt) BarManager.bar.substractLife=0.16666667f;
			isLowerTeethDirt=true;
			BarManager.bar.BarLife();
			CharacterManager.characterManager.lowerTeeth.SetTexture
				("_MainTex", Resources.Load("Character/Teeth/LowerTeethDirt",typeof(Texture2D)) as Texture2D);
		}else{
			CharacterManager.characterManager.lowerTeeth.SetTexture
				("_MainTex", Resources.Load("Character/Teeth/LowerTeeth",typeof(Texture2D)) as Texture2D);
		}
		
		laserDirtTime=PlayerPrefs.GetFloat("TeethLaserDirt_Time");

		// Once isLaserDirt is set, later Init calls leave the dirt objects and their count alone,
		// so spots already removed stay removed.
		if(laserDirtTime>18000&&!isLaserDirt){
			isLaserDirt=true;
			BarManager.bar.substractLife=0.33333334f;
			BarManager.bar.BarLife();
			dirtLaserCount=0;
			// Each spot is shown with a one-in-two chance, and dirtLaserCount counts the shown
			// ones so TriggerLaser can tell when the last is cleared.
			for(int i=0;i<dirt.Length;i++){
				random=Random.Range(0,2);
				if(random==1){
					NGUITools.SetActive(dirt[i],true);
					dirtLaserCount++;
				}
			}
		}else if(!isLaserDirt){
			for(int i=0;i<dirt.Length;i++){
				NGUITools.SetActive(dirt[i],false);
				dirtLaserCount=0;
			}
		}
		Resources.UnloadUnusedAssets();
	}

	public void OnPressBrush() {
		ActiveAnimation.Play(brushAnimation, AnimationOrTween.Direction.Forward);
		brushCollider.enabled = true;
		if (isLaserDirt || isUpperTeethDirt || isLowerTeethDirt) {
			AnimationManager.animationManager.TeethBrush ();
		} else {
			AnimationManager.animationManager.Full ();
		}
	}
	
	public void OnReleaseBrush() {
		ActiveAnimation.Play(brushAnimation, AnimationOrTween.Direction.Reverse);
		brushCollider.enabled = false;
	}
	
	public void OnPressLaser() {
		ActiveAnimation.Play(laserAnimation, AnimationOrTween.Direction.Forward);
		laserCollider.enabled = true;
		Sound.sound.Vacuum ();
		if (isLaserDirt || isUpperTeethDirt || isLowerTeethDirt) {
			AnimationManager.animationManager.TeethBrush ();
		} else {
			AnimationManager.animationManager.Full ();
		}
	}
	
	public void OnReleaseLaser() {
		Sound.sound.VacuumStop ();
		ActiveAnimation.Play(laserAnimation, AnimationOrTween.Direction.Reverse);
		laserCollider.enabled = false;
	}

	public void teethExit(){
		TutoManager.tuto.DisableTutoTeethQuit();
		LevelUp ();
	}
	void LevelUp(){
		if (!TutoManager.tuto.isTutoEnable) {
			// isLevelUp is 0 or 1 in this code, which gives 0 or 50 level points, and the tutorial
			// grants none.
			LevelManager.levelManager.addLevel = 50*isLevelUp;
			LevelManager.levelManager.BarLevel ();
		}
		isLevelUp = 0;

	}
	public void Reward(){
		Loader.loader.coinsAdd = 5;
		Loader.loader.CoinsImmediate ();
	}
}
