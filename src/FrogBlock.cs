/*
 * Controls one tile of a memory board. Prepare flips a white tile face-up to show its pet, holds
 * it, then turns it back and lets the manager start play. Click lets the player flip a tile once.
 * A white tile pays coins and calls Score, and any other tile calls Oops and plays the main
 * camera's animation. ToOriginal turns the tile back and makes it clickable again. Clicks are
 * ignored unless the manager is started, not preparing and not over.
 */
using UnityEngine;
using DG.Tweening;
public class FrogBlock : MonoBehaviour
{
    public bool isWhite;
    /// <summary>
    /// Set on the first accepted click so a tile counts once until ToOriginal clears it.
    /// </summary>
    bool isRotated;
    public UISprite r;
    public UISprite pet;
    public Animation answerAnims;
    private void Start() {
        isRotated = false;
    }
    public void Click() {
        if (!isRotated && FrogGameManager.gameManager.isStarted && !FrogGameManager.gameManager.isPreparing && !FrogGameManager.gameManager.isGameOver) {
            FrogSound.sound.Click();
            isRotated = true;
            // Fill runs as the flip begins, so the face changes at the start of the turn rather
            // than after it.
            transform.DORotate(new Vector3(180, 0, 0), 0.3f).OnStart(Fill);
            if(isWhite) {
                LoaderGame.loaderGame.Coins();
                FrogGameManager.gameManager.Score();
                ActiveAnimation.Play(answerAnims, "Frog_Good", AnimationOrTween.Direction.Forward,
                    AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
                r.enabled = false;
            } else {
                FrogGameManager.gameManager.Oops();
                Camera.main.GetComponent<Animation>().Play();
            }
        }
    }

    void Fill()
    {
        if (isWhite) {
            r.enabled = false;
            pet.enabled = true;
        } else {
            r.enabled = false;
            pet.enabled = false;
        }
        
    }

    public void Prepare()
    {
        if (isWhite) {
            // Timeline: a 0.5s flip that shows the face, a 0.5s hold, then a 0.5s turn that
            // restores the cover sprite as it starts.
            Sequence mySequence = DOTween.Sequence();
            FrogSound.sound.Click();
            mySequence.Append(transform.DORotate(new Vector3(180, 0, 0), 0.5f).OnStart(Fill));
            mySequence.AppendInterval(0.5f);
            Invoke("GameStart", 1);
            mySequence.Append(transform.DORotate(new Vector3(180, 180, 180), 0.5f).OnStart(ColorRevert).OnComplete(FrogGameManager.gameManager.GameStart));
        }
    } 

    void GameStart()
    {
        ColorRevert();
        FrogGameManager.gameManager.GameStart();
    }

    public void ToOriginal()
    {
        isRotated = false;
        transform.DORotate(new Vector3(0, 0, 0), 0.5f).OnStart(ColorRevert);
    }

    void ColorRevert()
    {
        r.enabled = true;
    }
}
