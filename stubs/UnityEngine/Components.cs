// A plain stand-in for the Unity engine: lights, camera, particles, sphere physics and the navmesh agent.
using System.Linq;

namespace UnityEngine
{
    public class Light : Behaviour { }

    // Looks straight down: a point's (x, z) offset from the camera is the screen's (x, y).
    public class Camera : Behaviour
    {
        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x - transform.position.x, p.z - transform.position.z, 0);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        internal Vector3 velocity;

        public void AddExplosionForce(float force, Vector3 center, float radius)
        {
            var away = transform.position - center;
            float d = away.magnitude;
            if (d > 0 && d < radius) velocity += away * (force / mass * (1 - d / radius) / d);
        }
    }

    // A sphere.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
        internal Collision(GameObject o) => gameObject = o;
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1 / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // The nearest collider that the ray enters; one that holds the origin is skipped.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            foreach (var c in Engine.All<Collider>())
            {
                var m = ray.origin - c.transform.position;
                float b = Vector3.Dot(m, ray.direction), q = Vector3.Dot(m, m) - c.radius * c.radius, disc = b * b - q;
                if (q <= 0 || disc < 0) continue;
                float t = -b - System.MathF.Sqrt(disc);
                if (t >= 0 && (hit.collider == null || t < hit.distance)) hit = new RaycastHit { collider = c, distance = t };
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 center, float radius) =>
            Engine.All<Collider>().Where(c => (c.transform.position - center).magnitude <= radius + c.radius).ToArray();
    }
}

namespace UnityEngine.AI
{
    // No navmesh is baked: the agent walks straight toward its destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        /// <summary>
        /// autoBraking is never read here, whereas in Unity it slows the agent as it nears its
        /// destination.
        /// </summary>
        public bool autoBraking, isStopped;
        Vector3? target;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        /// <summary>
        /// Always false here, whereas in Unity it is true while a path is still being computed.
        /// </summary>
        public bool pathPending => false;
        public float remainingDistance => (destination - transform.position).magnitude;

        internal void Move(float dt)
        {
            float left = remainingDistance, step = speed * dt;
            if (isStopped || left == 0) return;
            transform.position = step >= left ? destination : transform.position + (destination - transform.position) * (step / left);
        }
    }
}
