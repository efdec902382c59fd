/*
 * Puts the lip texture for the static index into the skin material's _Lip slot; index 0 leaves the
 * slot unchanged.
 */
using UnityEngine;

public class VisitorDressingLips : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public static int randomCharacter;
	public void Create()
	{
		if (randomCharacter != 0) {
			VisitorCharacterManager.characterManager.skin.SetTexture ("_Lip", Resources.Load ("Character/Lips/Lips_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
	}
}
