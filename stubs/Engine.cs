// Stand-in for the Unity player loop, with the small host API that the example and the tests use to
// build a scene in code, activate it, run frames and reset everything between runs. Also Time and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Engine
    {
        internal class Invocation
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public double due;
            public readonly float rate;
            public Invocation(MonoBehaviour owner, string method, double due, float rate)
            {
                this.owner = owner; this.method = method; this.due = due; this.rate = rate;
            }
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static readonly List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static double now;
        internal static bool building = true;
        static double fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every scene that Application loaded, in order.</summary>
        public static readonly List<string> Scenes = new List<string>();
        public static int frameCount { get; private set; }

        /// <summary>Clears objects, time, prefs and input, and starts building a new scene.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear();
            destroys.Clear(); tweens.Clear(); loads.Clear(); Scenes.Clear();
            now = fixedTime = 0; frameCount = 0; building = true;
            Time.timeScale = 1; Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
            Application.Reset();
            AudioListener.volume = 1;
            // A fixed seed makes every run draw the same numbers, unlike Unity, which seeds Random
            // differently on each launch.
            Random.rng = new System.Random(1);
            Language.Reset();
            iTween.fade = 0;
            EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
        }

        /// <summary>Ends building: Awake and OnEnable run for every active object made so far.</summary>
        public static void Activate()
        {
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) Activation(g, true);
        }

        /// <summary>
        /// Gives the null fields of a component that a scene would assign blank placeholders: engine
        /// objects get new ones, arrays are empty, and the game's own scripts are left to the caller.
        /// </summary>
        public static void Fill(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                var t = f.FieldType;
                object blank = null;
                if (t.IsArray) blank = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.Assembly != typeof(Engine).Assembly) continue;
                else if (t == typeof(GameObject)) blank = new GameObject(f.Name);
                else if (t == typeof(Transform)) blank = new GameObject(f.Name).transform;
                else if (typeof(Component).IsAssignableFrom(t)) blank = new GameObject(f.Name).AddComponent(t);
                else if (typeof(Object).IsAssignableFrom(t)) blank = Activator.CreateInstance(t);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        /// <summary>Runs frames of the given length until the given time has passed.</summary>
        public static void Run(float seconds, float frame = 1f / 60)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate and physics steps, Update, agents, tweens, due
        /// Invokes and coroutines, LateUpdate, background loads, then pending destroys.
        /// </summary>
        public static void Frame(float length = 1f / 60)
        {
            if (building) Activate();
            frameCount++;
            float dt = length * Time.timeScale;
            now += dt;
            Starts();
            Time.deltaTime = Time.fixedDeltaTime;
            // Catch-up steps are not capped: a long frame runs every fixed step it covers, unlike
            // Unity, which limits them by Time.maximumDeltaTime.
            while (fixedTime + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Each("FixedUpdate");
                foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Each("Update");
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>()) agent.Move(dt);
            foreach (var tween in tweens.ToArray())
                if (tween.Step(dt)) tweens.Remove(tween);
            foreach (var i in invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            foreach (var r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                // Any yielded value other than WaitForSeconds or AsyncOperation resumes on the
                // next frame, including a nested coroutine or WaitForEndOfFrame, unlike Unity,
                // which waits for the nested coroutine to finish.
                bool ready = r.body.Current switch
                {
                    WaitForSeconds _ => now + 1e-6 >= r.until,
                    AsyncOperation op => op.isDone,
                    _ => frameCount > r.frame,
                };
                if (ready && !Step(r)) routines.Remove(r);
            }
            Each("LateUpdate");
            foreach (var op in loads.ToArray()) op.Advance();
            foreach (var d in destroys.Where(d => d.at <= now + 1e-6).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        static void Starts()
        {
            for (var due = Due(); due.Length > 0; due = Due())
                foreach (var b in due)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static Behaviour[] Due() => behaviours.Where(b => b.live && !b.started).ToArray();

        static void Each(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started && !b.destroyed) Call(b, message);
        }

        internal static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frameCount;
            if (r.body.Current is WaitForSeconds w) r.until = now + w.seconds;
            return true;
        }

        /// <summary>Calls a method by name, public or not, passing the value where it takes one.</summary>
        internal static bool Call(object target, string name, object value = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        /// <summary>An object went active or inactive in the hierarchy: Awake, OnEnable or OnDisable below it.</summary>
        internal static void Activation(GameObject g, bool on)
        {
            // While building, Awake and OnEnable wait for Activate, unlike Unity, which calls them
            // as soon as a component is added to an active object.
            if (building) return;
            if (on && !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<Behaviour>().ToArray())
            {
                if (on) Wake(b);
                else Sleep(b);
            }
            foreach (var child in g.transform.children.ToArray()) Activation(child.gameObject, on);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Call(b, "OnDisable");
        }

        internal static void Refresh(Behaviour b)
        {
            if (building || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else Sleep(b);
        }

        /// <summary>
        /// OnDestroy is never sent, neither here nor in Remove, unlike Unity, which sends it to
        /// destroyed scripts that have awoken.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is Behaviour b) { Sleep(b); behaviours.Remove(b); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var g = (GameObject)o;
            g.SetActive(false);
            g.transform.parent = null;
            Remove(g);
        }

        static void Remove(GameObject g)
        {
            foreach (var child in g.transform.children.ToArray()) Remove(child.gameObject);
            g.destroyed = true;
            objects.Remove(g);
            foreach (var c in g.components)
            {
                c.destroyed = true;
                if (c is Behaviour b) behaviours.Remove(b);
            }
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(false);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                // Field values are copied as they are, so references into the source's own
                // hierarchy still point at the source and arrays stay shared, unlike Unity's
                // Instantiate, which remaps such references to the clones and copies serialized
                // arrays.
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    if (f.DeclaringType != typeof(Behaviour) && f.DeclaringType != typeof(Object)) f.SetValue(clone, f.GetValue(c));
                copy.Attach(clone);
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, copy.transform).SetActive(child.gameObject.activeSelf);
            return copy;
        }
    }
}
