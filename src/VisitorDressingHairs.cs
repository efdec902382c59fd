/*
 * Puts a hair mesh on the visitor and reshapes it to fit the hat. Create attaches the mesh,
 * schedules a random colour, and stores the instance and its SkinnedMeshRenderer in the static
 * prefab and prefabBS before applying the plain-hat or costume-hat shape. VisitorDressingCostumes
 * writes the same statics and calls BlendShapesCostume, so both paths share one hair instance.
 */
using UnityEngine;
using System;

public class VisitorDressingHairs : MonoBehaviour
{
	public int[] levelRequired;
	public int[] islandRequired;
	public int[] blendShapes;
	public int[] blendShapesCostumes;
	public GameObject parent;
	public static int randomCharacter;
	public static GameObject prefab;
	public static bool isCostumes;
	public static SkinnedMeshRenderer prefabBS;
	public void Create()
	{
		if (randomCharacter != 0 && !isCostumes) {
			prefab = NGUITools.AddChild (parent, Resources.Load ("Character/Hairs/Hairs_" + randomCharacter) as GameObject);
			VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Hairs_" + randomCharacter, typeof(Texture2D)) as Texture2D);
			// Integer Random.Range excludes its upper bound, so this names Color1 to Color9, whose
			// texture replaces the one set just above; those methods are found only through this
			// string.
			Invoke ("Color" + UnityEngine.Random.Range (1, 10), 0);
			// Cached before the shape methods below, which write weights through it.
			prefabBS = prefab.GetComponentInChildren<SkinnedMeshRenderer> ();
			if (VisitorDressingHats.isCostumes) {
				BlendShapesCostume ();
			} else {
				BlendShapes ();
			}
		}
	}
	/// <summary>
	/// Reads the shape for the plain hat index: -1 means no reshaping, otherwise that shape goes to
	/// full weight, so blendShapes[3] = 1 sets shape 1 to 100.
	/// </summary>
	public void BlendShapes ()
	{
		if (prefab != null && blendShapes [VisitorDressingHats.randomCharacter] != -1) {
			prefabBS.SetBlendShapeWeight (blendShapes [VisitorDressingHats.randomCharacter], 100);
		}
	}
	/// <summary>
	/// Same as BlendShapes but keyed by the costume index in blendShapesCostumes.
	/// </summary>
	public void BlendShapesCostume ()
	{
		if (prefab != null && blendShapesCostumes [VisitorDressingCostumes.randomCharacter] != -1) {
			prefabBS.SetBlendShapeWeight (blendShapesCostumes [VisitorDressingCostumes.randomCharacter], 100);
		}
	}
	void Color1 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_1", typeof(Texture2D)) as Texture2D);
	}
	void Color2 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_2", typeof(Texture2D)) as Texture2D);
	}
	void Color3 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_3", typeof(Texture2D)) as Texture2D);
	}
	void Color4 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_4", typeof(Texture2D)) as Texture2D);
	}
	void Color5 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_5", typeof(Texture2D)) as Texture2D);
	}
	void Color6 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_6", typeof(Texture2D)) as Texture2D);
	}
	void Color7 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_7", typeof(Texture2D)) as Texture2D);
	}
	void Color8 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_8", typeof(Texture2D)) as Texture2D);
	}
	void Color9 ()
	{
		VisitorCharacterManager.characterManager.hairs.SetTexture ("_MainTex", Resources.Load ("Character/Hairs/Textures/Color_9", typeof(Texture2D)) as Texture2D);
	}
}
