// Stand-in for the Unity engine, its UI and TextMeshPro: what a camera, a renderer, a sound card or the UI would
// show, kept as state and told to the host's log. It renders nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine {
    /// <summary>Orthographic.</summary>
    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public static Camera main =>
            Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        float unitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            var eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel, eye.y + (position.y - Screen.height / 2f) * unitsPerPixel, eye.z + position.z);
        }

        /// <summary>host: where a world point lies on the screen, for a click.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            var eye = transform.position;
            return new Vector3((position.x - eye.x) / unitsPerPixel + Screen.width / 2f, (position.y - eye.y) / unitsPerPixel + Screen.height / 2f, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y)), new Vector3(0, 0, 1));
    }

    /// <summary>A blank placeholder for art.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Component {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>The words and colour a player reads, shared by TextMesh and TextMeshProUGUI; the log hears them show, change and fade out.</summary>
    public class TextDisplay : Behaviour {
        string words = "";
        Color tint = Color.white;

        public string text {
            get => words;
            set {
                if (value != words && tint.a > 0) Host.Say($"text {name}: {value}");
                words = value;
            }
        }

        public Color color {
            get => tint;
            set {
                bool wasShown = tint.a > 0;
                tint = value;
                if (!wasShown && tint.a > 0) Host.Say($"text {name}: {words}");
                else if (wasShown && tint.a <= 0) Host.Say($"faded {name}");
            }
        }
    }

    public class TextMesh : TextDisplay { }

    public class Animator : Behaviour {
        public void SetTrigger(string name) => Host.Say($"animator {this.name}: {name}");
    }

    public class AudioSource : Behaviour {
        public void Play() => Host.Say("sound " + name);
    }

    public class LineRenderer : Component {
        internal Vector3[] positions = new Vector3[0];
        public void SetPositions(Vector3[] positions) => this.positions = (Vector3[])positions.Clone();
    }

    /// <summary>Editor only: draws nothing in a game.</summary>
    public static class Gizmos {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke() {
            foreach (var listener in listeners.ToList()) listener();
        }
    }
}

namespace UnityEngine.EventSystems {
    public interface IPointerEnterHandler {
        void OnPointerEnter(PointerEventData eventData);
    }

    public class PointerEventData { }
}

namespace UnityEngine.Profiling {
    /// <summary>Nothing of it is called; it is here so that the scripts' using finds the namespace.</summary>
    public static class Profiler { }
}

namespace TMPro {
    public class TextMeshProUGUI : UnityEngine.TextDisplay { }
}
