/*
 * Holds a score counter and two static flags; GameOver only sets isGameOver.
 */
using UnityEngine;

public class NinjaGameManager : MonoBehaviour
{

    public int score;
    public int bestScore;
    public static bool isGameOver = false;
    public static bool isGrowable = true;

    public void GameOver() {
        isGameOver = true;
    }

    public void Score() {
        score++;
    }
}
