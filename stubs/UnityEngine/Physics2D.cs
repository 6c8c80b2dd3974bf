// Stand-in for the Unity engine's 2D physics (Rigidbody2D, Collider2D, Physics2D, RaycastHit2D,
// LayerMask): bodies move by their velocity, every collider is a trigger circle, nothing blocks a
// body. Only the members the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
    }

    /// <summary>A circle of radius around its object.</summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public struct LayerMask
    {
        /// <summary>The engine's own layers; the host names the others.</summary>
        public static string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string name) => Array.IndexOf(layerNames, name);
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(l => l >= 0).Sum(l => 1 << l);
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter2D, OnTriggerStay2D and OnTriggerExit2D to both
        /// objects of each pair that starts to overlap, overlaps or parts.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody2D body in EngineLoop.objects.ToList().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.transform.position += (Vector3)(body.velocity * deltaTime);
                body.velocity = body.velocity * (1 / (1 + body.drag * deltaTime));
            }
            Collider2D[] colliders = EngineLoop.Colliders().ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2))
                Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        private static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (MonoBehaviour behaviour in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                EngineLoop.Send(behaviour, message, pair.b);
            foreach (MonoBehaviour behaviour in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                EngineLoop.Send(behaviour, message, pair.a);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            EngineLoop.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector2.Distance(point, c.transform.position) <= radius + c.radius).ToArray();

        /// <summary>The nearest collider on the layers that the ray meets within distance, or a hit with no collider.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = distance;
            direction = direction.normalized;
            foreach (Collider2D c in EngineLoop.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector2 toCentre = (Vector2)c.transform.position - origin;
                float along = toCentre.x * direction.x + toCentre.y * direction.y;
                float offSquared = toCentre.x * toCentre.x + toCentre.y * toCentre.y - along * along;
                if (offSquared > c.radius * c.radius)
                    continue;
                float half = (float)Math.Sqrt(c.radius * c.radius - offSquared);
                float enter = Math.Max(0, along - half);
                if (enter <= nearest && along + half >= 0)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = c, point = origin + direction * enter };
                }
            }
            return hit;
        }
    }
}
