/*
 * On the player's entry, locks the player, switches it to the corrupted sprite, sends two dialogue
 * events and shows the end scene 15 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RejectTrigger : MonoBehaviour
{
    private PlayerController p;
    public GameObject endScene;

    /// <summary>
    /// The player is looked up once here, so one must exist when this object loads.
    /// </summary>
    private void Awake()
    {
        p = FindObjectOfType<PlayerController>();
    }

    private IEnumerator TriggerReject()
    {
        p.RemoveControlToPlayer();
        p.TurnIntoCorruptedBeing();
        WorlDialogueEventSystem.CallOnPlayerPassage(5);
        WorlDialogueEventSystem.CallForceDelete(4);

        yield return new WaitForSeconds(15);

        endScene.gameObject.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<PlayerController>() != null)
        {
            StartCoroutine(TriggerReject());
        }
    }
}
