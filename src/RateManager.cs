/*
 * Opens the store rating dialog through EasyMobile StoreReview, with localized text for every
 * message and button. Rate shows it on demand. RatePrompt shows it only when the Rate key is 1,
 * StoreReview.CanRequestRating returns true and AgeManager.isCoppa is false.
 */
using UnityEngine;
using EasyMobile;

public class RateManager : MonoBehaviour
{
    public void Rate()
    {
		// Both methods build the same nine localized strings, so a text change must be made in
		// both places.
		StoreReview.RequestRating(new RatingDialogContent(Localization.Get("Ce jeu vous plait il ?", true), Localization.Get("Note", true) + " $PRODUCT_NAME", Localization.Get("Dommage ! Voulez vous nous envoyer un commentaire pour améliorer le jeu ?", true), Localization.Get("Genial ! Allons - y !", true), Localization.Get("Plus tard", true), Localization.Get("Ne plus demander", true), Localization.Get("Note maintenant !", true), Localization.Get("Annuler", true), Localization.Get("Envoyer un rapport", true)));
    }

	public static void RatePrompt()
	{
		if (PlayerPrefs.GetInt("Rate") == 1 && StoreReview.CanRequestRating() && !AgeManager.isCoppa)
		{
			StoreReview.RequestRating(new RatingDialogContent(Localization.Get("Ce jeu vous plait il ?", true), Localization.Get("Note", true) + " $PRODUCT_NAME", Localization.Get("Dommage ! Voulez vous nous envoyer un commentaire pour améliorer le jeu ?", true), Localization.Get("Genial ! Allons - y !", true), Localization.Get("Plus tard", true), Localization.Get("Ne plus demander", true), Localization.Get("Note maintenant !", true), Localization.Get("Annuler", true), Localization.Get("Envoyer un rapport", true)));
		}
	}
}
