// Stand-in for the Unity engine's built-in components (not rebuilt here): sphere colliders with
// raycasts and trigger entry, rigid bodies, camera, line renderer, animator and audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * (Time.fixedDeltaTime / mass);
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest active collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in PlayerLoop.Live<SphereCollider>())
            {
                var offset = origin - c.transform.position;
                float b = Vector3.Dot(offset, d), outside = Vector3.Dot(offset, offset) - c.radius * c.radius;
                float t = -b - MathF.Sqrt(b * b - outside);
                if (outside <= 0 || !(t >= 0 && t <= maxDistance) || (hitInfo.collider != null && t >= hitInfo.distance)) continue;
                var point = origin + d * t;
                hitInfo = new RaycastHit { point = point, normal = (point - c.transform.position).normalized, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Moves the bodies, then tells both objects of each new overlap with a trigger.</summary>
        internal static void Simulate()
        {
            foreach (var body in PlayerLoop.Live<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position += body.velocity * Time.deltaTime;
            var colliders = PlayerLoop.Live<SphereCollider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    // Only sphere colliders take part, and a trigger pair is reported with no
                    // Rigidbody on either object, whereas Unity sends trigger messages only when
                    // one of them has a Rigidbody.
                    if (!(a.isTrigger || b.isTrigger) || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Tell(a, b);
                    Tell(b, a);
                }
            touching = now;
        }

        static void Tell(Collider receiver, Collider other)
        {
            foreach (var script in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
                PlayerLoop.Send(script, "OnTriggerEnter", other);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, aspect = 16 / 9f;

        /// <summary>z is the distance along forward; x and y run over the view's width and height there.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2 * position.z * MathF.Tan(fieldOfView * MathF.PI / 360);
            return transform.position + transform.forward * position.z
                + transform.right * ((position.x - 0.5f) * height * aspect) + transform.up * ((position.y - 0.5f) * height);
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) => triggers.Add(name);
        /// <summary>
        /// GetBool reports whether SetTrigger was ever called with that name, and nothing clears
        /// it, unlike Unity, where bool and trigger parameters are separate and a trigger resets
        /// once consumed.
        /// </summary>
        public bool GetBool(string name) => triggers.Contains(name);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("play " + clip.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
