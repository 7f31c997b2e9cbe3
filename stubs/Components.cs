// Stand-in for Unity's built-in components: physics (Rigidbody, colliders, Physics.Linecast against
// boxes; no collision detection, the host sends the trigger and collision messages), Animator,
// NavMeshAgent (walks straight to its destination), Camera, renderers, materials and audio.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic, useGravity = true, freezeRotation;
        Vector3 force;

        public void AddForce(Vector3 f) => force += f;

        internal void Step(float dt)
        {
            // useGravity and freezeRotation are never read, so a non-kinematic body moves only
            // through AddForce, unlike Unity, which also applies gravity when useGravity is set.
            if (!isKinematic)
            {
                velocity += force / mass * dt;
                transform.position += velocity * dt;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class WheelCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active box on the mask's layers that the line from start to end crosses (axis-aligned).</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
        {
            hit = default;
            float best = float.MaxValue;
            var dir = end - start;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
                var c = box.transform.position + box.center;
                var half = Vector3.Scale(box.size, box.transform.localScale) / 2;
                // tMin starts at 0, so a line that starts inside a box hits it at distance 0,
                // unlike Unity, whose casts miss colliders they start inside; box rotation is
                // ignored too.
                float tMin = 0, tMax = 1;
                for (int a = 0; a < 3 && tMin <= tMax; a++)
                {
                    float s = a == 0 ? start.x : a == 1 ? start.y : start.z;
                    float d = a == 0 ? dir.x : a == 1 ? dir.y : dir.z;
                    float lo = (a == 0 ? c.x - half.x : a == 1 ? c.y - half.y : c.z - half.z);
                    float hi = (a == 0 ? c.x + half.x : a == 1 ? c.y + half.y : c.z + half.z);
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (s < lo || s > hi) tMax = -1;
                        continue;
                    }
                    float t1 = (lo - s) / d, t2 = (hi - s) / d;
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                }
                if (tMin > tMax || tMin * dir.magnitude >= best) continue;
                best = tMin * dir.magnitude;
                hit = new RaycastHit { distance = best };
            }
            return best < float.MaxValue;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = "";
        public bool applyRootMotion;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        /// <summary>
        /// The layer is ignored, and the state changes only through Play, unlike Unity, where the
        /// controller's transitions move it on as parameters change.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);

        /// <summary>For the host: the state the controller is in now.</summary>
        public void Play(string stateName) => state = stateName;
    }

    /// <summary>Walks its transform straight to the destination at its speed while enabled.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3 target;
        bool path;
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get => target;
            set { target = value; path = true; }
        }

        public bool SetDestination(Vector3 d)
        {
            destination = d;
            return true;
        }

        public bool hasPath => path && isActiveAndEnabled;
        public float remainingDistance => Vector3.Distance(transform.position, target);

        internal void Move(float dt)
        {
            velocity = Vector3.zero;
            if (!hasPath || dt <= 0 || remainingDistance <= stoppingDistance) return;
            var to = target - transform.position;
            var step = Math.Min(speed * dt, to.magnitude);
            transform.position += to.normalized * step;
            velocity = to.normalized * (step / dt);
        }

        void OnDisable()
        {
            path = false;
            velocity = Vector3.zero;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, orthographicSize = 5;
        public bool orthographic;
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] slots = { new Material() };

        /// <summary>A copy, as in Unity: assign the array back to change it.</summary>
        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, which clears it when a non-looping clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
