/*
 * Interactable that, when used, broadcasts dialogueID, breaks the blockade if one is set, raises
 * the camera limit to 145, heals the player by 10, takes control away for 2 and destroys itself.
 */
using UnityEngine;

public class TutorialPlant : MonoBehaviour, IInteractable {
    public Blockade blockade;
    CameraController controller;
    public int dialogueID;
    private void Awake() {
        controller = FindObjectOfType<CameraController>();
    }
    public void OnInteract(PlayerController player) {
        WorlDialogueEventSystem.CallOnPlayerPassage(dialogueID);
        if (blockade != null) {
            blockade.BreakBlockade();
        }
        controller.SetCameraMax(145);
        player.SetPlayerThoughts("Did it scream? Why did I eat it", 3, 4);
        player.IncreaseHealth(10);
        player.RemoveControllFor(2);
        Destroy(gameObject);
    }
}
