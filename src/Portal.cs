/*
 * Interacting loads the scene named by toTeleport; the player argument is not used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Portal : MonoBehaviour, IInteractable
{
    
    public string toTeleport;
    public void OnInteract(PlayerController player)
    {
        GoToScene();
    }

    public void GoToScene()
    {
        SceneManager.LoadScene(toTeleport);
    }
}
