using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spawns the stand to reach and, after a landing, slides everything back so the landed stand's
/// right edge meets the stick pivot again, where the player returns to originalPos.
/// </summary>
public class NinjaStandSpawner : MonoBehaviour {

    public NinjaRotator rotator;
    /// <summary>
    /// Prefab named "stand" so copies are "stand(Clone)": root at scale 1 with a centred
    /// BoxCollider2D; graphics in children, stretched to the collider width.
    /// </summary>
    public GameObject stand;
    public GameObject coins;
    public GameObject nextStand;

    public float minGap = 1f, maxGap = 3f;
    public float minWidth = 0.6f, maxWidth = 2f;
    public float coinChance = 0.4f;
    /// <summary>
    /// Coin height from the stick pivot; below zero only a flipped player touches it.
    /// </summary>
    public float coinHeight = -0.4f;
    /// <summary>
    /// Matches the player's 0.5 s return to originalPos.
    /// </summary>
    public float moveDuration = 0.5f;

    // World x of the stick pivot, the right edge of the stand the player is on.
    float edge;
    GameObject coin;

    private void Start() {
        edge = rotator.startPos.position.x + rotator.stand.GetComponent<BoxCollider2D>().size.x / 2;
        nextStand = Spawn(0);
    }

    public void MoveStands()
    {
        NinjaSound.sound.Platform();

        GameObject landed = nextStand;
        float width = landed.GetComponent<BoxCollider2D>().size.x;
        float target = edge - width / 2;
        float shift = target - landed.transform.position.x;

        // The stand left behind and the coin of the crossed gap slide off with the rest.
        Remove(rotator.stand, shift);
        Remove(coin, shift);
        coin = null;
        landed.transform.DOMoveX(target, moveDuration, false);

        // NinjaRotator.Reset reads startPos as the stand's centre, so the pivot stays on the same edge.
        Vector3 start = rotator.startPos.position;
        rotator.startPos.position = new Vector3(target, start.y, start.z);
        rotator.stand = landed;

        nextStand = Spawn(-shift);
    }

    /// <summary>
    /// Makes a stand past a random gap from the edge, starting offset to the right and sliding in
    /// with the landed stand.
    /// </summary>
    GameObject Spawn(float offset)
    {
        float gap = Random.Range(minGap, maxGap);
        float width = Random.Range(minWidth, maxWidth);
        float x = edge + gap + width / 2;
        Vector3 current = rotator.stand.transform.position;

        GameObject next = Instantiate(stand);
        next.transform.position = new Vector3(x + offset, current.y, current.z);
        BoxCollider2D coll = next.GetComponent<BoxCollider2D>();
        float prefabWidth = coll.size.x;
        coll.size = new Vector2(width, coll.size.y);
        foreach (Transform child in next.transform)
        {
            Vector3 scale = child.localScale;
            child.localScale = new Vector3(scale.x * width / prefabWidth, scale.y, scale.z);
        }
        next.transform.DOMoveX(x, moveDuration, false);

        if (Random.value < coinChance)
        {
            float coinX = edge + gap * Random.Range(0.3f, 0.7f);
            coin = Instantiate(coins);
            coin.name = "Coins";
            coin.transform.position = new Vector3(coinX + offset, rotator.transform.position.y + coinHeight, current.z);
            coin.transform.DOMoveX(coinX, moveDuration, false);
        }
        return next;
    }

    void Remove(GameObject go, float shift)
    {
        if (go == null)
        {
            return;
        }
        go.transform.DOMoveX(go.transform.position.x + shift, moveDuration, false).OnComplete(() => Destroy(go));
    }
}
