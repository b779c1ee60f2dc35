/*
 * One-shot zone that shows a player thought with the set duration and delay on entry, then
 * destroys itself so it never repeats.
 */
using UnityEngine;

public class PlayerDialogueTrigger : MonoBehaviour
{
    public int delay;
    public float duration;
    public string message;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var hasPlayerController = collision.GetComponent<PlayerController>();

        if(hasPlayerController != null)
        {
            hasPlayerController.SetPlayerThoughts(message, duration, delay);
            Destroy(gameObject);
        }
    }
}
