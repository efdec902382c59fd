/*
 * Attaches the ear mesh for the static index under parent and loads its texture into the ears
 * material; index 0 adds no ears.
 */
using UnityEngine;

public class VisitorDressingEars : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public static int randomCharacter;
	public GameObject parent;
	public void Create()
	{
		if (randomCharacter != 0) {
			NGUITools.AddChild (parent, Resources.Load ("Character/Ears/Ears_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.ears.SetTexture ("_MainTex", Resources.Load ("Character/Ears/Textures/Ears_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
	}
}
