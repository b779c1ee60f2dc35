/*
 * Plays a sound when the pointer enters the button. Awake falls back to an AudioSource on the same
 * object when none is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI {
    [RequireComponent(typeof(Button))]
    public class ButtonAddon : MonoBehaviour, IPointerEnterHandler {
        public AudioSource audio;

        public void OnPointerEnter(PointerEventData eventData) {
            audio.Play();
        }

        private void Awake() {
            if (audio == null) {
                audio = GetComponent<AudioSource>();
            }
        }
    }
}
