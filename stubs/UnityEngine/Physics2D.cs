// Stand-in for the Unity engine: plain 2D physics. Bodies move by their velocity under gravity;
// boxes are axis-aligned; a falling body that meets a solid box is set on its top. Enter and exit
// messages go to both objects of a pair where at least one side has a Rigidbody2D. Not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal abstract Rect Box();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Rect Box()
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, offset);
            float w = Mathf.Abs(size.x * s.x), h = Mathf.Abs(size.y * s.y);
            return new Rect(c.x - w / 2, c.y - h / 2, w, h);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        const float Skin = 0.001f;

        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList())
            {
                var body = go.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                body.velocity += gravity * (body.gravityScale * dt);
                Collider2D own = go.GetComponent<Collider2D>();
                float bottom = own != null ? own.Box().y : go.transform.position.y;
                go.transform.position += (Vector3)(body.velocity * dt);
                if (own == null || own.isTrigger || body.velocity.y > 0) continue;
                foreach (Collider2D other in colliders)
                {
                    if (other.gameObject == go || other.isTrigger) continue;
                    Rect a = own.Box(), b = other.Box();
                    float top = b.y + b.height;
                    if (Overlap(a, b) && bottom >= top - Skin)
                    {
                        go.transform.position += new Vector3(0, top - a.y, 0);
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A pair counts here only if a collider's own GameObject has a Rigidbody2D,
                    // whereas in Unity a collider on a child of a Rigidbody2D is attached to that
                    // body, so such a pair would also make contact.
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (Overlap(a.Box(), b.Box())) now.Add((a, b));
                }
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList()) Message(p, "Enter");
            // Ended contacts where either collider is destroyed or its GameObject is inactive send
            // no exit message here, whereas Unity by default still sends the exit callbacks when a
            // collider is disabled or destroyed.
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList())
                if (p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy) Message(p, "Exit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Overlap(Rect a, Rect b)
        {
            return a.x <= b.x + b.width + Skin && b.x <= a.x + a.width + Skin && a.y <= b.y + b.height + Skin && b.y <= a.y + a.height + Skin;
        }

        static void Message((Collider2D, Collider2D) p, string phase)
        {
            bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
            Send(p.Item1, p.Item2, trigger, phase);
            Send(p.Item2, p.Item1, trigger, phase);
        }

        static void Send(Collider2D to, Collider2D other, bool trigger, string phase)
        {
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            foreach (Component c in to.gameObject.components.ToList())
                if (c is MonoBehaviour b && !b.destroyed) Engine.Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
        }
    }
}
