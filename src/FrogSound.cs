/*
 * Plays the frog game's clips through NGUITools, exposed via the static sound set in Awake; Good
 * varies the pitch between 0.85 and 1.1.
 */
using UnityEngine;

public class FrogSound : MonoBehaviour {
    public static FrogSound sound;
    public FrogSound soundGO;

    public AudioClip gameOver, good, click;

    void Awake()
    {
        sound = soundGO;
    }

    public void GameOver()
    {
        NGUITools.PlaySound(gameOver, 1, 1);
    }

    public void Click()
    {
        NGUITools.PlaySound(click, 1, 1);
    }

    public void Good()
    {
        NGUITools.PlaySound(good, 1, Random.Range(0.85f, 1.1f));
    }
}
