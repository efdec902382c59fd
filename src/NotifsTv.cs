/*
 * On load, outside visitor mode, publishes its notification object in a static field and refreshes
 * the game notifications.
 */
using UnityEngine;

public class NotifsTv : MonoBehaviour
{
    public GameObject notifsGO;
    public static GameObject notifs;

    private void Awake()
    {
        if (!Controller.isVisitor)
        {
            notifs = this.notifsGO;
            NotifsManager.notifs.GameNotifs();
        }
    }
}
