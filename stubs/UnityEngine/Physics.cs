// A plain stand-in for the engine's 2D physics, not the engine: box colliders, gravity, resting
// on static colliders, and enter messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        // The force acts for one physics step.
        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x / mass * Physics2D.Step, velocity.y + force.y / mass * Physics2D.Step);
        }

        // The non-trigger colliders this body touches now, the first touched first.
        public int GetContacts(ContactPoint2D[] contacts)
        {
            int count = 0;
            foreach ((Collider2D a, Collider2D b) in Physics2D.touching)
            {
                Collider2D other = a.gameObject == gameObject ? b : b.gameObject == gameObject ? a : null;
                if (other && !a.isTrigger && !b.isTrigger && count < contacts.Length)
                {
                    contacts[count++] = new ContactPoint2D { collider = other };
                }
            }
            return count;
        }
    }

    // A box of the given size, centred on its object.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct ContactPoint2D
    {
        public Collider2D collider { get; internal set; }
    }

    internal static class Physics2D
    {
        internal const float Step = 0.02f;
        private const float Touch = 0.001f;
        internal static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = Host.Active().SelectMany(g => g.components.OfType<Collider2D>()).ToList();
            foreach (Rigidbody2D body in Host.Active().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b).ToList())
            {
                Vector3 from = body.transform.position;
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                Vector3 to = from + (Vector3)(body.velocity * dt);
                Collider2D box = body.GetComponent<Collider2D>();
                foreach (Collider2D c in colliders)
                {
                    // A body falling onto a static collider rests on top of it.
                    float half = box ? box.size.y / 2 : 0, top = c.transform.position.y + c.size.y / 2;
                    if (box && !box.isTrigger && !c.isTrigger && !c.GetComponent<Rigidbody2D>() && body.velocity.y <= 0
                        && from.y - half >= top - Touch && to.y - half < top
                        && System.Math.Abs(to.x - c.transform.position.x) <= (box.size.x + c.size.x) / 2)
                    {
                        to.y = top + half;
                        body.velocity.y = 0;
                    }
                }
                body.transform.position = to;
            }

            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>())
                        && System.Math.Abs(p.x - q.x) <= (a.size.x + b.size.x) / 2 + Touch
                        && System.Math.Abs(p.y - q.y) <= (a.size.y + b.size.y) / 2 + Touch)
                    {
                        now.Add((a, b));
                    }
                }
            }
            List<(Collider2D, Collider2D)> begun = now.Except(touching).ToList();
            touching = touching.Intersect(now).Concat(begun).ToList();
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Host.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Host.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Host.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Host.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }
    }
}
