/*
 * On the player's entry, locks and corrupts the player, sends dialogue events, moves the scene's
 * lurker to LurkerToGo and, 17 seconds later, shows the end scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiveTrigger : MonoBehaviour
{
    private PlayerController p;
    public Transform LurkerToGo;
    public GameObject endScene;
    private LurkerEnemy enemy;
    private void Awake()
    {
        p = FindObjectOfType<PlayerController>();
        enemy = FindObjectOfType<LurkerEnemy>();
    }

    private IEnumerator TriggerReject()
    {
        p.RemoveControlToPlayer();
        p.TurnIntoCorruptedBeing();
        WorlDialogueEventSystem.CallForceDelete(4);
        enemy.GoToLocation(LurkerToGo.position);
        // The second dialogue event fires 2 seconds in, as the lurker's own 2-second move
        // finishes.
        yield return new WaitForSeconds(2);
        WorlDialogueEventSystem.CallOnPlayerPassage(6);

        yield return new WaitForSeconds(15);

        endScene.gameObject.SetActive(true);
        yield return null;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerController>() != null)
        {
            StartCoroutine(TriggerReject());
        }
    }
}
