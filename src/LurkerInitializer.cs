using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LurkerInitializer : MonoBehaviour
{
    public bool debugMode;
    public Color initColor;
    public GameObject LurkerSceneUI;

    private PlayerController playerController;
    private CameraController cameraC;
    private void OnDrawGizmos()
    {
        Gizmos.color = initColor;
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }

    private void Awake()
    {
        playerController = FindObjectOfType<PlayerController>();
        cameraC = FindObjectOfType<CameraController>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // debugMode skips the intro cutscene so the scene can be tested straight away.
        if (!debugMode) 
        {
            StartCoroutine(StartLurkerScene());
        }
    }

    /// <summary>
    /// Intro order: freeze the player, show the UI, play its animation at 2 s, remove it at 6 s,
    /// then unlock combat, UI and dash.
    /// </summary>
    IEnumerator StartLurkerScene()
    {
        LurkerSceneUI.gameObject.SetActive(true);
        playerController.RemoveControlToPlayer();

        yield return new WaitForSeconds(2);

        LurkerSceneUI.GetComponent<Animator>().SetTrigger("start");

        yield return new WaitForSeconds(4);

        Destroy(LurkerSceneUI.gameObject);

        // The player stays locked 5 more seconds; the thought shows after a 6-second delay and
        // fades over 3.
        playerController.RemoveControllFor(5);
        playerController.SetPlayerThoughts("Who are you?..", 3, 6);
        playerController.CanAttack(true);
        playerController.ActivateUI(true);
        playerController.CanUseDash(true);
        // Passage 0 starts the first world dialogue for this scene.
        WorlDialogueEventSystem.CallOnPlayerPassage(0);

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
