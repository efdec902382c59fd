/*
 * Moves the player across the laid-down stick and decides whether they land. The rotator calls Go
 * once the stick lies flat, and Go moves the player by the stick collider's width plus goOffset.
 * When the move ends, AliveCheck tests the position against the spawner's next stand. A landing
 * resets the player, stick and rotator, moves the stands and pays coins. A miss, or touching a
 * stand while upside down, drops the rotator and the player and opens the continue menu after the
 * fall.
 */
using UnityEngine;
using DG.Tweening;
public class NinjaPlayerController : MonoBehaviour {

    public Transform background;
    public NinjaRotator rotator;
    public NinjaStickController stick;
    public BoxCollider2D stickCollider;
    public NinjaStandSpawner standSpawner;
    public Animation perfect;
    public Animation player, gameOver;
    
    float goOffset = 0.3f;
    public static Vector3 originalPos;
    public static bool isOnPlatform;

    public bool isGameOver;


    private void Start() {
        transform.position = new Vector3(rotator.transform.position.x - goOffset, transform.position.y, transform.position.z);
        // goOffset first places the player 0.3 left of the rotator, then becomes the measured
        // distance from stick to player, used as extra travel in Go.
        goOffset = Mathf.Abs(stick.transform.position.x - transform.position.x);
        originalPos = transform.position;
    }

    public void Go() {
        float width = stickCollider.bounds.size.x;
        float nextPos = transform.position.x + width + goOffset;

        transform.DOMoveX(nextPos, 0.8f,false).OnComplete(AliveCheck);
        background.DOMoveX(background.transform.position.x - 0.1f, 1, false);    
    }

    void Fall() {
        isGameOver = true;
        ActiveAnimation.Play(gameOver, AnimationOrTween.Direction.Forward);
        ActiveAnimation.Play(player, AnimationOrTween.Direction.Forward);
        // Drops the player five orthographic half-heights down, which puts them well below the
        // view.
        float fallY = transform.position.y - (Camera.main.orthographicSize * 5);
        transform.DOMoveY(fallY, 1, false).OnComplete(GameOver);
        
    }

    void GameOver() {
        LoaderGame.loaderGame.ContinueMenu();
    }

    public void Continue() {
        Reset();
        NinjaOnClick.isReverse = false;
        NinjaOnClick.isRelease = false;
        transform.localEulerAngles = new Vector2(0, 0);
    }

    void Reset()
    {
        isGameOver = false;
        transform.DOMove(originalPos, 0.5f, false);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.name == "Coins")
        {
            NinjaSound.sound.Coins();
            LoaderGame.loaderGame.CoinsBonus();
            ActiveAnimation.Play(other.GetComponent<Animation>(), "Ninja_Coins", AnimationOrTween.Direction.Forward);
        }

        // Reaching a stand while flipped is a crash; reaching it upright marks the player as on
        // the platform.
        if (other.name == "stand(Clone)" && NinjaOnClick.isReverse) {
            rotator.Fall();
            Fall();
        }
        if (other.name == "stand(Clone)" && !NinjaOnClick.isReverse)
        {
            isOnPlatform = true;
        }
    }

    void AliveCheck() {
      
        if (!isGameOver) {
            GameObject nextStand = standSpawner.nextStand;

            BoxCollider2D coll = nextStand.GetComponent<BoxCollider2D>();
            // Example: a stand at x=4 that is 2 wide spans 3 to 5; the perfect zone trims
            // 2/2.5=0.8 from each side, leaving 3.8 to 4.2.
            float leftBorder = nextStand.transform.position.x - coll.bounds.size.x / 2;
            float rightBorder = nextStand.transform.position.x + coll.bounds.size.x / 2;

            if (transform.position.x > leftBorder && transform.position.x < rightBorder && !NinjaOnClick.isReverse) {
                
                Reset();
                stick.Reset();
                rotator.Reset();
                standSpawner.MoveStands();
                if (transform.position.x > leftBorder + (coll.bounds.size.x / 2.5f) 
                    && transform.position.x < rightBorder - (coll.bounds.size.x / 2.5f)) {
                    
                    {
                        LoaderGame.loaderGame.CoinsBonus();
                        perfect.Play();
                        NinjaSound.sound.Coins();
                    }
                }
                else
                {
                    LoaderGame.loaderGame.Coins();
                }

                NinjaGameManager.isGrowable = true;
                LoaderGame.loaderGame.Score();
            } else {
                rotator.Fall();
                Fall();
            }
        }
        else
        {
            // If a fall began during the move, this arrival check skips scoring and clears the
            // flag instead.
            isGameOver = false;
        }
    }
}
