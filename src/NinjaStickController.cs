using UnityEngine;

/// <summary>
/// The stick, pivoted at its bottom under the rotator: its y scale is its length in world units,
/// growing while the press is held.
/// </summary>
public class NinjaStickController : MonoBehaviour {

    public float growSpeed = 4f;

    bool isScaling;

    private void Start() {
        // The flags are static and survive a scene reload, so each game starts from a fresh press.
        Reset();
    }

    void Update()
    {
        if (isScaling && NinjaGameManager.isGrowable && NinjaRotator.rotator != null && !NinjaRotator.rotator.isRotating)
        {
            Vector3 scale = transform.localScale;
            scale.y += growSpeed * Time.deltaTime;
            transform.localScale = scale;
        }
    }

    public void ToScale()
    {
        isScaling = true;
        if (NinjaGameManager.isGrowable && NinjaRotator.rotator != null && !NinjaRotator.rotator.isRotating)
        {
            NinjaSound.sound.StickGrow();
        }
    }

    public void StopScale()
    {
        isScaling = false;
        NinjaGameManager.isGrowable = false;
        // The walk leaves the current stand; touching the next one upright sets this again.
        NinjaPlayerController.isOnPlatform = false;
        NinjaRotator.rotator.Rotate();
    }

    /// <summary>
    /// No length, upright and ready for the next press: after a landing and on continue.
    /// </summary>
    public void Reset()
    {
        isScaling = false;
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x, 0, scale.z);
        transform.localEulerAngles = Vector3.zero;
        if (NinjaRotator.rotator != null)
        {
            NinjaRotator.rotator.isRotating = false;
            NinjaRotator.rotator.transform.localEulerAngles = Vector3.zero;
        }

        NinjaGameManager.isGrowable = true;
        NinjaOnClick.isPlaying = false;
        NinjaOnClick.isRelease = false;
        NinjaPlayerController.isOnPlatform = false;
    }
}
