/*
 * Moves a hand that rests on a reference object. When sent, it flies to a world point in 0.2
 * seconds, then returns to its starting local position in 0.2 seconds. SendToLocation clears
 * isReady, and only the end of the return sets it again. A hit on a damageable target during the
 * outward flight cuts the flight short and starts the return.
 */
using UnityEngine;

public class PlayerHand : MonoBehaviour
{
    private HandState handState = HandState.Resting;
    private PlayerController p;
    private Vector2 startPos;
    public bool isReady;
    public GameObject refa;
    public bool isAttacking;
    private Coroutine sendToLocation;

    private void Awake()
    {
       startPos = transform.localPosition;

        var hand = LayerMask.NameToLayer("hand");
        var player = LayerMask.NameToLayer("player");

        // Turns off physical collisions between the hand and player layers everywhere, not just
        // for this hand.
        Physics2D.IgnoreLayerCollision(hand, player, true);
    }

    // Update is called once per frame
    private void Update()
    {
        
        if(handState == HandState.Resting)
        {
            transform.position = refa.transform.position;   
        }
        
        if(refa != null)
        {

            transform.RotateAround(transform.position, new Vector3(0, 0, 1), 1);
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if(handState == HandState.Resting)
        {
            return;
        }

        var hasDamagableInterface = collision.GetComponent<IDamagableEntity>();
        if(hasDamagableInterface != null && sendToLocation != null)
        {
            Vector2 dir = collision.transform.position - transform.position;
            hasDamagableInterface.TakeDamage(1);
            // Deals 1 damage and pushes the target away from the hand with force 100.
            hasDamagableInterface.PushBack(dir.normalized * 100);
            StopCoroutine(sendToLocation);
            ReturnToPosition();
        }
        
    }

    public void SendToLocation(Vector2 location)
    {
        if (!isReady) { return; }
        handState = HandState.Attacking;
        isReady = false;
        sendToLocation = StartCoroutine(Utils.LerpPosition(transform, location, 0.2f, () =>
        {
            ReturnToPosition();
        }));
    }
    
    public void ReturnToPosition()
    {
        // Clearing the handle makes the trigger ignore further hits while the hand is returning.
        sendToLocation = null;
        StartCoroutine(Utils.LerpPositionLocally(transform, startPos, 0.2f, () =>
        {
            isReady = true;
            handState = HandState.Resting;
        }));
    }
}
