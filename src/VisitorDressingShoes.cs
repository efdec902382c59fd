/*
 * Switches on the shoe item and loads the shoe texture for the static index, skipping index 0 and
 * costume mode, where VisitorDressingCostumes handles shoes.
 */
using UnityEngine;

public class VisitorDressingShoes : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public static int randomCharacter;

	public GameObject itemGO;
	public static bool isCostumes;
	public void Create ()
	{	
		if (randomCharacter != 0 && !isCostumes) {
			NGUITools.SetActive (itemGO, true);
			VisitorCharacterManager.characterManager.shoes.SetTexture ("_MainTex", Resources.Load ("Character/Shoes/Shoes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
	}
}
