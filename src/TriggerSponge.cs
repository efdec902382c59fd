/*
 * About 4 s after a sponge drag is released, clears the scrub count and shows the sponge tutorial
 * again, so the shower has to follow the scrubbing within that time.
 */
using UnityEngine;

public class TriggerSponge : MonoBehaviour {

    public DirtManager dirt;
    bool wasDragging;

    void OnPress(bool pressed)
    {
        // Only a release that follows a drag schedules the reset; a plain tap does not.
        if (!pressed && wasDragging)
        {
            wasDragging = false;
            Invoke("ResetDirt", 4f);
        }
        
    }

    void OnDrag(Vector2 delta)
    {
        wasDragging = true;
        
    }

    void ResetDirt()
    {
        DirtManager.dirt.dirtCount = 0;
        TutoManager.tuto.EnableTutoSpongeBath();
    }

}
