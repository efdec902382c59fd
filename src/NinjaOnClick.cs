/*
 * Turns presses and releases into input for the stick game. The first press starts the stick
 * growing and the release stops it. Later presses, while the player is not on a platform, flip the
 * player upside down and back. These static flags are shared with the player controller, whose
 * Continue clears isRelease and isReverse.
 */
using UnityEngine;

public class NinjaOnClick : MonoBehaviour {

    public NinjaStickController stick;
    public NinjaRotator rotator;
    public NinjaPlayerController player;
    Transform nextStand;

    public static bool isPlaying, isRelease, isReverse;
    
    private void Start() {
        isPlaying = false;
        isRelease = false;
        isReverse = false;
    }

    public void Press()
    {
        if (!isPlaying && !isRelease)
        {
            stick.ToScale();
            isPlaying = true;
        }

        // isRelease stays set after the release, so from then on presses only flip the player.
        if (isRelease && !isPlaying && !NinjaPlayerController.isOnPlatform)
        {
            // isReverse tells which way the player is.
            if(!isReverse)
            {
                player.transform.localEulerAngles = new Vector2(180, 0);
                NinjaSound.sound.PlayerRotation();
                isReverse = true;
            }
            else
            {
                NinjaSound.sound.PlayerRotation();
                player.transform.localEulerAngles = new Vector2(0, 0);
                isReverse = false;
            }
               
        }
    }

    public void Release()
    {
        if (isPlaying)
        {
            isRelease = true;
            isPlaying = false;
            stick.StopScale();
        }
        
    }
}
