/*
 * Dresses a visitor animal from static indices, e.g. skin 4 on animal 2 loads
 * Animal/Skins/Animal_2/Skins_4. Hats, collars and glasses each get a prefab under the
 * AnimalAnimator parent plus a texture on a shared material; the skin texture is always set.
 */
using UnityEngine;

public class VisitorDressingAnimal : MonoBehaviour
{
	public Material skins;
	public Material collars;
	public Material glasses;
	public Material hats;
	public static int randomHatsAnimal;
	public static int randomGlassesAnimal;
	public static int randomSkinsAnimal;
	public static int randomCollarsAnimal;

	public void Create () {
		// An index of zero adds nothing, and that material keeps whatever texture it had before.
		if(randomHatsAnimal !=0) {
			NGUITools.AddChild(AnimalAnimator.animalHatsParent, Resources.Load ("Animal/Hats/Hats_" + randomHatsAnimal) as GameObject);
			hats.SetTexture("_MainTex", Resources.Load("Character/Hats/Textures/Hats_" + randomHatsAnimal, typeof(Texture2D)) as Texture2D);
		}
		if(randomCollarsAnimal !=0) {
			NGUITools.AddChild(AnimalAnimator.animalCollarsParent, Resources.Load ("Animal/Collars/Collars_" + randomCollarsAnimal) as GameObject);
			collars.SetTexture("_MainTex", Resources.Load("Character/Collars/Textures/Collars_" + randomCollarsAnimal, typeof(Texture2D)) as Texture2D);
		}
		if(randomGlassesAnimal !=0) {
			NGUITools.AddChild(AnimalAnimator.animalGlassesParent, Resources.Load ("Animal/Glasses/Glasses_" + randomGlassesAnimal) as GameObject);
			glasses.SetTexture("_MainTex", Resources.Load("Character/Glasses/Textures/Glasses_" + randomGlassesAnimal, typeof(Texture2D)) as Texture2D);
		}
		
		skins.SetTexture("_MainTex", Resources.Load("Animal/Skins/Animal_"+VisitorAnimalManager.animalManager.random+"/Skins_" + randomSkinsAnimal, typeof(Texture2D)) as Texture2D);
	}
}
