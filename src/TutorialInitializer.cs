/*
 * Runs the prologue at scene start unless debugMode is set. Awake caches the player and camera,
 * which Start can use because Awake runs first. The coroutine caps the camera, shows PrologueScene
 * with player control removed and starts its animation after two seconds. Four seconds later it
 * removes the scene, restores control and broadcasts world dialogue 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialInitializer : MonoBehaviour {
    public bool debugMode;
    public Color initColor;
    public GameObject PrologueScene;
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
    void Start() {
        if (!debugMode) {
            StartCoroutine(StartTutorial());
        }
    }

    // Update is called once per frame
    void Update() {
        
    }

    IEnumerator StartTutorial() {
        cameraC.SetCameraMax(-15.4f);
        PrologueScene.gameObject.SetActive(true);
        playerController.RemoveControlToPlayer();
        yield return new WaitForSeconds(2);
        PrologueScene.GetComponent<Animator>().SetTrigger("start");
        yield return new WaitForSeconds(4);
        Destroy(PrologueScene.gameObject);
        playerController.GiveControlToPlayer();
        WorlDialogueEventSystem.CallOnPlayerPassage(0);    
    }
}
