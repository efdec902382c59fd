/*
 * Builds and tears down the visitor's home and garden scenery by calling Create or Destroy on each
 * part component in turn. isVisitorHomeCreated and isVisitorGardenCreated guard each pair, so
 * repeat calls do nothing. VisitorCharacterManager.CheckIfSleep reads these flags to decide what
 * to show. The dressing references are held here for other code; only the home and garden parts
 * are used in this class.
 */
using UnityEngine;

public class VisitorCustom : MonoBehaviour
{
	public VisitorDressingOutfits dressingOutfits;
	public VisitorDressingSkins dressingSkins;
	public VisitorDressingEyes dressingEyes;
	public VisitorDressingHats dressingHats;
	public VisitorDressingGlasses dressingGlasses;
	public VisitorDressingShoes dressingShoes;
	public VisitorDressingEars dressingEars;
	public VisitorDressingHairs dressingHairs;
	public VisitorDressingCollars dressingCollars;
	public VisitorDressingLips dressingLips;
	public VisitorDressingEyelids dressingEyelids;
	public VisitorDressingCheeks dressingCheeks;
	public VisitorDressingCostumes dressingCostumes;
	public VisitorHomeCarpet homeCarpet;
	public VisitorHomeGround homeGround;
	public VisitorHomeTv homeTv;
	public VisitorHomeChair homeChair;
	public VisitorHomeWall homeWall;
	public VisitorHomeLamp homeLamp;
	public VisitorHomeTable homeTable;
	public VisitorHomeDeco homeDeco;
	public VisitorHomeSink homeSink;
	public VisitorHomeBath homeBath;
	public VisitorHomeFood homeFood;
	public VisitorGardenSky gardenSky;
	public VisitorGardenIsland gardenIsland;
	public VisitorGardenHouse gardenHouse;
	public VisitorGardenTree gardenTree;
	public VisitorGardenBush gardenBush;
	public VisitorGardenBarrier gardenBarrier;
	public VisitorGardenKennel gardenKennel;
	public VisitorGardenPath gardenPath;
	public VisitorGardenPlane gardenPlane;
	public VisitorDressingAnimal dressingAnimal;
	internal bool isVisitorHomeCreated, isVisitorGardenCreated;
	public VisitorCustom customGO;
	public static VisitorCustom custom;

	void Awake()
	{
		// Static access point assigned from the inspector reference; other classes reach the
		// created flags through it.
		custom = customGO;
	}
    
    public void CreateHome()
	{
		// Each scene is built at most once until DestroyHome clears the flag, and the flag is set
		// only after every part's Create has been called.
		if (!isVisitorHomeCreated)
		{
			homeCarpet.Create();
			homeTv.Create();
			homeGround.Create();
			homeWall.Create();
			homeLamp.Create();
			homeTable.Create();
			homeDeco.Create();
			homeSink.Create();
			homeBath.Create();
			homeFood.Create();
			homeChair.Create();
			isVisitorHomeCreated = true;
		}
	}

	public void CreateGarden()
	{
		if (!isVisitorGardenCreated)
		{
			gardenSky.Create();
			gardenIsland.Create();
			gardenHouse.Create();
			gardenTree.Create();
			gardenBush.Create();
			gardenBarrier.Create();
			gardenKennel.Create();
			gardenPath.Create();
			gardenPlane.Create();
			isVisitorGardenCreated = true;
		}
	}

	public void DestroyHome()
	{
		if (isVisitorHomeCreated)
		{
			// Destroys every home part, then unloads assets that nothing references any more,
			// before the flag clears so CreateHome can rebuild.
			homeCarpet.Destroy();
			homeTv.Destroy();
			homeGround.Destroy();
			homeWall.Destroy();
			homeLamp.Destroy();
			homeTable.Destroy();
			homeDeco.Destroy();
			homeSink.Destroy();
			homeBath.Destroy();
			homeFood.Destroy();
			homeChair.Destroy();
			Resources.UnloadUnusedAssets();
			isVisitorHomeCreated = false;
		}
	}

	public void DestroyGarden()
	{
		if (isVisitorGardenCreated)
		{
			// Same teardown for the garden parts, followed by the same asset unload and flag
			// reset.
			gardenSky.Destroy();
			gardenIsland.Destroy();
			gardenHouse.Destroy();
			gardenTree.Destroy();
			gardenBush.Destroy();
			gardenBarrier.Destroy();
			gardenKennel.Destroy();
			gardenPath.Destroy();
			gardenPlane.Destroy();
			Resources.UnloadUnusedAssets();
			isVisitorGardenCreated = false;
		}
	}
}
