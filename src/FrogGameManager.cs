/*
 * Runs the tile game's rounds and scoring, reached through the static gameManager set in Awake.
 * Blocks call Score for a right tile and Oops for a wrong one. Level+2 right answers raise the
 * level and three wrong ones lower it; either change runs GoToLevel, which resizes the board and
 * rebuilds the blocks after short waits. isPreparing blocks clicks until GameStart clears it. Nine
 * wrong answers in all blacken the hearts and end the game, after which Continue or Restart resets
 * the state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrogGameManager : MonoBehaviour {

    public bool isPreparing;
    public bool isStarted;
    public bool isGameOver;

    public Transform blockGenerator;

    public int level, live, combo, point, highestLevel;
    public UISprite[] heart;

    /// <summary>
    /// pointToNext counts right answers in the current level and pointToPrev wrong ones; GoToLevel
    /// clears both.
    /// </summary>
    int pointToNext;
    int pointToPrev;
    /// <summary>
    /// Starts at 9 and is decremented before it indexes heart, so heart needs 9 entries.
    /// </summary>
    int wrong = 9;

    public FrogGameManager gameManagerGO;
    
    public static FrogGameManager gameManager;
    
    public bool soundOn = true;

    void Awake()
    {
        gameManager = gameManagerGO;
    }

    private void Start()
    {
        pointToNext = 0;
        pointToPrev = 0;
        isStarted = true;


        foreach (Transform child in blockGenerator)
        {
            Destroy(child.gameObject);
        }
        FrogBlockGenerator.blockGenerator.GenerateBlock();

        for (int i = 0; i < heart.Length; i++) {
            heart[i].color = Color.white;
        }
    }

    public void Restart()
    {
        Continue();
        Reset();
        isPreparing = true;
        GoNext();

    }

    public void Reset()
    {
        isGameOver = false;
        level = 1;
        live = 3;
        combo = 1;
        point = 0;
    }

    public void Continue()
    {
        isStarted = true;
        isPreparing = false;
        isGameOver = false;
        live = 3;
        wrong = 9;
        for (int i = 0; i < heart.Length; i++) {
            heart[i].color = Color.white;
        }
    }

    YieldInstruction GoNext()
    {
        return StartCoroutine(GoToLevel(level));
    }

    IEnumerator GoToLevel(int level) {
        yield return new WaitForSeconds(0.3f);
        pointToNext = 0;
        pointToPrev = 0;
        int boardSize = FrogBlockGenerator.blockGenerator.boardSize;
        // The loop only shrinks the size until half its square is at most level+2, then adds one,
        // so the board grows by at most one per call. For example, starting at 6 on level 1 the
        // threshold is 3: it falls 6→5→4→3→2, stops because 2 is not more than 3, and ends at 3, a
        // 3×3 board.
        while (boardSize * boardSize / 2 > level + 2) {
            boardSize--;
        }
        boardSize++;
        FrogBlockGenerator.blockGenerator.boardSize = boardSize;
        yield return new WaitForSeconds(0.5f);
        FrogBlockGenerator.blockGenerator.GenerateBlock();
        yield return null;
    }

    public void GameStart()
    {
        isPreparing = false;
    }

    IEnumerator GameOver()
    {
        isGameOver = true;
        yield return new WaitForSeconds(1);
        LoaderGame.loaderGame.ContinueMenu();
        isStarted = false;
        yield return null;
        
    }

    void Lives()
    {
        // wrong is decremented before this runs, so the first miss blackens heart[8] and the ninth
        // blackens heart[0].
        heart[wrong].color = Color.black;
    }

    public void Oops()
    {
        FrogSound.sound.GameOver();
        
        wrong--;
        Lives();
        if (wrong <= 0)
        {
            FrogSound.sound.GameOver();
            StartCoroutine(GameOver());
            return;
        }
        combo = 1;
        pointToPrev++;
        if (pointToPrev >= 3)
        {
            isPreparing = true;
            if (level > 1)
            {
                level--;
            }
            if (live > 0)
            {
                live--;
               
            }
            GoNext();
        }
    }

    public void Score() {
        // Points grow with the streak: on level 2, the third right answer in a row scores 2×3=6,
        // and Oops sets combo back to 1.
        int totalPoint = level * combo;
        for (int i = 0; i < level; i++)
        {
            LoaderGame.loaderGame.Score();
            
        }
        FrogSound.sound.Good();
        combo++;
        point += totalPoint;
        pointToNext++;
        // Level 1 needs 3 right answers and level 4 needs 6.
        if (pointToNext >= level + 2) {
            isPreparing = true;
            level++;
            GoNext();
        }
    }
}
