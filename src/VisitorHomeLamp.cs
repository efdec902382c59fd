/*
 * Adds the lamp prefab picked by static random, e.g. 1 loads Home/Lamp/Lamp_1, under Parent;
 * Create does nothing while Prefab is set.
 */
using UnityEngine;

public class VisitorHomeLamp : MonoBehaviour {
	public GameObject Parent;
	private GameObject Prefab;
	public static int random = 1;
	public int[] levelRequired;
	public int[] islandRequired;
	
	public void Create () {
		if(Prefab == null)
		{
			Prefab = NGUITools.AddChild( Parent, Resources.Load ("Home/Lamp/Lamp_" + random) as GameObject);
		}
	}
	
	public void Destroy () {
		NGUITools.Destroy(Prefab);
		
	}
}
