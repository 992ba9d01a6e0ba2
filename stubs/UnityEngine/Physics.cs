// Stand-in for Unity's physics (UnityEngine.Physics, Rigidbody, Collider, BoxCollider, SphereCollider, RaycastHit,
// LayerMask, ForceMode). No dynamics: bodies hold what code sets and move only where code or the host puts their
// transforms. Each fixed step finds overlapping trigger pairs and sends OnTriggerEnter/Stay/Exit; Raycast hits
// the same boxes and spheres.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public bool freezeRotation { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public bool isSleeping { get; private set; }
        public bool isKinematic { get; set; }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic || freezeRotation) return;
            angularVelocity = Vector3.ClampMagnitude(angularVelocity + Change(torque, mode), maxAngularVelocity);
            isSleeping = false;
        }

        /// <summary>The change of velocity a push gives; inertia is taken as the mass.</summary>
        private Vector3 Change(Vector3 push, ForceMode mode)
            => mode == ForceMode.Impulse ? push / mass : push * (Time.fixedDeltaTime / mass);

        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
            isSleeping = true;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        /// <summary>The distance along the ray to the shape, or null when missed or the origin is inside it.</summary>
        internal virtual float? Ray(Vector3 origin, Vector3 direction) => null;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The box, like the sphere below, is centred on the transform's position in this stub,
        /// unlike Unity, where BoxCollider and SphereCollider have a center property that offsets
        /// the shape in local space.
        /// </summary>
        internal Vector3 WorldCenter => transform.position;
        internal Vector3 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) * 0.5f;
            }
        }

        internal Vector3[] Axes
        {
            get
            {
                Quaternion r = transform.rotation;
                return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            }
        }

        internal override float? Ray(Vector3 origin, Vector3 direction)
        {
            Vector3 c = WorldCenter, h = HalfExtents;
            Vector3[] axes = Axes;
            float[] half = { h.x, h.y, h.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float offset = Vector3.Dot(axes[i], c - origin);
                float along = Vector3.Dot(axes[i], direction);
                if (Math.Abs(along) < 1e-8f)
                {
                    if (Math.Abs(offset) > half[i]) return null;
                    continue;
                }
                float t1 = (offset - half[i]) / along, t2 = (offset + half[i]) / along;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return null;
            }
            return near >= 0 ? near : null;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter => transform.position;
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override float? Ray(Vector3 origin, Vector3 direction)
        {
            Vector3 m = origin - WorldCenter;
            float r = WorldRadius;
            if (m.sqrMagnitude <= r * r) return null;
            float b = Vector3.Dot(m, direction), c = m.sqrMagnitude - r * r;
            float disc = b * b - c;
            if (b > 0 || disc < 0) return null;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => Array.IndexOf(Engine.Layers, layerName);
    }

    public class Physics
    {
        private static readonly HashSet<KeyValuePair<Collider, Collider>> ignoredPairs = new HashSet<KeyValuePair<Collider, Collider>>();
        private static readonly HashSet<KeyValuePair<int, int>> ignoredLayers = new HashSet<KeyValuePair<int, int>>();
        private static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) ignoredPairs.Add(Pair(collider1, collider2));
            else ignoredPairs.Remove(Pair(collider1, collider2));
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = new KeyValuePair<int, int>(Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(pair);
            else ignoredLayers.Remove(pair);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
            => ignoredLayers.Contains(new KeyValuePair<int, int>(Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        /// <summary>
        /// Every live collider on every layer can be hit in this stub, unlike Unity, whose Raycast
        /// without a layer mask skips the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                float? t = c.Ray(origin, dir);
                if (t.HasValue && t.Value <= best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static IEnumerable<Collider> Colliders()
            => Engine.LiveObjects().SelectMany(go => go.GetComponents<Collider>()).Where(c => c.Live);

        private static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
            => a.GetHashCode() <= b.GetHashCode() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);

        /// <summary>One fixed step of trigger detection: Enter for new overlaps, Stay for kept ones, Exit for ended ones.</summary>
        internal static void Step()
        {
            Shape[] all = Colliders().Select(c => new Shape(c)).ToArray();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Shape a = all[i], b = all[j];
                    if (!a.collider.isTrigger && !b.collider.isTrigger) continue;
                    if (a.body == null && b.body == null || a.body != null && a.body == b.body) continue;
                    if ((a.center - b.center).sqrMagnitude > (a.radius + b.radius) * (a.radius + b.radius)) continue;
                    if (a.collider.gameObject == b.collider.gameObject) continue;
                    var pair = Pair(a.collider, b.collider);
                    if (ignoredPairs.Contains(pair) || GetIgnoreLayerCollision(a.collider.gameObject.layer, b.collider.gameObject.layer)) continue;
                    if (Overlap(a.collider, b.collider)) now.Add(pair);
                }
            }
            foreach (var pair in now)
                Notify(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Key.Live && pair.Value.Live) Notify(pair, "OnTriggerExit");
            touching = now;
        }

        /// <summary>A collider with its attached body and bounding sphere, taken once a step.</summary>
        private struct Shape
        {
            public readonly Collider collider;
            public readonly Rigidbody body;
            public readonly Vector3 center;
            public readonly float radius;

            public Shape(Collider collider)
            {
                this.collider = collider;
                body = collider.attachedRigidbody;
                var box = collider as BoxCollider;
                var sphere = collider as SphereCollider;
                center = box != null ? box.WorldCenter : sphere != null ? sphere.WorldCenter : collider.transform.position;
                radius = box != null ? box.HalfExtents.magnitude : sphere != null ? sphere.WorldRadius : 0f;
            }
        }

        private static void Notify(KeyValuePair<Collider, Collider> pair, string message)
        {
            Send(pair.Key, pair.Value, message);
            Send(pair.Value, pair.Key, message);
        }

        private static void Send(Collider self, Collider other, string message)
        {
            if (!self.Live || !other.Live) return;
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (mb.isActiveAndEnabled) Engine.Send(mb, message, other);
        }

        internal static void Clear()
        {
            ignoredPairs.Clear();
            ignoredLayers.Clear();
            touching.Clear();
        }

        #region Overlap tests
        private static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return (sa.WorldCenter - sb.WorldCenter).magnitude <= sa.WorldRadius + sb.WorldRadius;
            if (a is BoxCollider ba && b is BoxCollider bb) return BoxBox(ba, bb);
            if (a is BoxCollider box && b is SphereCollider sphere) return BoxSphere(box, sphere);
            if (a is SphereCollider sphere2 && b is BoxCollider box2) return BoxSphere(box2, sphere2);
            return false;
        }

        private static bool BoxSphere(BoxCollider box, SphereCollider sphere)
        {
            Vector3 d = sphere.WorldCenter - box.WorldCenter, h = box.HalfExtents;
            Vector3[] axes = box.Axes;
            float[] half = { h.x, h.y, h.z };
            Vector3 closest = box.WorldCenter;
            for (int i = 0; i < 3; i++)
                closest += axes[i] * Mathf.Clamp(Vector3.Dot(d, axes[i]), -half[i], half[i]);
            return (closest - sphere.WorldCenter).magnitude <= sphere.WorldRadius;
        }

        /// <summary>Separating-axis test of two oriented boxes.</summary>
        private static bool BoxBox(BoxCollider a, BoxCollider b)
        {
            Vector3[] axesA = a.Axes, axesB = b.Axes;
            Vector3 ha = a.HalfExtents, hb = b.HalfExtents;
            float[] extentA = { ha.x, ha.y, ha.z }, extentB = { hb.x, hb.y, hb.z };
            Vector3 d = b.WorldCenter - a.WorldCenter;
            var tests = new List<Vector3>(axesA);
            tests.AddRange(axesB);
            foreach (Vector3 u in axesA)
                foreach (Vector3 v in axesB)
                    tests.Add(Vector3.Cross(u, v));
            foreach (Vector3 axis in tests)
            {
                if (axis.sqrMagnitude < 1e-8f) continue;
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++)
                {
                    ra += extentA[i] * Math.Abs(Vector3.Dot(axesA[i], axis));
                    rb += extentB[i] * Math.Abs(Vector3.Dot(axesB[i], axis));
                }
                if (Math.Abs(Vector3.Dot(d, axis)) > ra + rb) return false;
            }
            return true;
        }
        #endregion
    }
}
