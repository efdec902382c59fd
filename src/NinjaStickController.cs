using UnityEngine;

/// <summary>
/// The stick, pivoted at its bottom under the rotator: its y scale is its length in world units,
/// growing while the press is held.
/// </summary>
public class NinjaStickController : MonoBehaviour {

    public float growSpeed = 4f;

    bool isScaling;

    private void Start() {
        // isGrowable is static and survives a scene reload, so each game starts from a fresh press.
        Reset();
    }

    void Update()
    {
        if (isScaling && NinjaGameManager.isGrowable && !NinjaRotator.rotator.isRotating)
        {
            Vector3 scale = transform.localScale;
            scale.y += growSpeed * Time.deltaTime;
            transform.localScale = scale;
        }
    }

    public void ToScale()
    {
        isScaling = true;
        NinjaSound.sound.StickGrow();
    }

    public void StopScale()
    {
        isScaling = false;
        NinjaGameManager.isGrowable = false;
        // The walk leaves the stand; touching the next one upright sets this again, so the flip works
        // on every crossing.
        NinjaPlayerController.isOnPlatform = false;
        NinjaRotator.rotator.Rotate();
    }

    /// <summary>
    /// No length, upright and ready for the next press: after a landing and on continue.
    /// </summary>
    public void Reset()
    {
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x, 0, scale.z);
        // The rotator's Start may not have set the static yet when this runs from Start.
        if (NinjaRotator.rotator != null)
        {
            NinjaRotator.rotator.transform.localEulerAngles = Vector3.zero;
        }

        NinjaGameManager.isGrowable = true;
        NinjaOnClick.isRelease = false;
    }
}
