// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform. Lifecycle messages reach the scripts through Engine, the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame in which the delay runs out.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Engine.destroys.Add((obj, Engine.now + t));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast makes a Component argument throw, while Unity accepts a component, clones
            // its whole object and returns the matching component of the copy.
            var source = (GameObject)original;
            var copy = Engine.Copy(source, null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(source.activeSelf);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Components of active objects, in the order the objects were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activation(this, !was);
        }

        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// The name is matched whole; Unity treats a name containing a slash as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// Any tag is accepted, and one that no object carries gives null here, while Unity throws
        /// for a tag not defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string t) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == t);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) Engine.behaviours.Add(b);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (c is Behaviour b && !Engine.building && activeInHierarchy) Engine.Wake(b);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Searches this object, then its children depth first; inactive children only when asked.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            // The object's own component is returned even when the object itself is inactive,
            // while Unity, unless includeInactive is set, returns components only from active
            // objects.
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = includeInactive || child.gameObject.activeInHierarchy ? child.gameObject.GetComponentInChildren<T>(includeInactive) : default;
                if (found != null) return found;
            }
            return default;
        }

        public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);

        /// <summary>Calls the method on every script of this object; inactive objects get no messages.</summary>
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                    received |= Engine.Call(c, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method by name after the delay, in scaled time.</summary>
        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Invocation(this, method, Engine.now + time, 0));
        public void InvokeRepeating(string method, float time, float rate) => Engine.invokes.Add(new Engine.Invocation(this, method, Engine.now + time, rate));
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == method);
        public bool IsInvoking(string method) => Engine.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method == method);

        /// <summary>Runs at once to the first yield, then on with the frame loop.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Activity is not checked, so a coroutine starts even on an inactive object, where
            // Unity logs an error and starts nothing; no Coroutine handle is returned either.
            var r = new Engine.Routine { owner = this, body = routine };
            if (Engine.Step(r)) Engine.routines.Add(r);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        Vector3 TransformPoint(Vector3 p)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Transform GetChild(int index) => children[index];

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>Keeps the world position and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            // Only world position and rotation are kept; localScale is left unchanged, while Unity
            // also adjusts the local scale so the world scale stays the same.
            var p = position;
            var r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
    }
}
