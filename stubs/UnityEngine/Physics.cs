// Plain stand-in of the Unity engine's 2D physics: gravity pulls dynamic bodies, AddForce changes
// velocity by force x frame time / mass, a DistanceJoint2D keeps its body within reach of its
// anchor, and colliders are simple overlaps that send the enter messages. No bounce is computed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        internal static void Step(float dt)
        {
            // Only dynamic bodies move here, so a kinematic body keeps its place whatever its
            // velocity, while in Unity a kinematic body moves by its velocity.
            var bodies = Engine.Live<Rigidbody2D>().Where(b => b.bodyType == RigidbodyType2D.Dynamic).ToList();
            foreach (var body in bodies)
            {
                body.velocity += gravity * body.gravityScale * dt;
                Vector2 pos = (Vector2)body.transform.position + body.velocity * dt;
                foreach (var joint in body.gameObject.components.OfType<DistanceJoint2D>().Where(j => j.enabled))
                {
                    Vector2 d = pos - joint.connectedAnchor;
                    float len = d.magnitude;
                    // Only a body beyond the distance is pulled in, while Unity's DistanceJoint2D
                    // holds the exact distance unless maxDistanceOnly is set.
                    if (len > joint.distance && len > 0)
                    {
                        Vector2 n = d / len;
                        pos = joint.connectedAnchor + n * joint.distance;
                        float outward = Vector2.Dot(body.velocity, n);
                        if (outward > 0) body.velocity -= n * outward;
                    }
                }
                body.transform.position = new Vector3(pos.x, pos.y, body.transform.position.z);
            }

            var colliders = Engine.Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in bodies)
            {
                if (!body || body.bodyType != RigidbodyType2D.Dynamic || !body.gameObject.activeInHierarchy) continue;
                foreach (var own in colliders.Where(c => c.gameObject == body.gameObject))
                    foreach (var other in colliders.Where(c => c.gameObject != body.gameObject && Overlap(own, c)))
                    {
                        now.Add((own, other));
                        if (!touching.Contains((own, other))) Enter(own, other);
                    }
            }
            // Pairs that stop overlapping are dropped silently, because this stub sends no
            // OnTriggerExit2D or OnCollisionExit2D, both of which Unity sends.
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Enter(Collider2D own, Collider2D other)
        {
            if (own.isTrigger || other.isTrigger)
            {
                Engine.Send(own.gameObject, "OnTriggerEnter2D", other);
                Engine.Send(other.gameObject, "OnTriggerEnter2D", own);
            }
            else
            {
                Engine.Send(own.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                Engine.Send(other.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = own.gameObject });
            }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return Vector2.Distance(ca.transform.position, cb.transform.position) < ca.WorldRadius + cb.WorldRadius;
            if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1);
            if (b is CircleCollider2D c2 && a is BoxCollider2D b2) return CircleBox(c2, b2);
            Vector2 da = a.Extents, db = b.Extents, d = (Vector2)a.transform.position - (Vector2)b.transform.position;
            return Mathf.Abs(d.x) < da.x + db.x && Mathf.Abs(d.y) < da.y + db.y;
        }

        static bool CircleBox(CircleCollider2D c, BoxCollider2D b)
        {
            Vector2 p = c.transform.position, q = b.transform.position, e = b.Extents;
            var nearest = new Vector2(System.Math.Clamp(p.x, q.x - e.x, q.x + e.x), System.Math.Clamp(p.y, q.y - e.y, q.y + e.y));
            return Vector2.Distance(p, nearest) < c.WorldRadius;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        RigidbodyType2D type;

        public RigidbodyType2D bodyType
        {
            get => type;
            set
            {
                type = value;
                if (value == RigidbodyType2D.Static) velocity = new Vector2(0, 0);
            }
        }

        public void AddForce(Vector2 force)
        {
            // Velocity changes at once, by force x Time.deltaTime / mass, while Unity applies the
            // force during its next physics step.
            if (type == RigidbodyType2D.Dynamic) velocity += force * Time.deltaTime / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 Extents => new Vector2(0.5f, 0.5f);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x) / 2, Mathf.Abs(size.y * transform.lossyScale.y) / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius => radius * System.Math.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
        internal override Vector2 Extents => new Vector2(WorldRadius, WorldRadius);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    // Keeps its body no farther than distance from connectedAnchor (a point in the world).
    public class DistanceJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
        public float distance;
    }
}
