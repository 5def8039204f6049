// Stand-in for the Unity engine's 2D physics (UnityEngine), plainly: a body's velocity moves it each
// fixed step, solid colliders stop it, and collision and trigger messages go to the scripts of each
// collider's object and of its body's object. Boxes are axis-aligned; only pairs where at least one
// side has a Rigidbody2D are checked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only this velocity moves a body in this stub. There is no gravity, mass or force, unlike
        /// Unity, where a dynamic body falls under a gravity scale of 1 by default.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
        internal virtual bool Box(out Vector2 min, out Vector2 max)
        {
            min = max = Vector2.zero;
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one, offset;
        /// <summary>
        /// Rotation only widens the box to the axis-aligned box that holds the turned rectangle.
        /// For example, a 1 by 1 box turned 45 degrees gives a square about 1.41 wide, whereas
        /// Unity collides the turned rectangle itself. Edge radius and body type play no part here.
        /// </summary>
        internal override bool Box(out Vector2 min, out Vector2 max)
        {
            Vector2 center = transform.ToWorld(offset), scale = transform.lossyScale;
            double a = transform.worldAngle * Math.PI / 180;
            float c = Math.Abs((float)Math.Round(Math.Cos(a), 6)), s = Math.Abs((float)Math.Round(Math.Sin(a), 6));
            float w = size.x * Math.Abs(scale.x), h = size.y * Math.Abs(scale.y);
            var half = new Vector2(c * w + s * h, s * w + c * h) * 0.5f;
            min = center - half;
            max = center + half;
            return true;
        }
    }

    /// <summary>Has no shape here, so it touches nothing.</summary>
    public class EdgeCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        const float skin = 0.001f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>(), overlaps = new HashSet<(Collider2D, Collider2D)>();

        class Shape
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public Vector2 min, max;
        }

        internal static void Clear()
        {
            contacts.Clear();
            overlaps.Clear();
        }

        static List<Shape> Shapes()
        {
            var shapes = new List<Shape>();
            foreach (var c in Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()))
            {
                var s = new Shape { collider = c, body = c.attachedRigidbody };
                if (c.Box(out s.min, out s.max)) shapes.Add(s);
            }
            return shapes;
        }

        static float At(Vector2 v, int axis) => axis == 0 ? v.x : v.y;

        /// <summary>How far the body's solid shapes may go along the axis before one meets a solid
        /// shape ahead; a shape already overlapping may only move away.</summary>
        static float Limit(List<Shape> mine, List<Shape> others, float d, int axis)
        {
            int o = 1 - axis;
            foreach (Shape m in mine)
            {
                foreach (Shape s in others)
                {
                    if (!(At(m.min, o) < At(s.max, o) - skin && At(s.min, o) < At(m.max, o) - skin)) continue;
                    float mine2 = At(m.min, axis) + At(m.max, axis), other2 = At(s.min, axis) + At(s.max, axis);
                    if (d > 0 && other2 > mine2) d = Math.Min(d, Math.Max(At(s.min, axis) - At(m.max, axis), 0));
                    if (d < 0 && other2 < mine2) d = Math.Max(d, Math.Min(At(s.max, axis) - At(m.min, axis), 0));
                }
            }
            foreach (Shape m in mine)
            {
                var shift = axis == 0 ? new Vector2(d, 0) : new Vector2(0, d);
                m.min += shift;
                m.max += shift;
            }
            return d;
        }

        internal static void Simulate(float dt)
        {
            List<Shape> shapes = Shapes();
            var bodies = Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>());
            foreach (Rigidbody2D body in bodies.Where(b => b != null && b.velocity != Vector2.zero).ToList())
            {
                var mine = shapes.Where(s => s.body == body && !s.collider.isTrigger).ToList();
                var others = shapes.Where(s => s.body != body && !s.collider.isTrigger).ToList();
                Vector2 d = body.velocity * dt;
                d.x = Limit(mine, others, d.x, 0);
                d.y = Limit(mine, others, d.y, 1);
                // A blocked body keeps its full velocity in this stub, whereas Unity's solver
                // removes the speed into the surface it hits.
                body.transform.position += (Vector3)d;
            }

            shapes = Shapes();
            var nowContacts = new HashSet<(Collider2D, Collider2D)>();
            var nowOverlaps = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape a = shapes[i];
                if (a.body == null) continue;
                for (int j = 0; j < shapes.Count; j++)
                {
                    Shape b = shapes[j];
                    if (j == i || a.body == b.body || (b.body != null && j < i)) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    float gap = trigger ? -skin : skin;
                    if (a.min.x < b.max.x + gap && b.min.x < a.max.x + gap && a.min.y < b.max.y + gap && b.min.y < a.max.y + gap)
                        (trigger ? nowOverlaps : nowContacts).Add((a.collider, b.collider));
                }
            }
            var told = new HashSet<(MonoBehaviour, Collider2D, string)>();
            // Solid contacts only ever get OnCollisionEnter2D in this stub; unlike Unity, no
            // OnCollisionStay2D or OnCollisionExit2D is sent.
            foreach (var (a, b) in nowContacts.Where(p => !contacts.Contains(p)))
            {
                Tell(told, a, "OnCollisionEnter2D", b, new Collision2D { collider = b });
                Tell(told, b, "OnCollisionEnter2D", a, new Collision2D { collider = a });
            }
            foreach (var (a, b) in nowOverlaps)
            {
                string message = overlaps.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Tell(told, a, message, b, b);
                Tell(told, b, message, a, a);
            }
            foreach (var (a, b) in overlaps.Where(p => !nowOverlaps.Contains(p)))
            {
                Tell(told, a, "OnTriggerExit2D", b, b);
                Tell(told, b, "OnTriggerExit2D", a, a);
            }
            contacts = nowContacts;
            overlaps = nowOverlaps;
        }

        /// <summary>Sends the message to the scripts of the collider's object and of its body's
        /// object while they are alive and active, once a step for each other collider.</summary>
        static void Tell(HashSet<(MonoBehaviour, Collider2D, string)> told, Collider2D c, string message, Collider2D other, object argument)
        {
            if (c == null) return;
            var body = c.attachedRigidbody;
            foreach (GameObject g in new[] { c.gameObject, body == null ? null : body.gameObject }.Distinct())
            {
                if (g == null || !g.activeInHierarchy) continue;
                foreach (var script in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy && told.Add((script, other, message))) Engine.Call(script, message, argument);
                }
            }
        }
    }
}
