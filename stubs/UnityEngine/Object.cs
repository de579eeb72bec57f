// A stand-in for the Unity engine: objects, components and the scripts' messages, run by Engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

    /// <summary>
    /// Objects, components, transforms and the scripts' messages, found by reflection and run by
    /// Engine.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>
    /// Unlike Unity's Object, this class does not overload ==, so a destroyed object does not
    /// compare equal to null.
    /// </summary>
    public class Object {
        public string name;
        internal bool destroyed;

        internal Object Clone () => (Object) MemberwiseClone ();

        public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<Object, Object> ();
            GameObject copy = original.Copy (map, null);
            copy.name = original.name + "(Clone)";
            // Fields that pointed into the original point at the copy's own parts.
            foreach (Object made in map.Values) {
                for (Type t = made.GetType (); t != typeof (Object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue (made) is Object o && map.TryGetValue (o, out Object mine)) {
                            f.SetValue (made, mine);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awake ();
            return copy;
        }

        public static void Destroy (Object obj) {
            if (obj != null) {
                Engine.doomed.Add (obj);
            }
        }

        public static void DestroyImmediate (Object obj) {
            if (obj is GameObject g) {
                g.Remove ();
            }
            else if (obj is Component c) {
                c.gameObject.components.Remove (c);
                c.destroyed = true;
            }
        }

        /// <summary>
        /// Unity keeps only root objects with DontDestroyOnLoad and warns otherwise; this stub
        /// marks any object as kept.
        /// </summary>
        public static void DontDestroyOnLoad (Object obj) {
            (obj as GameObject ?? ((Component) obj).gameObject).kept = true;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component> ();
        public Transform transform;

        public GameObject (string name) {
            this.name = name;
            transform = AddComponent<Transform> ();
            Engine.objects.Add (this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable or OnDisable, and Awake on first
        /// activation.
        /// </summary>
        public void SetActive (bool value) {
            activeSelf = value;
        }

        public T GetComponent<T> () where T : Component {
            foreach (Component c in components) {
                if (c is T found) {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T> () where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add (c);
            if (!Engine.loading && Engine.objects.Contains (this)) {
                Engine.Awake ();
            }
            return c;
        }

        /// <summary>Calls the method of that name, private too, on each component; the host delivers contacts and clicks with it.</summary>
        public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            bool received = false;
            foreach (Component c in components.ToArray ()) {
                received |= c is MonoBehaviour b && b.Call (methodName, value);
            }
            // Unity logs an error when no receiver is found; this stub throws instead.
            if (!received && options == SendMessageOptions.RequireReceiver) {
                throw new MissingMethodException ("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        internal GameObject Copy (Dictionary<Object, Object> map, Transform parent) {
            var copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components) {
                if (c is Transform) {
                    continue;
                }
                var mine = (Component) c.Clone ();
                mine.Copied ();
                copy.components.Add (mine);
                map[c] = mine;
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Copy (map, copy.transform);
            }
            return copy;
        }

        internal void Remove () {
            foreach (Transform child in transform.children.ToArray ()) {
                child.gameObject.Remove ();
            }
            transform.parent = null;
            destroyed = true;
            Engine.objects.Remove (this);
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

        internal virtual void Copied () { }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3 (1, 1, 1);
        Quaternion _rotation = Quaternion.identity;
        Transform _parent;
        internal List<Transform> children = new List<Transform> ();

        public Transform parent {
            get => _parent;
            set {
                Vector3 kept = position;
                _parent?.children.Remove (this);
                _parent = value;
                _parent?.children.Add (this);
                position = kept;
            }
        }

        /// <summary>
        /// The world position here is the parent's position plus the local one. Unity also applies
        /// the parents' rotation and scale.
        /// </summary>
        public Vector3 position {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>Stored normalized; an all-zero quaternion is no rotation: it is reported and the old rotation stays.</summary>
        public Quaternion rotation {
            get => _rotation;
            set {
                float n = MathF.Sqrt (value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                if (n == 0) {
                    Console.WriteLine ("error: an all-zero quaternion is not a rotation; " + gameObject.name + " keeps its rotation");
                    return;
                }
                _rotation = new Quaternion (value.x / n, value.y / n, value.z / n, value.w / n);
            }
        }

        public Transform GetChild (int index) => children[index];

        public void Rotate (Vector3 eulers) {
            rotation = _rotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
        }

        internal override void Copied () {
            children = new List<Transform> ();
        }
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;
        List<Invocation> invocations = new List<Invocation> ();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

        class Invocation {
            public string method;
            public double next;
            public float rate;
        }

        internal bool running => !destroyed && !gameObject.destroyed && gameObject.activeInHierarchy;

        /// <summary>Calls a message of this script by name, private too; false when it has none.</summary>
        internal bool Call (string name, object value = null) {
            Type type = GetType ();
            if (!methods.TryGetValue ((type, name), out MethodInfo m)) {
                m = methods[(type, name)] = type.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m == null) {
                return false;
            }
            object[] args = m.GetParameters ().Length == 0 ? null : new[] { value };
            m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        public void InvokeRepeating (string methodName, float time, float repeatRate) {
            invocations.Add (new Invocation { method = methodName, next = Engine.time + time, rate = repeatRate });
        }

        public void CancelInvoke (string methodName) {
            invocations.RemoveAll (i => i.method == methodName);
        }

        internal void RunInvocations () {
            foreach (Invocation i in invocations.ToArray ()) {
                if (running && invocations.Contains (i) && i.next <= Engine.time + 1e-6) {
                    i.next += i.rate;
                    Call (i.method);
                }
            }
        }

        public static void print (object message) {
            Console.WriteLine (message);
        }

        internal override void Copied () {
            awoken = started = false;
            invocations = new List<Invocation> ();
        }
    }
}
