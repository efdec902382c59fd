/*
 * Adds a bath prefab and its matching shower prefab, both picked by static random, e.g. 1 loads
 * Home/Bath/Bath_1 and Home/Bath/Shower/Bath_1. Destroy removes both, and Create does nothing
 * while Prefab is set.
 */
using UnityEngine;

public class VisitorHomeBath : MonoBehaviour {
	public GameObject Parent;
	public GameObject ParentShower;
	private GameObject Prefab;
	private GameObject PrefabShower;
	public static int random = 1;
	public int[] levelRequired;
	public int[] islandRequired;

	public void Create () {

		if(Prefab == null)
		{
			Prefab = NGUITools.AddChild( Parent, Resources.Load ("Home/Bath/Bath_" + random) as GameObject);
			PrefabShower = NGUITools.AddChild( ParentShower, Resources.Load ("Home/Bath/Shower/Bath_" + random) as GameObject);
		}
	}

	public void Destroy () {
		NGUITools.Destroy(Prefab);
		NGUITools.Destroy(PrefabShower);
	}
}
