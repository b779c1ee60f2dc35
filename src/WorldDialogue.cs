/*
 * Fades world-space dialogue text in and out when the level broadcasts an id.
 * WorlDialogueEventSystem is a static relay: triggers call CallOnPlayerPassage or CallForceDelete,
 * and every subscribed WorldDialogueController compares the id with its own ID. A matching
 * controller goes from Waiting to Appearing, waits out delay and raises alpha to full. It then
 * fades back to zero in Dissapaering and either goes inactive or destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
public static class WorlDialogueEventSystem {
    public static event Action<int> onPlayerPassage;
    public static event Action<int> onForceDelete;
    public static void CallOnPlayerPassage(int id) {
        // With no subscribers the event is null, so the check skips the call.
        if (onPlayerPassage != null) {
            onPlayerPassage(id);
        }
    }
    public static void CallForceDelete(int id) {
        if (onForceDelete != null) {
            onForceDelete(id);
        }
    }
}
public enum DialogueState {
    Waiting,
    Appearing,
    Dissapaering
}

public class WorldDialogueController : MonoBehaviour {
    [Header("Spaguetti boy")]
    public UnityEvent OnDialogueDisplay;
    public UnityEvent OnDialogueEnd;
    public int ID;
    public TextMesh textMesh;
    public float delay;
    public float duration;
    /// <summary>
    /// Fade rate in timer units per second, with alpha equal to timer over 100; e.g. duration 2.55
    /// gives 100 per second, so fading in takes one second.
    /// </summary>
    float speed {
        get {
            return 255 / duration;
        }
    }
    public DialogueState state;
    public bool shouldKill;
    /// <summary>
    /// Makes OnDialogueDisplay fire on the first appearance only, since nothing sets this back to
    /// true.
    /// </summary>
    bool quick = true;
    void Awake() {
        SetAlpha(0);
        // Removing these handlers in OnDestroy keeps the static events from calling a destroyed
        // controller.
        WorlDialogueEventSystem.onPlayerPassage += TriggerDialogue;
        WorlDialogueEventSystem.onForceDelete += ForceDelete;
    }
    private void OnDestroy() {
        WorlDialogueEventSystem.onPlayerPassage -= TriggerDialogue;
        WorlDialogueEventSystem.onForceDelete -= ForceDelete;
    }
    float timer;
    float delayTimer;
    /// <summary>
    /// Shows the text after its delay, bypassing the Waiting check in TriggerDialogue.
    /// </summary>
    public void SetText(string text, float duration, int delay) {
        gameObject.SetActive(true);
        textMesh.text = text;
        this.duration = duration;
        this.delay = delay;
        delayTimer = 0;
        timer = 0;
        SetAlpha(0);
        state = DialogueState.Appearing;
    }
    public void ForceDelete(int id) {
        if (id == ID) {
            state = DialogueState.Dissapaering;
        }

    }
    private void OnValidate() {
        name = $"World Dialogue ID: {ID}";
    }
    float GetAlpha() {
        return textMesh.color.a;
    }
    void SetAlpha(float amount) {
        var color = textMesh.color;
        textMesh.color = new Color(color.r, color.g, color.b, amount / 100);
    }
    public void TriggerDialogue(int id) {
        if (id != ID) return;
        // Ids that arrive while the text is appearing or fading are ignored, so a running fade is
        // not restarted.
        if (state == DialogueState.Waiting) {
            gameObject.SetActive(true);
            delayTimer = 0;
            state = DialogueState.Appearing;
        }
    }
    private void Update() {
        switch (state) {
            case DialogueState.Appearing:
                delayTimer += Time.deltaTime;
                // Nothing else happens while the delay runs; e.g. delay 2 keeps the text invisible
                // for two seconds.
                if (delayTimer < delay) {
                    return;
                }
                if (quick) {
                    OnDialogueDisplay?.Invoke();
                    quick = false;
                }
                timer += Time.deltaTime * speed;
                SetAlpha(timer);
                if (GetAlpha() >= 1) {
                    // Starting the fade-out from 255 makes it take duration seconds, since timer
                    // falls by 255 over duration each second.
                    timer = 255;
                    state = DialogueState.Dissapaering;
                }
                break;
            case DialogueState.Dissapaering:
                timer -= Time.deltaTime * speed;
                SetAlpha(timer);
                if (GetAlpha() <= 0) {
                    OnDialogueEnd?.Invoke();
                    if (shouldKill) {
                        Destroy(gameObject);
                        return;
                    }
                    gameObject.SetActive(false);
                    // delayTimer and timer are not reset here; SetText and TriggerDialogue start the
                    // delay anew.
                    state = DialogueState.Waiting;
                }
                break;
        }
    }
}
