/*
 * One-shot zone that locks the player's input for duration seconds on entry, then destroys itself.
 */
using UnityEngine;

public class DelayPlayerController : MonoBehaviour
{
    private PlayerController playerController;
    public float duration;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var hasPlayer = collision.GetComponent<PlayerController>();
        if(hasPlayer != null)
        {

            // A debug player passes through unaffected, and the zone stays in place.
            if (hasPlayer.isDebug)
            {
                return;
            }

            playerController = hasPlayer;
            hasPlayer.RemoveControllFor(duration);
            Destroy(gameObject);
        }
    }
}
