/*
 * Drop target for food: NGUI's OnDrop passes the drop to Food.Eat. While food is below 1.4, it
 * also shows an eat particle textured after the dropped object's name.
 */
using UnityEngine;

public class TriggerEat : MonoBehaviour
{
    public Food food;
    private GameObject particle;
    public GameObject particleParent;

    private void OnDrop(GameObject GO)
    {
        food.Eat();
        if (BarManager.bar.foodNow < 1.4f && this.particleParent != null)
        {
            LoadParticle(GO.name);
        }
        Sound.sound.Drag();
    }

    public void LoadParticle(string particleName)
    {
        if (this.particle == null)
        {
            // The dropped object's name picks the texture under Food/Textures for the food
            // material.
            Custom.custom.food.SetTexture("_MainTex", (Resources.Load("Food/Textures/" + particleName, typeof(Texture2D)) as Texture2D));
            this.particle = NGUITools.AddChild(this.particleParent, (Resources.Load("Particles/Particle - Eat") as GameObject));
        }
        // Each drop restarts the one-second timer, so the particle stays up while drops keep
        // coming.
        CancelInvoke("DestroyParticle");
        Invoke("DestroyParticle", 1f);
    }

    public void DestroyParticle()
    {
        if (this.particle != null)
        {
            NGUITools.Destroy(this.particle);
            this.particle = null;
            Resources.UnloadUnusedAssets();
        }
    }
}
