/*
 * Loads the skin texture for the static index into the skin material's _Skin slot; without a zero
 * check, index 0 loads Skins_0.
 */
using UnityEngine;

public class VisitorDressingSkins : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public static int randomCharacter;
	public void Create()
	{
		VisitorCharacterManager.characterManager.skin.SetTexture ("_Skin", Resources.Load ("Character/Skins/Skins_" + randomCharacter, typeof(Texture2D)) as Texture2D);
	}
}
