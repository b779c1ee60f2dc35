/*
 * Runs the lurker intro at scene start unless debugMode is set. It shows LurkerSceneUI with player
 * control removed and starts its animation after two seconds. Four seconds later it starts the
 * lurkerDemonstration animation, removes the UI, restores control, enables attacking, the player
 * UI and dashing, and broadcasts world dialogue 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WithinInitializer : MonoBehaviour {
    public bool debugMode;
    public Color initColor;
    public GameObject LurkerSceneUI;
    public GameObject lurkerDemonstration;
    PlayerController playerController;
    CameraController cameraC;
    private void OnDrawGizmos() {
        Gizmos.color = initColor;
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }
    void Awake() {
        playerController = FindObjectOfType<PlayerController>();
        cameraC = FindObjectOfType<CameraController>();
    }
    /// <summary>
    /// Starting here rather than in Awake means the references cached in Awake are already set when
    /// the coroutine reads them.
    /// </summary>
    void Start() {
        if (!debugMode) {
            StartCoroutine(StartLurkerScene());
        }
    }

    // Update is called once per frame
    void Update() {
        
    }

    IEnumerator StartLurkerScene() {
        LurkerSceneUI.gameObject.SetActive(true);
        playerController.RemoveControlToPlayer();
        yield return new WaitForSeconds(2);
        LurkerSceneUI.GetComponent<Animator>().SetTrigger("start");
        yield return new WaitForSeconds(4);
        lurkerDemonstration.GetComponent<Animator>().SetTrigger("start");
        Destroy(LurkerSceneUI.gameObject);
        playerController.GiveControlToPlayer();
        playerController.CanAttack(true);
        playerController.ActivateUI(true);
        playerController.CanUseDash(true);
        WorlDialogueEventSystem.CallOnPlayerPassage(0);
    }
}
