// Stand-in for Unity's physics, navigation and animation: box-shaped colliders, CharacterController,
// Rigidbody with a swept path, collision and trigger messages, Raycast, NavMeshAgent and Animator.
// Not Unity: only what this project's scripts and its host call. Every collider is its bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public struct Bounds {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size * 0.5f; } }
        public Vector3 max { get { return center + size * 0.5f; } }
        public bool Contains(Vector3 p) {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
        public bool Intersects(Bounds o) {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }
        /// <summary>Distance along a unit direction to where the ray enters the box.</summary>
        public bool IntersectRay(Vector3 origin, Vector3 direction, out float distance) {
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++) {
                float o = origin[i], d = direction[i], lo = min[i], hi = max[i];
                if (System.Math.Abs(d) < 1e-8f) {
                    if (o < lo || o > hi) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class Collider : Behaviour {
        public bool isTrigger;
        public Vector3 center;
        /// <summary>
        /// A plain Collider is a zero-size box at its center, unlike Unity, whose bounds cover the
        /// collider's shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position + transform.rotation * center, Vector3.zero); } }
    }

    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The size is neither rotated nor scaled by the transform, unlike Unity's world-space
        /// bounds.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(base.bounds.center, size); } }
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
        public override Bounds bounds { get { return new Bounds(base.bounds.center, Vector3.one * 2 * radius); } }
    }

    public class CharacterController : Collider {
        public float height = 2, radius = 0.5f, stepOffset = 0.3f;
        public bool isGrounded { get; private set; }
        public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(2 * radius, height, 2 * radius)); } }

        /// <summary>Stops on the ground: y = 0, or the top of a collider tagged Level below the feet.</summary>
        public void Move(Vector3 motion) {
            // Unlike Unity, Move returns no CollisionFlags and only lands on y = 0 or on "Level"
            // tops within stepOffset below the feet; walls and other colliders do not stop it.
            float feet = bounds.min.y, ground = 0;
            var p = transform.position + motion;
            foreach (var c in Physics.Colliders()) {
                var b = c.bounds;
                if (c.tag == "Level" && c != this && p.x >= b.min.x && p.x <= b.max.x && p.z >= b.min.z && p.z <= b.max.z
                    && b.max.y <= feet + stepOffset) ground = Mathf.Max(ground, b.max.y);
            }
            float below = ground - (feet + motion.y);
            isGrounded = below >= 0;
            if (isGrounded) p.y += below;
            transform.position = p;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component {
        public float mass = 1;
        public bool useGravity = true;
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
            // The velocity changes at once, not at the next physics step as in Unity.
            velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime);
        }
    }

    public class Collision {
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        internal Collision(Collider collider) { this.collider = collider; }
    }

    public struct RaycastHit {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(), contacts = new HashSet<(Collider, Collider)>();

        internal static Collider[] Colliders() { return Engine.Active<Collider>(); }

        /// <summary>The nearest solid collider hit; one the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.MaxValue) {
            // Triggers are never hit and there is no layer mask, unlike Unity, where raycasts hit
            // triggers by default.
            return Cast(origin, direction.normalized, maxDistance, Vector3.zero, null, out hitInfo);
        }

        /// <summary>A ray, or with a body (skip) the sweep of its box, which meets what it starts inside.</summary>
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, Vector3 grow, GameObject skip, out RaycastHit hit) {
            hit = default(RaycastHit);
            foreach (var c in Colliders()) {
                var b = c.bounds;
                b.size += grow;
                float d = 0;
                bool inside = b.Contains(origin);
                if (!c.isTrigger && c.gameObject != skip && (skip != null && inside || !inside && b.IntersectRay(origin, direction, out d))
                    && d <= maxDistance && (hit.collider == null || d < hit.distance))
                    hit = new RaycastHit { collider = c, point = origin + direction * d, distance = d };
            }
            return hit.collider != null;
        }

        /// <summary>
        /// One physics step: bodies fall and sweep their path, agents walk, triggers meet.
        /// </summary>
        internal static void Step() {
            float dt = Time.fixedDeltaTime;
            var now = new HashSet<(Collider, Collider)>();
            foreach (var body in Engine.Active<Rigidbody>()) {
                if (body.useGravity) body.velocity += gravity * dt;
                var move = body.velocity * dt;
                var own = body.GetComponent<Collider>();
                if (own != null && Cast(body.transform.position, move.normalized, move.magnitude, own.bounds.size, body.gameObject, out var hit)) {
                    body.transform.position += move.normalized * hit.distance;
                    // A hit stops the body dead, with no bounce or slide as in Unity.
                    body.velocity = Vector3.zero;
                    now.Add((own, hit.collider));
                    if (contacts.Contains((own, hit.collider))) continue;
                    // Only OnCollisionEnter is sent; there is no Stay or Exit message.
                    Engine.SendAll(body.gameObject, "OnCollisionEnter", new Collision(hit.collider));
                    Engine.SendAll(hit.collider.gameObject, "OnCollisionEnter", new Collision(own));
                } else {
                    body.transform.position += move;
                }
            }
            contacts = now;
            foreach (var agent in Engine.Active<NavMeshAgent>()) agent.Step(dt);
            now = new HashSet<(Collider, Collider)>();
            var colliders = Colliders();
            // Any collider pair raises OnTriggerEnter here, while Unity needs a Rigidbody on one
            // of them; two triggers never meet, and there is no Stay or Exit message.
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var other in colliders.Where(c => !c.isTrigger && c.gameObject != trigger.gameObject)) {
                    if (!trigger.isActiveAndEnabled || !other.isActiveAndEnabled || !trigger.bounds.Intersects(other.bounds)) continue;
                    now.Add((trigger, other));
                    if (touching.Contains((trigger, other))) continue;
                    Engine.SendAll(trigger.gameObject, "OnTriggerEnter", other);
                    Engine.SendAll(other.gameObject, "OnTriggerEnter", trigger);
                }
            touching = now;
        }
    }

    /// <summary>Walks straight toward destination at speed while enabled, facing its way.</summary>
    public class NavMeshAgent : Behaviour {
        public float speed = 3.5f;
        public Vector3 destination;
        public Vector3 velocity { get; private set; }

        /// <summary>
        /// Walks a straight line ignoring y and obstacles, snapping on arrival when within one
        /// step, unlike Unity's pathing on the NavMesh.
        /// </summary>
        internal void Step(float dt) {
            var way = destination - transform.position;
            way.y = 0;
            float step = speed * dt;
            velocity = way.magnitude > step ? way.normalized * speed : Vector3.zero;
            transform.position += way.magnitude > step ? velocity * dt : way;
            if (velocity.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(velocity, Vector3.up);
        }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Parameters, and states: a trigger enters the state of its name at the animator's next update,
    /// calling the StateMachineBehaviours the scene attached to that state.
    /// </summary>
    public class Animator : Behaviour {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        public string state { get; private set; } = "";

        /// <summary>
        /// A trigger's name becomes the state directly, with no transitions, unlike Unity's
        /// triggers, which only feed transitions.
        /// </summary>
        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }

        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour) {
            if (!behaviours.ContainsKey(stateName)) behaviours[stateName] = new List<StateMachineBehaviour>();
            behaviours[stateName].Add(behaviour);
        }

        internal void Step() {
            var entered = triggers.ToArray();
            triggers.Clear();
            foreach (var name in entered) {
                state = name;
                if (!behaviours.TryGetValue(name, out var list)) continue;
                foreach (var b in list) {
                    try {
                        b.OnStateEnter(this, new AnimatorStateInfo(), 0);
                    } catch (System.Exception e) {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
