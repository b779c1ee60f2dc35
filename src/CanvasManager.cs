/*
 * Shows the dead-scene object and fires its animator's start trigger; the object is activated
 * first so its Animator is live.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{
    public GameObject DeadScene;

    public void ActivateDeadScene()
    {
        DeadScene.gameObject.SetActive(true);
        DeadScene.GetComponent<Animator>().SetTrigger("start");
    }
}
