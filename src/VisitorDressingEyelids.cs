/*
 * Puts the eyelid texture for the static index into the skin material's _Eyelid slot; index 0
 * leaves the slot unchanged.
 */
using UnityEngine;

public class VisitorDressingEyelids : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public static int randomCharacter;
	public void Create()
	{
		if (randomCharacter != 0) {
			VisitorCharacterManager.characterManager.skin.SetTexture ("_Eyelid", Resources.Load ("Character/Eyelids/Eyelids_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
	}
}
