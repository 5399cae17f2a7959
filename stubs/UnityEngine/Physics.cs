// Stand-in for the Unity engine (UnityEngine): plain 2D physics (gravity, landing, trigger and collision messages) and 3D triggers in x/y.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
        internal bool Live => enabled && !destroyed && go.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Half(Vector3 scale) => default;
        internal virtual float Radius(Vector3 scale) => -1;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half(Vector3 s) => new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius(Vector3 s) => radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        internal override Vector2 Half(Vector3 s) => new Vector2(Radius(s), Radius(s));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool fixedAngle;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force;
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force) => velocity += force;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Object, Object, string)> contacts = new HashSet<(Object, Object, string)>();

        // A shape in world units: centre, half extents, radius (negative for a box).
        struct Shape { public Vector2 c, h; public float r; }

        static Shape Of(Collider2D k)
        {
            var t = k.transform; var s = t.lossyScale;
            return new Shape { c = (Vector2)t.position + new Vector2(k.offset.x * s.x, k.offset.y * s.y), h = k.Half(s), r = k.Radius(s) };
        }

        static Shape Of(BoxCollider k)
        {
            var t = k.transform; var s = t.lossyScale;
            return new Shape { c = (Vector2)t.position + new Vector2(k.center.x * s.x, k.center.y * s.y), h = new Vector2(Math.Abs(k.size.x * s.x) / 2, Math.Abs(k.size.y * s.y) / 2), r = -1 };
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.r >= 0 && b.r >= 0) return (a.c - b.c).magnitude < a.r + b.r;
            if (a.r < 0 && b.r < 0) return Math.Abs(a.c.x - b.c.x) < a.h.x + b.h.x && Math.Abs(a.c.y - b.c.y) < a.h.y + b.h.y;
            if (a.r < 0) (a, b) = (b, a);
            var p = new Vector2(Mathf.Clamp(a.c.x, b.c.x - b.h.x, b.c.x + b.h.x), Mathf.Clamp(a.c.y, b.c.y - b.h.y, b.c.y + b.h.y));
            return (a.c - p).magnitude < a.r;
        }

        static Rigidbody2D BodyOf(Component k)
        {
            for (var t = k.transform; t != null; t = t.parentT) { var b = t.gameObject.GetComponent<Rigidbody2D>(); if (b) return b; }
            return null;
        }

        static IEnumerable<T> All<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            var probe = new Shape { c = point, r = radius };
            return All<Collider2D>().Reverse().FirstOrDefault(k => k.live && Overlap(probe, Of(k)));
        }

        static void Touch(HashSet<(Object, Object, string)> now, Component a, Component b, string message, object toA, object toB)
        {
            now.Add((a, b, message));
            if (contacts.Contains((a, b, message))) return;
            if (a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, toA);
            if (b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, toB);
        }

        internal static void Step(float dt)
        {
            var now = new HashSet<(Object, Object, string)>();
            var cols = All<Collider2D>().Where(k => k.live).ToList();
            var ground = cols.Where(k => !k.isTrigger && BodyOf(k) == null).ToList();
            foreach (var body in All<Rigidbody2D>())
            {
                if (!body.gameObject.activeInHierarchy || dt <= 0) continue;
                body.velocity += gravity * dt;
                var move = body.velocity * dt;
                body.transform.position += (Vector3)move;
                if (move.y > 0) continue;
                Collider2D mine = null, hit = null; float lift = 0, best = float.MinValue;
                foreach (var m in body.gameObject.components.OfType<Collider2D>().Where(k => k.live && !k.isTrigger))
                {
                    var sm = Of(m);
                    foreach (var g in ground)
                    {
                        var sg = Of(g);
                        float top = sg.c.y + sg.h.y, bottom = sm.c.y - sm.h.y;
                        if (Math.Abs(sm.c.x - sg.c.x) >= sm.h.x + sg.h.x || bottom - move.y < top - 1e-3f || bottom > top + 1e-4f || top <= best) continue;
                        best = top; lift = top - bottom; mine = m; hit = g;
                    }
                }
                if (hit == null) continue;
                body.transform.position += new Vector3(0, lift, 0);
                body.velocity = new Vector2(0, 0);
                Touch(now, mine, hit, "OnCollisionEnter2D", new Collision2D { collider = hit }, new Collision2D { collider = mine });
            }
            var shapes = cols.Select(Of).ToArray();
            var bodies = cols.Select(BodyOf).ToArray();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if (!(a.isTrigger || b.isTrigger) || (bodies[i] == null && bodies[j] == null) || (bodies[i] != null && bodies[i] == bodies[j])) continue;
                    if (a.gameObject != b.gameObject && Overlap(shapes[i], shapes[j]) && a.live && b.live) Touch(now, a, b, "OnTriggerEnter2D", b, a);
                }
            var boxes = All<BoxCollider>().Where(k => k.Live).ToList();
            var boxShapes = boxes.Select(Of).ToArray();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(boxShapes[i], boxShapes[j]) && a.Live && b.Live) Touch(now, a, b, "OnTriggerEnter", b, a);
                }
            contacts = now;
        }
    }
}
