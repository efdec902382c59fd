/*
 * Dresses a visitor in the costume picked by the static index randomCharacter, loading each part's
 * texture into a material on VisitorCharacterManager.characterManager and attaching or switching
 * on that part's mesh. Each part is gated by a per-index flag array on this component and by that
 * part class's static isCostumes flag, which the plain dressing classes check so they skip the
 * part. Paths follow one pattern, so index 4 loads Character/Costumes/Costumes_4 for the outfit
 * and Character/Costumes/Hats/Costumes_4 for the hat.
 */
using UnityEngine;

public class VisitorDressingCostumes : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public int[] dress;
	public bool[] hats;
	public bool[] glasses;
	public bool[] shoes;
	public bool[] extra;
	public bool[] collars;
	public bool[] hairs;
	public static int randomCharacter;
	private GameObject prefabExtra;
	public GameObject parentExtra;
	public void Create ()
	{
		// Only the outfit branch also needs a non-zero index; it writes the costume into the skin
		// material's _Outfit slot, the same slot VisitorDressingOutfits fills.
		if (randomCharacter != 0 && VisitorDressingOutfits.isCostumes) {
			VisitorCharacterManager.characterManager.skin.SetTexture ("_Outfit", Resources.Load ("Character/Costumes/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
			// dress holds one code per costume: below zero leaves the dress item off, zero shows
			// it with no shape change, and a positive value is a blend shape index on dressTypeGO
			// set to full weight, so dress[4] = 2 sets shape 2 to 100.
			if (dress [randomCharacter] >= 0) {
				NGUITools.SetActive (VisitorCustom.custom.dressingOutfits.itemGO, true);
				VisitorCharacterManager.characterManager.dress.SetTexture ("_MainTex", Resources.Load ("Character/Costumes/Dress/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
				if (dress [randomCharacter] != 0) {
					VisitorCustom.custom.dressingOutfits.dressTypeGO.SetBlendShapeWeight (dress [randomCharacter], 100);
				}
				// Whenever the dress is shown, blend shape 1 on the fat renderer is also set to
				// full weight.
				VisitorAnimationManager.animationManager.fat.SetBlendShapeWeight(1, 100);
			}
		}
		if (shoes [randomCharacter] && VisitorDressingShoes.isCostumes) {
			NGUITools.SetActive (VisitorCustom.custom.dressingShoes.itemGO, true);
			VisitorCharacterManager.characterManager.shoes.SetTexture ("_MainTex", Resources.Load ("Character/Costumes/Shoes/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
		if (collars [randomCharacter] && VisitorDressingCollars.isCostumes) {
			NGUITools.AddChild (VisitorCustom.custom.dressingCollars.parent, Resources.Load ("Character/Costumes/Collars/Costumes_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.collar.SetTexture ("_MainTex", Resources.Load ("Character/Costumes/Collars/Textures/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
		
		if (glasses [randomCharacter] && VisitorDressingGlasses.isCostumes) {
			NGUITools.AddChild (VisitorCustom.custom.dressingGlasses.parent, Resources.Load ("Character/Costumes/Glasses/Costumes_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.glasses.SetTexture ("_MainTex", Resources.Load ("Character/Costumes/Glasses/Textures/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
		// Hair runs before hats so that VisitorDressingHairs.prefab and prefabBS are already set when
		// the hat reshapes the hair.
		if (hairs [randomCharacter] && VisitorDressingHairs.isCostumes) {
			VisitorDressingHairs.prefab = NGUITools.AddChild (VisitorCustom.custom.dressingHairs.parent, Resources.Load ("Character/Costumes/Hairs/Costumes_" + randomCharacter) as GameObject);
			VisitorDressingHairs.prefabBS = VisitorDressingHairs.prefab.GetComponentInChildren<SkinnedMeshRenderer> ();
			VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Costumes/Hairs/Textures/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
		if (hats [randomCharacter] && VisitorDressingHats.isCostumes) {
			NGUITools.AddChild (VisitorCustom.custom.dressingHats.parent, Resources.Load ("Character/Costumes/Hats/Costumes_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.hats.SetTexture ("_MainTex", Resources.Load ("Character/Costumes/Hats/Textures/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
			// BlendShapesCostume does nothing unless VisitorDressingHairs.prefab is set, either by
			// the hair branch above or by VisitorDressingHairs.Create.
			if (VisitorDressingHairs.prefab != null || hairs [randomCharacter]) {
				VisitorCustom.custom.dressingHairs.BlendShapesCostume ();
			}
		}

		// prefabExtra stays set on this component, so repeated Create calls add the extra object
		// at most once.
		if (prefabExtra == null && extra [randomCharacter]) {
			prefabExtra = NGUITools.AddChild (parentExtra, Resources.Load ("Character/Costumes/Extra/Costumes_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.extra.SetTexture ("_MainTex", Resources.Load ("Character/Costumes/Extra/Textures/Costumes_" + randomCharacter, typeof(Texture2D)) as Texture2D);
		}
	}
}
