/*
 * Pickup that trades sanity for health. While the player overlaps its trigger, kappa is shown;
 * interacting costs 5 sanity, gives 5 health, shows a thought chosen by the lowered sanity and
 * destroys parent. TutorialSpiderEye adds nothing to it.
 */
using UnityEngine;

public class TutorialSpiderEye : SpiderEye { }

public class SpiderEye : MonoBehaviour, IInteractable {
    public GameObject kappa;
    public GameObject parent;

    private void Awake() {
        int mask = LayerMask.NameToLayer("player");

        // The setting is global, so no object on the drop layer collides with anything on the
        // player layer.
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("drop"), mask, true);
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<PlayerController>() != null) {
            kappa.gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.GetComponent<PlayerController>() != null) {
            kappa.gameObject.SetActive(false);
        }
    }

    public void OnInteract(PlayerController player) {
        // Sanity drops before the switch, so the thought matches the new level.
        player.DecreaseSanity(5);
        switch (player.sanity) {
            case Sanity.Normal:
                player.SetPlayerThoughts("Yuck.", 3, 0);
                break;
            case Sanity.KindaInsane:
                player.SetPlayerThoughts("Juicy. Refreshing.", 3, 0);
                break;
            case Sanity.FullApe:
                player.SetPlayerThoughts("MORE! MORE! MORE!.", 3, 0);
                break;
        }
        player.IncreaseHealth(5);
        Destroy(parent);
    }
}
