// Stand-in for Unity's built-in components and assets. They hold values and do no more, but for
// the few that the game's jobs rest on: Animation (which clip plays), NavMeshAgent (moves
// straight to its destination) and Physics.Raycast (box colliders from position and scale).
// No renderer, no physics solver, no audio, no path finding.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get { return Engine.FindAll<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        /// <summary>
        /// Only logs the object's name; Unity plays the clip.
        /// </summary>
        public void Play() { Debug.Log("Sound: " + name); }
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture;
        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { return floats.TryGetValue(property, out float v) ? v : 0; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        string current;

        public bool Play(string clip)
        {
            // Any clip name is accepted and Play always returns true; Unity returns false for a
            // clip the component does not have.
            if (!states.Any(s => s.name == clip)) states.Add(new AnimationState { name = clip });
            current = clip;
            return true;
        }
        /// <summary>
        /// Switches at once with no blend.
        /// </summary>
        public void CrossFade(string clip) { Play(clip); }
        /// <summary>
        /// Stays true until another clip plays; in Unity a clip that does not loop stops playing at
        /// its end.
        /// </summary>
        public bool IsPlaying(string clip) { return current == clip; }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        internal override void Cloned()
        {
            base.Cloned();
            states = new List<AnimationState>();
            current = null;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
        public bool useGravity = true;
        /// <summary>
        /// Does nothing: velocity changes only when a script sets it, and there is no gravity
        /// either.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque;
        /// <summary>
        /// Wheels never turn or touch the ground here: rpm is 0 and GetGroundHit always returns
        /// false.
        /// </summary>
        public float rpm { get { return 0; } }
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            return false;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = other.transform.position } };
        }
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
        /// <summary>
        /// Always zero, and the only contact point is the other object's position.
        /// </summary>
        public Vector3 impulse { get { return Vector3.zero; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest enabled collider whose box (position, size from scale) the ray meets within
        // maxDistance; as in Unity, a collider that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (GameObject go in Engine.objects)
            {
                Vector3 center = go.transform.position, half = go.transform.lossyScale / 2;
                if ((center - ray.origin).magnitude > best + half.magnitude) continue;
                float near = float.MinValue, far = float.MaxValue;
                bool inside = true, miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), h = System.Math.Abs(Axis(half, axis));
                    float lo = Axis(center, axis) - h, hi = Axis(center, axis) + h;
                    inside &= o >= lo && o <= hi;
                    if (d == 0) miss = o < lo || o > hi;
                    else
                    {
                        float t1 = (lo - o) / d, t2 = (hi - o) / d;
                        near = System.Math.Max(near, System.Math.Min(t1, t2));
                        far = System.Math.Min(far, System.Math.Max(t1, t2));
                    }
                }
                if (miss || inside || near > far || near < 0 || near > best || go.destroyed || !go.activeInHierarchy) continue;
                Collider c = go.GetComponents<Collider>().FirstOrDefault(x => x.enabled);
                if (c == null) continue;
                best = near;
                hit = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c };
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        public float speed = 3.5f, acceleration = 8;
        public Vector3 velocity;
        public int areaMask = -1;
        public bool updateRotation = true;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
        public float remainingDistance { get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0; } }

        void Update()
        {
            if (!destination.HasValue || remainingDistance == 0) return;
            Vector3 from = transform.position;
            transform.position = Vector3.MoveTowards(from, destination.Value, speed * Time.deltaTime);
            if (updateRotation) transform.LookAt(new Vector3(destination.Value.x, from.y, destination.Value.z));
        }
    }
}
