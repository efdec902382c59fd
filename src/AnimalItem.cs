/*
 * A single entry in the animal dressing grid. Unowned items remove themselves, and owned items
 * show a "new" badge until previewed. For the Skins category, the pref keys include the current
 * animal number. For example, item 2 of "Hats" reads "Animal_Hats2", and skin 0 of animal 1 reads
 * "Animal_1Skins0".
 */
using UnityEngine;

public class AnimalItem : MonoBehaviour
{
    public int itemOrder;
    public UIGrid grid;
    public GameObject itemNew;
    string skins;

    void Start()
    {
        if (DressingAnimal.itemCategory == "Skins")
        {
            skins = AnimalManager.animalManager.animalOrder.ToString();
        }
        else
        {
            skins = "";
        }

        // A pref of 0 means the item is not owned, so it hides itself. The grid and scroll view
        // are rebuilt so no gap is left behind.
        if (PlayerPrefs.GetInt("Animal_" + skins + DressingAnimal.itemCategory + itemOrder) == 0)
        {
            NGUITools.SetActive(gameObject, false);
            grid.Reposition();
            DressingAnimal.dressingAnimal.scrollCustom.ResetPosition();
        }
        else if (PlayerPrefs.GetInt("Notifs_Animal_" + skins + DressingAnimal.itemCategory + itemOrder) == 0 && PlayerPrefs.GetInt("Animal_" + skins + DressingAnimal.itemCategory + itemOrder) == 1)
        {
            // Skin 0 of an animal never shows the badge, even while its notification pref is
            // unset.
            if (itemOrder == 0 && skins != "")
                NGUITools.SetActive(itemNew, false);
            else
                NGUITools.SetActive(itemNew, true);
        }
        else
            NGUITools.SetActive(itemNew, false);
    }

    public void Preview()
    {
        if (itemNew.activeInHierarchy)
        {
            // The badge is cleared only once, and its notification pref is saved as seen.
            PlayerPrefs.SetInt("Notifs_Animal_" + skins + DressingAnimal.itemCategory + itemOrder, 1);
            NGUITools.SetActive(itemNew, false);
        }

        // The static itemOrder is set before Preview, which reads it to choose what to show.
        DressingAnimal.itemOrder = itemOrder;
        DressingAnimal.dressingAnimal.Preview();
    }
}
