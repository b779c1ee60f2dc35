using UnityEngine;
using TMPro;

public class TutorialSpider : Spider {
    public Blockade blockade;
    CameraController c;
    /// <summary>
    /// Hides the base Awake, so riggy and trueSpeed are not set here; player is found as the base does.
    /// </summary>
    private void Awake() {
        player = FindObjectOfType<PlayerController>();
        c = FindObjectOfType<CameraController>();
        int mask = LayerMask.NameToLayer("enemy");

        // Enemies pass through each other.
        Physics2D.IgnoreLayerCollision(mask, mask, true);
    }
    /// <summary>
    /// Empty override: the tutorial spider never chases.
    /// </summary>
    protected override void Update() {

    }
    protected override void OnDeath() {
        // Opens the camera past the fight area before the base class destroys this object.
        c.SetCameraMax(178);
        if (player != null) {
            player.RemoveControllFor(2);
            WorlDialogueEventSystem.CallOnPlayerPassage(9);
            player.SetPlayerThoughts("I shouldn't eat it..", 3, 5);
        }
        if (blockade != null) {
            blockade.BreakBlockade();
        }
        base.OnDeath();
    }
}
