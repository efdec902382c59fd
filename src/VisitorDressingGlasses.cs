/*
 * Attaches the glasses mesh for the static index under parent and textures it. It skips index 0
 * and costume mode, where VisitorDressingCostumes supplies glasses instead.
 */
using UnityEngine;

public class VisitorDressingGlasses : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public GameObject parent;
	public static int randomCharacter;
	public static bool isCostumes;
	public void Create()
	{
		if (randomCharacter != 0 && !isCostumes) {
			NGUITools.AddChild (parent, Resources.Load ("Character/Glasses/Glasses_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.glasses.SetTexture ("_MainTex", Resources.Load ("Character/Glasses/Textures/Glasses_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
	}
}
