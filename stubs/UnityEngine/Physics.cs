// Stand-in for the Unity engine: colliders, rigidbodies, raycasts and contacts (plain boxes, no simulation).
using System;

namespace UnityEngine {
    public struct Bounds {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 q) => q.x >= min.x && q.x <= max.x && q.y >= min.y && q.y <= max.y && q.z >= min.z && q.z <= max.z;
        internal bool Ray(Vector3 o, Vector3 d, out float dist, out Vector3 normal) {
            float t0 = 0, t1 = float.MaxValue; int axis = -1;
            Vector3 lo = min, hi = max;
            for (int i = 0; i < 3; i++) {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Math.Abs(di) < 1e-8f) { if (oi < a || oi > b) { dist = 0; normal = Vector3.zero; return false; } continue; }
                float ta = (a - oi) / di, tb = (b - oi) / di;
                if (ta > tb) (ta, tb) = (tb, ta);
                if (ta > t0) { t0 = ta; axis = i; }
                if (tb < t1) t1 = tb;
            }
            dist = t0; normal = Vector3.zero;
            if (axis < 0 || t0 > t1) return false;
            float s = -Math.Sign(axis == 0 ? d.x : axis == 1 ? d.y : d.z);
            normal = axis == 0 ? new Vector3(s, 0, 0) : axis == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s);
            return true;
        }
    }

    public class Collider : Component {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds {
            // Rotation is ignored, so a rotated box keeps its unrotated size; Unity's bounds grow
            // to enclose the rotated box.
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)))); }
        }
    }

    public class WheelCollider : Collider {
        public float motorTorque, brakeTorque, steerAngle, radius = 0.5f;
        public float rpm { get; internal set; }
        /// <summary>
        /// The pose is just the collider's own transform, with no suspension or wheel spin, unlike
        /// Unity; rpm stays zero unless set from inside the assembly.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.position; quat = transform.rotation; }
    }

    public class Rigidbody : Component {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public bool isKinematic, useGravity = true;
    }

    public struct RaycastHit {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collision {
        public GameObject gameObject;
        public Collider collider;
        public Vector3 relativeVelocity;
        public Transform transform => gameObject.transform;
    }

    public static class Physics {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) => Raycast(origin, direction, out _, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
                if (!c.enabled) continue;
                Bounds b = c.bounds;
                // Every box is tested as axis-aligned through its bounds, and the base Collider's
                // zero-size bounds are skipped, so here only BoxColliders can be hit.
                if (b.size == Vector3.zero || b.Contains(origin) || !b.Ray(origin, d, out float t, out Vector3 n) || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Only velocity is applied to position; useGravity, angularVelocity and collisions have no
        /// effect here, while Unity's physics step applies all of them.
        /// </summary>
        internal static void Step(float fixedDelta) {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
                if (!rb.isKinematic) rb.transform.position += rb.velocity * fixedDelta;
        }

        static Collider ColliderOf(GameObject x) { Collider c = x.GetComponent<Collider>(); return c != null ? c : x.GetComponentInChildren<Collider>(); }
        static Vector3 Velocity(GameObject x) { Rigidbody rb = x.GetComponent<Rigidbody>(); return rb != null ? rb.velocity : Vector3.zero; }
        internal static void Contact(GameObject a, GameObject b) {
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger)) {
                Engine.Send(a, "OnTriggerEnter", cb);
                Engine.Send(b, "OnTriggerEnter", ca);
                return;
            }
            Engine.Send(a, "OnCollisionEnter", new Collision { collider = cb, gameObject = b, relativeVelocity = Velocity(b) - Velocity(a) });
            Engine.Send(b, "OnCollisionEnter", new Collision { collider = ca, gameObject = a, relativeVelocity = Velocity(a) - Velocity(b) });
        }
    }
}
