// Stand-in for the Unity engine: simple 2D bodies, box colliders and triggers, and the physics queries the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum ForceMode2D {
        Force,
        Impulse,
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        internal virtual Vector2 center => transform.position;
        internal virtual Vector2 extents => Vector2.zero;

        internal bool Overlaps(Collider2D other) {
            Vector2 gap = center - other.center, reach = extents + other.extents;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y;
        }

        internal float DistanceTo(Vector2 point) {
            var outside = new Vector2(Math.Max(0, Math.Abs(point.x - center.x) - extents.x), Math.Max(0, Math.Abs(point.y - center.y) - extents.y));
            return outside.magnitude;
        }
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal override Vector2 center => (Vector2)transform.position + offset;
        internal override Vector2 extents => size * 0.5f;
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float mass = 1;
        /// <summary>Linear damping, an inspector value.</summary>
        public float drag;
        Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        /// <summary>Moves by the velocity, one axis at a time, and stops against solid colliders it did not already touch.</summary>
        internal void Move(float dt, List<Collider2D> colliders) {
            velocity = (velocity + force / mass * dt) * (1 / (1 + drag * dt));
            force = Vector2.zero;
            var own = GetComponent<Collider2D>();
            var blockers = own == null || !own.enabled || own.isTrigger ? new List<Collider2D>() : colliders.Where(c =>
                !c.isTrigger && c.gameObject != gameObject && !Physics2D.Ignored(c.gameObject.layer, gameObject.layer) && !own.Overlaps(c)).ToList();
            var start = transform.position;
            transform.position = start + new Vector3(velocity.x * dt, 0);
            if (blockers.Any(c => own.Overlaps(c))) {
                transform.position = start;
                velocity.x = 0;
            }
            start = transform.position;
            transform.position = start + new Vector3(0, velocity.y * dt);
            if (blockers.Any(c => own.Overlaps(c))) {
                transform.position = start;
                velocity.y = 0;
            }
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
    }

    public static class Physics2D {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static readonly HashSet<(Collider2D a, Collider2D b)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Ignored pairs neither collide nor trigger.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
            if (ignore) ignored.Add(Pair(layer1, layer2));
            else ignored.Remove(Pair(layer1, layer2));
        }

        internal static bool Ignored(int layer1, int layer2) => ignored.Contains(Pair(layer1, layer2));
        static (int, int) Pair(int a, int b) => a < b ? (a, b) : (b, a);

        static List<Collider2D> Colliders() =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Colliders().Where(c => c.DistanceTo(point) <= radius).ToArray();

        /// <summary>Only the ray of zero length that the scripts cast: it finds the collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
            if (direction.magnitude > 0) throw new NotSupportedException("the stand-in casts rays of zero length only");
            return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => c.DistanceTo(origin) == 0) };
        }

        /// <summary>Moves the bodies, then tells both sides of each trigger contact that starts or ends.</summary>
        internal static void Simulate(float dt) {
            var colliders = Colliders();
            foreach (var body in Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList()) {
                body.Move(dt, colliders);
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && !Ignored(a.gameObject.layer, b.gameObject.layer) && a.Overlaps(b)) {
                        touching.Add((a, b));
                    }
                }
            }
            foreach (var pair in contacts.Except(touching).ToList()) {
                contacts.Remove(pair);
                Tell(pair, "OnTriggerExit2D");
            }
            foreach (var pair in touching.Except(contacts).ToList()) {
                contacts.Add(pair);
                Tell(pair, "OnTriggerEnter2D");
            }
        }

        /// <summary>A collider that is destroyed ends its contacts at once.</summary>
        internal static void Forget(Collider2D collider) {
            foreach (var pair in contacts.Where(p => p.a == collider || p.b == collider).ToList()) {
                contacts.Remove(pair);
                Tell(pair, "OnTriggerExit2D");
            }
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message) {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        static void Send(Collider2D self, Collider2D other, string message) {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(message, other);
        }
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit { }

    public static class Physics {
        /// <summary>The project has no 3D colliders, so a 3D ray finds nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            hitInfo = default;
            return false;
        }
    }

    public static class LayerMask {
        /// <summary>Unity's built-in layers and the project's own; -1 for a name that is neither.</summary>
        public static int NameToLayer(string layerName) => Host.layers.IndexOf(layerName);
    }
}
