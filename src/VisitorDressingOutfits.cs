/*
 * Applies the outfit for the static index to the skin material's _Outfit slot, skipping index 0
 * and costume mode. If dress marks the outfit as having a dress, it switches on the dress item,
 * textures it and sets full-weight blend shapes.
 */
using UnityEngine;

public class VisitorDressingOutfits : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public int[] dress;
	public GameObject itemGO;
	public static int randomCharacter;
	public SkinnedMeshRenderer dressTypeGO;
	public static bool isCostumes;
	public void Create ()
	{	
		if (randomCharacter != 0 && !isCostumes) {
			VisitorCharacterManager.characterManager.skin.SetTexture ("_Outfit", Resources.Load ("Character/Outfits/Outfits_" + randomCharacter, typeof(Texture2D)) as Texture2D);
			// Below zero means no dress; zero shows it unshaped; a positive value is a dressTypeGO
			// blend shape set to 100, so dress[2] = 3 sets shape 3.
			if (dress [randomCharacter] >= 0) {
				NGUITools.SetActive (itemGO, true);
				VisitorCharacterManager.characterManager.dress.SetTexture ("_MainTex", Resources.Load ("Character/Outfits/Dress/Outfits_" + randomCharacter, typeof(Texture2D)) as Texture2D);
				if (dress [randomCharacter] != 0) {
					dressTypeGO.SetBlendShapeWeight (dress [randomCharacter], 100);
				}
				// Any shown dress also sets blend shape 1 on the fat renderer to full weight.
				VisitorAnimationManager.animationManager.fat.SetBlendShapeWeight(1, 100);
			}
		}
	}
}
