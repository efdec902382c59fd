/*
 * Makes the character react with its left or right eye when the laser collider enters this zone.
 */
using UnityEngine;

public class TriggerEye : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.name == "Collider - Laser") {
			if(name.Contains("Left")){
				AnimationManager.animationManager.TeethEyeLeft();
			}else{
				AnimationManager.animationManager.TeethEyeRight();
			}
		}
	}
}
