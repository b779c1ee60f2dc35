/*
 * Invokes the event set in the inspector each time a player enters the trigger; the object is not
 * removed afterwards.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerStepEventObject : MonoBehaviour
{
    public UnityEvent option;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var hasPlayer = collision.GetComponent<PlayerController>(); 
        if(hasPlayer != null) 
        {
            option.Invoke();
        }    
    }
}
