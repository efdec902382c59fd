/*
 * Plays the stick game's clips through NGUITools at volume and pitch 1. Awake exposes the
 * inspector's soundGO as the static sound, so other scripts call NinjaSound.sound and reach
 * whichever instance is assigned there.
 */
using UnityEngine;

public class NinjaSound : MonoBehaviour {
    public static NinjaSound sound;
    public NinjaSound soundGO;

    public AudioClip coins, platform, playerFall, playerRotation, stickGrow, stickEnd, stickRotation;

    void Awake()
    {
        sound = soundGO;
    }


    public void Coins()
    {
        NGUITools.PlaySound(coins, 1, 1);
    }


    public void Platform()
    {
        NGUITools.PlaySound(platform, 1, 1);
    }


    public void PlayerFall()
    {
        NGUITools.PlaySound(playerFall, 1, 1);
    }


    public void PlayerRotation()
    {
        NGUITools.PlaySound(playerRotation, 1, 1);
    }


    public void StickGrow()
    {
        NGUITools.PlaySound(stickGrow, 1, 1);
    }


    public void StickEnd()
    {
        NGUITools.PlaySound(stickEnd, 1, 1);
    }


    public void StickRotation()
    {
        NGUITools.PlaySound(stickRotation, 1, 1);
    }


}
