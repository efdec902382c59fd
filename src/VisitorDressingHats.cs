/*
 * Attaches the hat mesh for the static index under parent and textures it. It skips index 0 and
 * costume mode, where VisitorDressingCostumes supplies the hat instead.
 */
using UnityEngine;

public class VisitorDressingHats : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public GameObject parent;
	public static int randomCharacter;
	public static bool isCostumes;
	public void Create()
	{
		if (randomCharacter != 0 && !isCostumes) {
			NGUITools.AddChild (parent, Resources.Load ("Character/Hats/Hats_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.hats.SetTexture ("_MainTex", Resources.Load ("Character/Hats/Textures/Hats_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
	}
}
