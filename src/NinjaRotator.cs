/*
 * Acts as the pivot that lays the stick down. Reset puts it at the right edge of the start stand.
 * Rotate turns it to -90° over 0.25s and then calls player.Go. Fall turns it to -180° to drop the
 * stick, and isRotating is set while either tween runs.
 */
using UnityEngine;
using DG.Tweening;

public class NinjaRotator : MonoBehaviour {

    public static NinjaRotator rotator;
    public NinjaRotator rotatorGO;

    public bool isRotating;
    public Transform startPos;
    public NinjaPlayerController player;
    public GameObject stand;

    private void Start() {
        rotator = rotatorGO;
        Reset();
    }

    public void Reset()
    {
        float edge = startPos.position.x + stand.GetComponent<BoxCollider2D>().size.x / 2;
        transform.position = new Vector3(edge, transform.position.y, transform.position.z);
    }

    public void Rotate() {
        NinjaSound.sound.StickRotation();
        ActiveAnimation.Play(player.player, AnimationOrTween.Direction.Forward);
        isRotating = true;
        transform.DORotate(new Vector3(0, 0, -90), 0.25f).OnComplete(OnRotateComplete);
    }

    public void Fall() {
        NinjaSound.sound.PlayerFall();
        isRotating = true;
        transform.DORotate(new Vector3(0, 0, -180), 0.25f).OnComplete(OnFallComplete);
    }

    void OnRotateComplete() {
        NinjaSound.sound.StickEnd();
        player.Go();
        isRotating = false;
    }

    void OnFallComplete() {
        isRotating = false;
    }
}
