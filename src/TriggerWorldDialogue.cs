/*
 * One-shot trigger that broadcasts toTrigger as a world dialogue id when the player enters, then
 * destroys itself; OnValidate names the object after the id.
 */
using UnityEngine;

public class TriggerWorldDialogue : MonoBehaviour {
    public int toTrigger;
    private void OnValidate() {
        name = $"World Dialogue Trigger id: {toTrigger}";
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<PlayerController>() != null) {
            WorlDialogueEventSystem.CallOnPlayerPassage(toTrigger);
            Destroy(gameObject);
        }
    }
}
