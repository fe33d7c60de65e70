// Stand-in for Unity's 2D physics (UnityEngine: Physics2D, Rigidbody2D, BoxCollider2D), plain:
// boxes on layers, gravity, landing on the top of a box, raycasts, and contact messages sent once
// when a contact begins.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public override string ToString() => value.ToString();
    }

    /// <summary>
    /// Only the collider is set; Unity's RaycastHit2D also carries point, normal, distance and
    /// fraction.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 Min => (Vector2)transform.position + offset - size / 2;
        internal Vector2 Max => (Vector2)transform.position + offset + size / 2;
    }

    /// <summary>A body under a parent that has one rides with it; the others fall when not
    /// kinematic.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        internal Vector2 force;

        public Vector2 position => transform.position;

        /// <summary>As ForceMode2D.Force on a mass of 1: applied over the next step.</summary>
        public void AddForce(Vector2 f) => force += f;

        public bool IsTouchingLayers(int layerMask)
        {
            return Physics2D.contacts.Exists(c => c.a.gameObject == gameObject && (layerMask & 1 << c.b.gameObject.layer) != 0);
        }

        /// <summary>
        /// Unity still simulates a Rigidbody2D that sits under another one; here such a body is
        /// skipped and only follows its parent's transform.
        /// </summary>
        internal bool Simulated
        {
            get
            {
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody2D>() != null)
                    {
                        return false;
                    }
                }
                return !isKinematic;
            }
        }
    }

    public static class Physics2D
    {
        const float eps = 0.001f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static List<(BoxCollider2D a, BoxCollider2D b)> contacts = new List<(BoxCollider2D, BoxCollider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore)
            {
                ignored.Add(pair);
            }
            else
            {
                ignored.Remove(pair);
            }
        }

        static bool Collide(GameObject a, GameObject b) => !ignored.Contains((Math.Min(a.layer, b.layer), Math.Max(a.layer, b.layer)));

        static List<BoxCollider2D> Boxes()
        {
            var list = new List<BoxCollider2D>();
            foreach (var g in Engine.objects)
            {
                if (g.activeInHierarchy)
                {
                    foreach (var c in g.components)
                    {
                        if (c is BoxCollider2D box && box.enabled)
                        {
                            list.Add(box);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>The nearest box in the mask along the segment; a ray that starts inside or on the
        /// edge of a box hits it.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var box in Boxes())
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0)
                {
                    continue;
                }
                float from = 0, to = distance;
                Vector2 min = box.Min, max = box.Max;
                bool miss = !Slab(origin.x, direction.x, min.x, max.x, ref from, ref to) || !Slab(origin.y, direction.y, min.y, max.y, ref from, ref to);
                if (!miss && from < nearest)
                {
                    nearest = from;
                    hit.collider = box;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float from, ref float to)
        {
            if (Math.Abs(d) < 1e-6f)
            {
                return o >= min - eps && o <= max + eps;
            }
            float t1 = (min - o) / d, t2 = (max - o) / d;
            from = Math.Max(from, Math.Min(t1, t2));
            to = Math.Min(to, Math.Max(t1, t2));
            return from <= to + eps;
        }

        static bool Touching(BoxCollider2D a, BoxCollider2D b)
        {
            return a.Min.x <= b.Max.x + eps && b.Min.x <= a.Max.x + eps && a.Min.y <= b.Max.y + eps && b.Min.y <= a.Max.y + eps;
        }

        /// <summary>Moves the bodies, lands them on tops they fall onto, then sends the contacts that
        /// began.</summary>
        internal static void Step()
        {
            var boxes = Boxes();
            var bodies = new List<Rigidbody2D>();
            foreach (var g in Engine.objects)
            {
                var rb = g.GetComponent<Rigidbody2D>();
                if (rb != null && g.activeInHierarchy && rb.Simulated)
                {
                    bodies.Add(rb);
                }
            }
            var now = new List<(BoxCollider2D a, BoxCollider2D b)>();
            foreach (var rb in bodies)
            {
                // Gravity is a fixed -9.81 here and force is not divided by any mass; Unity reads
                // the settable Physics2D.gravity and divides force by the body's mass.
                rb.velocity += (gravity * rb.gravityScale + rb.force) * Time.deltaTime;
                rb.force = new Vector2();
                var own = rb.GetComponent<BoxCollider2D>();
                bool solid = own != null && own.enabled && !own.isTrigger;
                float bottom = solid ? own.Min.y : 0;
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                if (solid && rb.velocity.y <= 0)
                {
                    float top = float.MinValue;
                    foreach (var b in boxes)
                    {
                        if (!b.isTrigger && b.gameObject != rb.gameObject && Collide(rb.gameObject, b.gameObject)
                            && own.Min.x < b.Max.x - eps && b.Min.x < own.Max.x - eps && b.Max.y <= bottom + eps && b.Max.y >= own.Min.y)
                        {
                            top = Math.Max(top, b.Max.y);
                        }
                    }
                    if (top > float.MinValue)
                    {
                        rb.transform.position += new Vector3(0, top - own.Min.y);
                        rb.velocity.y = 0;
                    }
                }
                if (own != null && own.enabled)
                {
                    foreach (var b in boxes)
                    {
                        if (b != own && b.transform != rb.transform && !IsChildOf(b.transform, rb.transform) && Collide(rb.gameObject, b.gameObject) && Touching(own, b))
                        {
                            now.Add((own, b));
                        }
                    }
                }
            }
            // Two simulated bodies that touch are listed once from each side, as (a, b) and (b,
            // a), so each object receives the enter message twice; Unity sends one per contact
            // pair.
            var began = now.FindAll(c => !contacts.Contains(c));
            contacts = now;
            foreach (var (a, b) in began)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        static bool IsChildOf(Transform t, Transform root)
        {
            for (var p = t.parent; p != null; p = p.parent)
            {
                if (p == root)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
