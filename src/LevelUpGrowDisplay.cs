using UnityEngine;

/// <summary>
/// Level up grow display.
/// Use by the little bar when you grow up
/// </summary>
public class LevelUpGrowDisplay : MonoBehaviour {



	//Progress bar when grow up the charcater
	public UIProgressBar growBar; // 1.Level grow bar and text
	// Value for each grow in UIprogressBar
	public float[] growBarValue;
	// Grow name when grow up
	public string[] growName; // MAIN - Level - Growth name
	public UILabel growLabel;

	/// <summary>
	/// Init
	/// Set the name and just the next grow
	/// </summary>
	private void Start () 
	{
		// The bar and label use the stage stored by LevelBonus, indexed 1 to 9, so both arrays
		// need at least 10 entries; any other stage leaves the defaults in place.
		switch (PlayerPrefs.GetInt ("Character_Grow")) 
		{
		case 1:
			growBar.value = growBarValue[1];
			growLabel.text = Localization.Get(growName [1]);
			break;
		case 2:
			growBar.value = growBarValue[2];
			growLabel.text = Localization.Get(growName [2]);
			break;
		case 3:
			growBar.value = growBarValue[3];
			growLabel.text = Localization.Get(growName [3]);
			break;
		case 4:
			growBar.value = growBarValue[4];
			growLabel.text = Localization.Get(growName [4]);
			break;
		case 5:
			growBar.value = growBarValue[5];
			growLabel.text = Localization.Get(growName [5]);
			break;
		case 6:
			growBar.value = growBarValue[6];
			growLabel.text = Localization.Get(growName [6]);
			break;
		case 7:
			growBar.value = growBarValue[7];
			growLabel.text = Localization.Get(growName [7]);
			break;
		case 8:
			growBar.value = growBarValue[8];
			growLabel.text = Localization.Get(growName [8]);
			break;
		case 9:
			growBar.value = growBarValue[9];
			growLabel.text = Localization.Get(growName [9]);
			break;
		}
	}
}
