// Stand-in for Unity's 2D physics: box colliders, layers and their collision matrix, rigidbodies
// with gravity, impulses and bounces, and the OnTriggerEnter2D and OnCollisionEnter2D messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Every body gets this fixed moment of inertia here, while Unity derives a Rigidbody2D's
        /// inertia from its mass and its attached colliders.
        /// </summary>
        const float Inertia = 0.05f;
        Vector2 force;
        public Vector2 velocity;
        /// <summary>Degrees a second.</summary>
        public float angularVelocity;
        public float gravityScale = 1, mass = 1;
        public bool isKinematic;
        public PhysicsMaterial2D sharedMaterial;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) =>
            angularVelocity += torque / Inertia * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);

        internal void Move(float dt)
        {
            velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
            transform.rotation = transform.rotation * Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward);
        }

        /// <summary>The body leaves the simulation with its object and comes back at rest.</summary>
        internal override void Disabled()
        {
            velocity = force = Vector2.zero;
            angularVelocity = 0;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds => transform.WorldBounds(size, offset);
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        /// <summary>How near two solid colliders count as still touching.</summary>
        const float ContactSkin = 0.02f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(layer1, layer2));
            else ignored.Remove(Key(layer1, layer2));
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(Key(layer1, layer2));

        static (int, int) Key(int a, int b) => a < b ? (a, b) : (b, a);

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        static bool Dynamic(Collider2D c) => c.attachedRigidbody is Rigidbody2D body && !body.isKinematic;

        /// <summary>Moves the bodies, pushes them out of solid colliders, then tells each pair that
        /// began to touch: both sides get the message, the side with a body first.</summary>
        internal static void Step(float dt)
        {
            // Kinematic bodies are not moved at all here, while Unity still moves a kinematic
            // Rigidbody2D by its velocity, only without gravity or forces.
            foreach (Rigidbody2D body in EngineHost.Live<Rigidbody2D>().ToArray())
                if (!body.isKinematic) body.Move(dt);

            Collider2D[] colliders = EngineHost.Live<Collider2D>().ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger)
                    {
                        if (Dynamic(a) && !Dynamic(b)) PushOut(a, b);
                        else if (Dynamic(b) && !Dynamic(a)) PushOut(b, a);
                    }
                    Bounds A = a.bounds, B = b.bounds;
                    float skin = trigger ? 0 : ContactSkin;
                    A.size += new Vector3(skin, skin) * 2;
                    if (!A.Intersects(B)) continue;
                    touching.Add((a, b));
                    // Pairs where neither collider has a Rigidbody2D still get both messages here,
                    // while Unity sends neither OnTriggerEnter2D nor OnCollisionEnter2D unless at
                    // least one collider of the pair has a Rigidbody2D.
                    if (!contacts.Contains((a, b))) began.Add(Dynamic(b) || b.attachedRigidbody != null && a.attachedRigidbody == null ? (b, a, trigger) : (a, b, trigger));
                }
            contacts = touching;

            foreach (var (a, b, trigger) in began)
            {
                if (trigger)
                {
                    EngineHost.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                    EngineHost.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    EngineHost.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                    EngineHost.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
        }

        /// <summary>Moves a body out of a solid collider along the shallower side and turns its speed
        /// into that side back by its material's bounciness.</summary>
        static void PushOut(Collider2D moving, Collider2D solid)
        {
            Bounds m = moving.bounds, s = solid.bounds;
            float dx = Math.Min(m.max.x - s.min.x, s.max.x - m.min.x), dy = Math.Min(m.max.y - s.min.y, s.max.y - m.min.y);
            if (dx <= 0 || dy <= 0) return;
            Rigidbody2D body = moving.attachedRigidbody;
            float bounce = body.sharedMaterial?.bounciness ?? 0;
            if (dy <= dx)
            {
                float side = m.center.y >= s.center.y ? 1 : -1;
                body.transform.position += new Vector3(0, side * dy);
                if (body.velocity.y * side < 0) body.velocity.y = -body.velocity.y * bounce;
            }
            else
            {
                float side = m.center.x >= s.center.x ? 1 : -1;
                body.transform.position += new Vector3(side * dx, 0);
                if (body.velocity.x * side < 0) body.velocity.x = -body.velocity.x * bounce;
            }
        }
    }
}
