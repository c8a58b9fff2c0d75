// Stand-in for the game engine's physics and camera (the engine is not to be had here): colliders as
// boxes around their object, collisions that the host makes, and a ray cast against those boxes.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    // Made by the host for OnCollisionEnter and OnCollisionStay.
    public class Collision
    {
        public Collision(GameObject other, Vector3 relativeVelocity, Vector3 contactPoint)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { point = contactPoint } };
        }

        public GameObject gameObject { get; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector2 textureCoord;
    }

    public static class Physics
    {
        // The nearest enabled box collider that the ray crosses; textureCoord is where the hit lies
        // across the box in x and y, 0 to 1.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            var boxes = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>();
            foreach (var box in boxes.Where(b => b.enabled).ToList())
            {
                Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
                float near = 0, far = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                    if (Math.Abs(d) < 1e-7f)
                    {
                        if (o < lo || o > hi) far = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near >= nearest) continue;
                nearest = near;
                var p = ray.origin + ray.direction * near;
                hitInfo.transform = box.transform;
                hitInfo.textureCoord = new Vector2((p.x - min.x) / box.size.x, (p.y - min.y) / box.size.y);
            }
            return hitInfo.transform != null;
        }

        private static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public class Camera : Behaviour
    {
        // The camera on the active object tagged MainCamera.
        public static Camera main => GameObject.all.FirstOrDefault(g => g.activeInHierarchy && g.tag == "MainCamera")?.GetComponent<Camera>();

        // Orthographic, one unit a pixel around the screen's centre, along the camera's forward.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var offset = new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, 0);
            return new Ray(transform.position + transform.rotation * offset, transform.forward);
        }
    }
}
