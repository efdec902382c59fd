/*
 * Forwards its Open call to the tutorial's birth-gift opening.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour
{
    public void Open()
    {
        TutoManager.tuto.OpenGiftBirth();
    }
}
