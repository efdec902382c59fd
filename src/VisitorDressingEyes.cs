/*
 * Loads the eye texture for the static index into the eyes material; there is no zero check, so
 * index 0 loads Eyes_0.
 */
using UnityEngine;

public class VisitorDressingEyes : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public static int randomCharacter;
	public void Create()
	{
		VisitorCharacterManager.characterManager.eyes.SetTexture ("_MainTex", Resources.Load ("Character/Eyes/Eyes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
	}
}
