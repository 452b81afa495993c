// Stand-in for Unity's 2D physics: bodies move by their velocity, box colliders overlap as
// triggers, and the mouse is matched to the collider under it. No solver, no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // Mass 1 over one 0.02 s step.
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 p) =>
            Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(Collider2D o) =>
            Math.Abs(o.transform.position.x - transform.position.x) < (size.x + o.size.x) / 2
            && Math.Abs(o.transform.position.y - transform.position.y) < (size.y + o.size.y) / 2;

        internal bool Live => enabled && gameObject.activeInHierarchy && !gameObject.destroyed;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Collider2D pressed, hovered;

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore)
            {
                ignored.Add((a, b));
                ignored.Add((b, a));
            }
            else
            {
                ignored.Remove((a, b));
                ignored.Remove((b, a));
            }
        }

        /// <summary>Hits the smallest live collider that contains the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Colliders().Where(c => c.Contains(origin)).OrderBy(c => c.size.x * c.size.y).FirstOrDefault() };

        static List<Collider2D> Colliders() => Engine.components.OfType<Collider2D>().Where(c => c.Live).ToList();

        internal static void Step()
        {
            foreach (Rigidbody2D rb in Engine.components.OfType<Rigidbody2D>().Where(r => r.gameObject.activeInHierarchy).ToList())
            {
                rb.transform.position = new Vector3(
                    rb.transform.position.x + rb.velocity.x * Time.deltaTime,
                    rb.transform.position.y + rb.velocity.y * Time.deltaTime,
                    rb.transform.position.z);
            }

            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Every overlap counts as a trigger, while Unity sends trigger messages only
                    // when a collider has isTrigger set and otherwise resolves a collision.
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && !ignored.Contains((a, b)) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> was = touching;
            touching = now;
            foreach (var pair in was.Where(p => !now.Contains(p)))
            {
                Send(pair, "OnTriggerExit2D");
            }
            foreach (var pair in now)
            {
                Send(pair, was.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }

            Collider2D under = Raycast(Input.mousePosition, Vector2.zero).collider;
            // Only OnMouseExit, OnMouseDown and OnMouseUp are sent, while Unity also sends
            // OnMouseEnter and OnMouseOver.
            if (hovered != null && hovered != under)
            {
                hovered.gameObject.SendMessage("OnMouseExit");
            }
            hovered = under;
            if (Input.mouseDown && under != null)
            {
                pressed = under;
                under.gameObject.SendMessage("OnMouseDown");
            }
            if (Input.mouseUp && pressed != null)
            {
                pressed.gameObject.SendMessage("OnMouseUp");
                pressed = null;
            }
        }

        /// <summary>Pairs with an object about to be destroyed part now, as colliders do when
        /// destroyed.</summary>
        internal static void EndPairs(List<GameObject> doomed)
        {
            foreach (var pair in touching.Where(p => doomed.Contains(p.Item1.gameObject) || doomed.Contains(p.Item2.gameObject)).ToList())
            {
                touching.Remove(pair);
                Send(pair, "OnTriggerExit2D");
            }
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            // Messages go only to each collider's own object, while Unity also sends them to a
            // parent that holds the attached Rigidbody2D.
            pair.a.gameObject.Deliver(message, pair.b);
            pair.b.gameObject.Deliver(message, pair.a);
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
            pressed = hovered = null;
        }
    }
}
