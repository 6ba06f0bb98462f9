// Part of the engine's stand-in (stubs/UnityEngine): boxes, bodies and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A box of size around its transform's position: solid, or a trigger that only reports.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Box sizes are not scaled by the transform here, unlike Unity, where a box collider grows
        /// with its object's scale.
        /// </summary>
        internal Vector2 Overlap(Collider2D other)
        {
            Vector3 gap = transform.position - other.transform.position;
            return new Vector2((size.x + other.size.x) / 2 - Math.Abs(gap.x), (size.y + other.size.y) / 2 - Math.Abs(gap.y));
        }

        internal bool Touches(Vector2 point, float radius)
        {
            Vector2 centre = transform.position;
            float dx = point.x - Math.Clamp(point.x, centre.x - size.x / 2, centre.x + size.x / 2);
            float dy = point.y - Math.Clamp(point.y, centre.y - size.y / 2, centre.y + size.y / 2);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    /// <summary>
    /// A body that gravity and forces move.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        private Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;

        internal void Step(List<Collider2D> colliders)
        {
            velocity += (new Vector2(0, -9.81f) * gravityScale + force * (1 / mass)) * Time.fixedDeltaTime;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
            Collider2D own = GetComponent<Collider2D>();
            if (own == null || !own.enabled || own.isTrigger)
                return;
            // Solids are pushed apart along the shallower axis but get no collision messages,
            // which Unity would send.
            foreach (Collider2D solid in colliders.Where(c => !c.isTrigger && c.gameObject != gameObject))
            {
                Vector2 overlap = own.Overlap(solid);
                if (overlap.x <= 0 || overlap.y <= 0)
                    continue;
                Vector3 away = transform.position - solid.transform.position;
                if (overlap.x < overlap.y)
                {
                    transform.position += new Vector3(away.x < 0 ? -overlap.x : overlap.x, 0, 0);
                    velocity.x = 0;
                }
                else
                {
                    transform.position += new Vector3(0, away.y < 0 ? -overlap.y : overlap.y, 0);
                    velocity.y = 0;
                }
            }
        }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, LayerMask layerMask) =>
            Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Touches(point, radius)).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        /// <summary>
        /// Moves every body, then sends the trigger messages of the pairs that began or ended.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.All().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.Step(colliders);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector2 overlap = colliders[i].Overlap(colliders[j]);
                    // Any pair that includes a trigger reports here, even two colliders with no
                    // Rigidbody2D, which Unity never pairs.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && overlap.x > 0 && overlap.y > 0)
                        now.Add((colliders[i], colliders[j]));
                }
            foreach (var (a, b) in now.Except(touching))
                Send("OnTriggerEnter2D", a, b);
            foreach (var (a, b) in touching.Except(now).Where(p => !p.Item1.gameObject.destroyed && !p.Item2.gameObject.destroyed))
                Send("OnTriggerExit2D", a, b);
            touching = now;
        }

        private static void Send(string message, Collider2D a, Collider2D b)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>())
                script.Send(message, b);
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>())
                script.Send(message, a);
        }

        private static List<Collider2D> Colliders() =>
            Engine.All().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
    }
}
