// Stand-in for the engine's physics, plainly: axis-aligned boxes, gravity, contacts, raycasts; not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public sealed class Rigidbody : Component
    {
        [NonSerialized] Vector3 force;

        [NonSerialized] public Vector3 velocity;
        public RigidbodyConstraints constraints { get; set; }
        public bool useGravity { get; set; } = true;

        // Pushes with a force that acts over the next physics step (mass 1).
        public void AddForce(Vector3 f) { force += f; }

        internal void Move(float dt)
        {
            velocity += force * dt;
            force = Vector3.zero;
            if (useGravity) velocity.y += Physics.gravity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    // An axis-aligned box: center and size in the object's own space, scaled with it.
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Rotation moves the center but never widens the size, unlike Unity, whose bounds
                // grow to enclose a rotated box.
                return new Bounds(transform.TransformPoint(center),
                    new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2);
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        internal float distance { get; set; }
    }

    public struct Ray
    {
        internal Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class Physics
    {
        internal const float gravity = -9.81f;
        const float touch = 1e-3f;
        static readonly bool[,] ignored = new bool[32, 32];
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        internal static void Reset()
        {
            Array.Clear(ignored);
            contacts.Clear();
        }

        static List<Collider> Colliders() => Host.Live().SelectMany(g => g.components.OfType<Collider>()).ToList();

        // Bodies move by their velocity, solid bodies stop against solid boxes that have no body, then new contacts are sent.
        internal static void Step(float dt)
        {
            List<Collider> all = Colliders();
            List<Collider> walls = all.Where(c => !c.isTrigger && c.attachedRigidbody is null).ToList();
            foreach (Rigidbody body in Host.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.Move(dt);
                foreach (Collider own in body.gameObject.components.OfType<Collider>().Where(c => !c.isTrigger))
                    foreach (Collider wall in walls)
                        if (!ignored[own.gameObject.layer, wall.gameObject.layer]) PushOut(body, own, wall);
            }
            Dictionary<Collider, Bounds> boxes = all.ToDictionary(c => c, c => c.bounds);
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            contacts.RemoveWhere(p => !boxes.ContainsKey(p.Item1) || !boxes.ContainsKey(p.Item2) || !Overlap(boxes[p.Item1], boxes[p.Item2]));
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (bodies[i] is null && bodies[j] is null || bodies[i] == bodies[j] || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (!Overlap(boxes[a], boxes[b]) || contacts.Contains((a, b))) continue;
                    contacts.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        // Only enter messages are ever sent. The Exit and Stay messages that Unity
                        // sends for triggers and collisions never come here.
                        Host.SendTo(a.gameObject, "OnTriggerEnter", b);
                        Host.SendTo(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Host.SendTo(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Host.SendTo(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
        }

        // Touching counts as contact, so a body resting on the ground stays in contact with it.
        static bool Overlap(Bounds x, Bounds y)
        {
            return x.min.x <= y.max.x + touch && y.min.x <= x.max.x + touch
                && x.min.y <= y.max.y + touch && y.min.y <= x.max.y + touch
                && x.min.z <= y.max.z + touch && y.min.z <= x.max.z + touch;
        }

        // Along the axis of least overlap, with that part of the velocity taken away.
        static void PushOut(Rigidbody body, Collider own, Collider wall)
        {
            Bounds x = own.bounds, y = wall.bounds;
            float[] overlap = { Math.Min(x.max.x, y.max.x) - Math.Max(x.min.x, y.min.x),
                                Math.Min(x.max.y, y.max.y) - Math.Max(x.min.y, y.min.y),
                                Math.Min(x.max.z, y.max.z) - Math.Max(x.min.z, y.min.z) };
            if (overlap.Any(o => o <= 0)) return;
            int axis = Array.IndexOf(overlap, overlap.Min());
            float[] away = { x.center.x - y.center.x, x.center.y - y.center.y, x.center.z - y.center.z };
            float shift = away[axis] >= 0 ? overlap[axis] : -overlap[axis];
            Vector3 p = body.transform.position;
            if (axis == 0) { p.x += shift; body.velocity.x = 0; }
            if (axis == 1) { p.y += shift; body.velocity.y = 0; }
            if (axis == 2) { p.z += shift; body.velocity.z = 0; }
            body.transform.position = p;
        }

        // The nearest box the ray meets within maxDistance; a box the ray starts inside is passed by.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                // The ray counts as on the default layer 0; layer 2 is left out of raycasts.
                if (c.gameObject.layer == 2 || ignored[0, c.gameObject.layer]) continue;
                Bounds b = c.bounds;
                double enter = double.NegativeInfinity, exit = double.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(dir[k]) < 1e-9)
                    {
                        if (o[k] < min[k] || o[k] > max[k]) exit = -1;
                        continue;
                    }
                    double t1 = (min[k] - o[k]) / dir[k], t2 = (max[k] - o[k]) / dir[k];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter < 0 || enter > exit || enter > best) continue;
                best = (float)enter;
                hitInfo = new RaycastHit { collider = c, distance = best };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
    }
}
