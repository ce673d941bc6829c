// Stand-in for Unity's 2D physics, the smallest that lets the game's handlers run: bodies move
// by velocity in fixed steps, axis-aligned boxes, a dynamic body bounces off solid boxes without
// loss, OnCollisionEnter2D once per touch and OnTriggerEnter2D once per entry to both sides, and
// raycasts against boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;
        [NonSerialized] internal Vector2 force;

        // ForceMode2D.Force: the force acts over the next fixed step, Δv = F/mass·dt.
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly HashSet<int> ignoredLayers = new HashSet<int>();
        private const float maxMove = 0.05f;

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) ignoredLayers.Add(key);
            else ignoredLayers.Remove(key);
        }

        private static bool Ignored(Collider2D a, Collider2D b)
        {
            int la = a.gameObject.layer, lb = b.gameObject.layer;
            return ignoredLayers.Contains(Math.Min(la, lb) * 32 + Math.Max(la, lb));
        }

        private static List<Collider2D> ActiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled) list.Add(c);
            return list;
        }

        /// <summary>One fixed step: forces, moves in small sub-steps with bounces, then the messages.</summary>
        internal static void Simulate()
        {
            float dt = Time.fixedDeltaTime;
            var colliders = ActiveColliders();
            var bodies = new List<Rigidbody2D>();
            foreach (var b in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // This stub applies no gravity, so a dynamic body's velocity changes only through
                // AddForce and bounces, whereas Unity pulls every dynamic body by
                // Physics2D.gravity times its gravityScale.
                if (!b.isKinematic) b.velocity += b.force / b.mass * dt;
                b.force = Vector2.zero;
                bodies.Add(b);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D, Collider2D, bool)>();
            float longest = 0;
            foreach (var b in bodies) longest = Math.Max(longest, b.velocity.magnitude * dt);
            int steps = Math.Max(1, (int)Math.Ceiling(longest / maxMove));
            for (int s = 0; s < steps; s++)
            {
                foreach (var body in bodies)
                {
                    if (body.destroyed) continue;
                    body.transform.position += (Vector3)(body.velocity * (dt / steps));
                    foreach (var mine in colliders)
                    {
                        if (mine.attachedRigidbody != body) continue;
                        foreach (var other in colliders)
                        {
                            Rigidbody2D otherBody = other.attachedRigidbody;
                            if (otherBody == body || Ignored(mine, other)) continue;
                            Meet(body, mine, other, now, events);
                        }
                    }
                }
            }
            touching.RemoveWhere(p => !now.Contains(p));
            // Only the two enter messages are ever sent. Unity also sends OnCollisionStay2D,
            // OnCollisionExit2D, OnTriggerStay2D and OnTriggerExit2D, and none of these arrive in
            // this stub.
            foreach (var (a, b, trigger) in events)
            {
                if (a.destroyed || b.destroyed) continue;
                if (trigger)
                {
                    Deliver(a, "OnTriggerEnter2D", b);
                    Deliver(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Deliver(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Deliver(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        private static void Meet(Rigidbody2D body, Collider2D mine, Collider2D other, HashSet<(Collider2D, Collider2D)> now, List<(Collider2D, Collider2D, bool)> events)
        {
            Bounds a = mine.bounds, b = other.bounds;
            float dx = a.extents.x + b.extents.x - Math.Abs(a.center.x - b.center.x);
            float dy = a.extents.y + b.extents.y - Math.Abs(a.center.y - b.center.y);
            bool trigger = mine.isTrigger || other.isTrigger;
            var key = Key(mine, other);
            if (dx < -1e-4f || dy < -1e-4f) return;
            if (!trigger && (dx <= 0 || dy <= 0) && !touching.Contains(key)) return;
            if (!trigger)
            {
                Rigidbody2D otherBody = other.attachedRigidbody;
                if (body.isKinematic && (otherBody == null || otherBody.isKinematic)) return;
                if (!body.isKinematic && dx > 0 && dy > 0) PushOut(body, a, b, dx, dy);
            }
            now.Add(key);
            if (touching.Add(key)) events.Add((mine, other, trigger));
        }

        private static void PushOut(Rigidbody2D body, Bounds a, Bounds b, float dx, float dy)
        {
            Vector2 v = body.velocity;
            if (dx < dy)
            {
                float side = a.center.x < b.center.x ? -1 : 1;
                body.transform.position += new Vector3(side * dx, 0, 0);
                if (v.x * side < 0) v.x = -v.x;
            }
            else
            {
                float side = a.center.y < b.center.y ? -1 : 1;
                body.transform.position += new Vector3(0, side * dy, 0);
                if (v.y * side < 0) v.y = -v.y;
            }
            body.velocity = v;
        }

        private static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b)
        {
            return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
        }

        // A message goes to the collider's object and, where the body sits elsewhere, to the body's.
        private static void Deliver(Collider2D to, string message, object argument)
        {
            foreach (var b in to.gameObject.GetComponents<MonoBehaviour>()) Player.Send(b, message, argument);
            Rigidbody2D body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject)
                foreach (var b in body.gameObject.GetComponents<MonoBehaviour>()) Player.Send(b, message, argument);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            float bestT = float.MaxValue;
            Vector2 d = direction.normalized;
            foreach (var c in ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float tMin = 0, tMax = distance;
                Vector2 normal = -d;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, dir = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                    if (Math.Abs(dir) < 1e-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                    if (near > tMin)
                    {
                        tMin = near;
                        normal = axis == 0 ? new Vector2(-Math.Sign(dir), 0) : new Vector2(0, -Math.Sign(dir));
                    }
                    tMax = Math.Min(tMax, far);
                    miss = tMin > tMax;
                }
                if (miss || tMin >= bestT) continue;
                bestT = tMin;
                best = new RaycastHit2D { collider = c, point = origin + d * tMin, normal = normal };
            }
            return best;
        }
    }
}
