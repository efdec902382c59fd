/*
 * Loads the cheek texture numbered by randomCharacter into the skin material's _Cheeks slot; for
 * example, 3 loads Character/Cheeks/Cheeks_3, and 0 leaves the slot as it is.
 */
using UnityEngine;

public class VisitorDressingCheeks : MonoBehaviour
{
	public int[] levelRequired, islandRequired;
	public static int randomCharacter;

	public void Create()
	{
		if (randomCharacter != 0)
			VisitorCharacterManager.characterManager.skin.SetTexture("_Cheeks", (Resources.Load("Character/Cheeks/Cheeks_" + randomCharacter, typeof(Texture2D)) as Texture2D));
	}
}
