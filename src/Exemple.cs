/*
 * Click sends a new rich presence text through PresenceManager and logs the update.
 */
using DiscordPresence;
using UnityEngine;

public class Exemple : MonoBehaviour
{
    public void Click()
    {
        PresenceManager.UpdatePresence("Rich presence mis à jour",null);
        Debug.Log("Champ << détails >> mis à jour");
    }
}
