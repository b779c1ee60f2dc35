/*
 * One-shot trigger that starts the lurker encounter. When the player enters, it locks the camera
 * between minX and maxX, activates both blockages and starts StartTrigger, which after delay sends
 * the lurker to targetLurkerToMove, two seconds later readies it for battle, enables triggerA and
 * triggerB, broadcasts world dialogue 4 and removes this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TriggerLurker : MonoBehaviour {
    public GameObject blockage1;
    public GameObject blockage2;
    public LurkerEnemy lurker;
    public Transform targetLurkerToMove;
    public float delay;
    public GameObject triggerA;
    public GameObject triggerB;
    public float minX;
    public float maxX;

    IEnumerator StartTrigger() {
        yield return new WaitForSeconds(delay);
        lurker.GoToLocation(targetLurkerToMove.position);
        yield return new WaitForSeconds(2);
        lurker.ReadyBattle();
        triggerA.gameObject.SetActive(true);
        triggerB.gameObject.SetActive(true);
        WorlDialogueEventSystem.CallOnPlayerPassage(4);
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.GetComponent<PlayerController>() != null) {
            StartCoroutine(StartTrigger());
            // The collider is disabled instead of the object being destroyed, because destroying
            // it would stop the running coroutine.
            GetComponent<Collider2D>().enabled = false;
            var cam = FindObjectOfType<CameraController>();
            cam.minX = minX;
            cam.maxX = maxX;
            blockage1.gameObject.SetActive(true);
            blockage2.gameObject.SetActive(true);
        }
    }
}
