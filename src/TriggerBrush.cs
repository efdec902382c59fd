/*
 * Sits on tooth trigger zones and counts brush strokes on dirty upper or lower rows. It clears a
 * row once enough strokes land and pays a one-time coin reward when both rows are clean.
 */
using UnityEngine;

public class TriggerBrush : MonoBehaviour {

	bool isRewarded;
	public ParticleSystem bubble;
	void OnTriggerEnter (Collider other) {
		if(other.name.Contains("Brush")){
			if(TeethManager.teeth.isLowerTeethDirt||TeethManager.teeth.isUpperTeethDirt||TeethManager.teeth.isLaserDirt){
				bubble.Play();
				Sound.sound.Brush();
			}
		}
		// Only the exact brush collider counts strokes. Any Up or Down zone raises the counter,
		// but the row clears only when a zone named Right sees the count pass 10, for example on
		// the eleventh stroke.
		if (other.name == "Collider - Brush") {
			if(name.Contains("Up")&&TeethManager.teeth.isUpperTeethDirt){
				TeethManager.teeth.dirtUpperTeethCount++;
				if (TeethManager.teeth.dirtUpperTeethCount>10&&TeethManager.teeth.isUpperTeethDirt&&name.Contains("Right")) {
					PlayerPrefs.SetFloat("UpperTeethDirt_Time",0);
					// Init runs after the stored time is zeroed, so it loads the clean texture.
					TeethManager.teeth.Init();
					TeethManager.teeth.isUpperTeethDirt=false;
					CheckReward();
					BarManager.bar.addLife=0.16666667f;
					BarManager.bar.BarLife();
				}
			}else if(name.Contains("Down")&&TeethManager.teeth.isLowerTeethDirt){
				TeethManager.teeth.dirtLowerTeethCount++;
				if (TeethManager.teeth.dirtLowerTeethCount>10&&TeethManager.teeth.isLowerTeethDirt&&name.Contains("Right")) {
					PlayerPrefs.SetFloat("LowerTeethDirt_Time",0);
					TeethManager.teeth.Init();
					TeethManager.teeth.isLowerTeethDirt=false;
					CheckReward();
					BarManager.bar.addLife=0.16666667f;
					BarManager.bar.BarLife();
				}
			}

		}
	}

	void OnTriggerExit (Collider other) {
		bubble.Stop();
	}
	void CheckReward(){
		// isRewarded belongs to this zone instance, so each zone pays out at most once.
		if(!TeethManager.teeth.isLowerTeethDirt&&!TeethManager.teeth.isUpperTeethDirt&&!isRewarded){
			TeethManager.teeth.dirtLowerTeethCount=0;
			TeethManager.teeth.dirtUpperTeethCount=0;
			TeethManager.teeth.isLevelUp=1;
			TeethManager.teeth.Reward();
			isRewarded=true;
			Loader.loader.LoadParticle("Coins");
			Sound.sound.Reward();
			if(!TeethManager.teeth.isLaserDirt){
				AnimationManager.animationManager.TeethClean();
			}
			PlayerPrefs.SetInt("teeth",PlayerPrefs.GetInt("teeth")+1);
		}
	}
}
