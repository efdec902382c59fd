/*
 * Adds the numbered collar prefab under parent and sets its texture on the shared collar material,
 * unless no collar is chosen (0) or a costume is worn. For example, 2 loads
 * Character/Collars/Collars_2 and Character/Collars/Textures/Collars_2.
 */
using UnityEngine;

public class VisitorDressingCollars : MonoBehaviour
{
	public int[] levelRequired, islandRequired;
	public static int randomCharacter;
	public GameObject parent;
	public static bool isCostumes;

	public void Create()
	{
		if (randomCharacter != 0)
		{
			if (!isCostumes)
			{
				NGUITools.AddChild(parent, Resources.Load("Character/Collars/Collars_" + randomCharacter) as GameObject);
				VisitorCharacterManager.characterManager.collar.SetTexture("_MainTex", (Resources.Load("Character/Collars/Textures/Collars_" + randomCharacter, typeof(Texture2D)) as Texture2D));
			}
		}
	}
}
