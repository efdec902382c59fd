/*
 * Randomly applies a dirt overlay to the skin material when the visitor's life is low.
 */
using UnityEngine;

public class VisitorDirtManager : MonoBehaviour
{
	public static void Init()
	{
		// Requires lifeNow at or below 0.5 plus a coin flip, so a low-life visitor is dirty half
		// the time; otherwise the slot is cleared.
		if (VisitorBarManager.lifeNow <= 0.5 && Random.Range(0, 2) < 1)
		{
			VisitorCharacterManager.characterManager.skin.SetTexture("_Dirt", (Resources.Load("Character/Dirt/Dirt", typeof(Texture2D)) as Texture2D));
		}
		else
		{
			VisitorCharacterManager.characterManager.skin.SetTexture("_Dirt", null);
		}
		Resources.UnloadUnusedAssets();
	}
}
