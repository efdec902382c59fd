/*
 * Removes one laser dirt spot when the laser collider touches it. It rewards the player and
 * restores life once the last spot is gone.
 */
using UnityEngine;

public class TriggerLaser : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.name == "Collider - Laser") {
			// The spot deactivates itself at once, so a repeated trigger cannot count it twice.
			if(isActiveAndEnabled){
					Sound.sound.TeethDirt();
				NGUITools.SetActive(gameObject,false);
				RemoveDirt();
			}
		}
	}
	void RemoveDirt(){
		TeethManager.teeth.dirtLaserCount--;
		// Requiring isLaserDirt keeps the reward from repeating if the count drops below zero.
		if(TeethManager.teeth.isLaserDirt&&TeethManager.teeth.dirtLaserCount<=0){
			TeethManager.teeth.isLaserDirt=false;
			TeethManager.teeth.isLevelUp=1;
			TeethManager.teeth.Reward();
			Loader.loader.LoadParticle("Coins");
			TutoManager.tuto.DisableTutoBrush();
			Sound.sound.Reward();
			PlayerPrefs.SetFloat("TeethLaserDirt_Time",0);
			if(!TeethManager.teeth.isUpperTeethDirt&&!TeethManager.teeth.isLowerTeethDirt){
				AnimationManager.animationManager.TeethClean();
			}
			BarManager.bar.addLife=0.33333334f;
			BarManager.bar.BarLife();
			PlayerPrefs.SetInt("teeth",PlayerPrefs.GetInt("teeth")+1);
		}
	}
}
