// Stand-in for UnityEngine's scene graph: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform, RectTransform.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Destroy takes effect at the end of the frame (Engine.Step), as in the engine.
        public static void Destroy(Object o)
        {
            if (!Dead(o))
            {
                Engine.pending.Add(o);
            }
        }

        public static void DestroyImmediate(Object o)
        {
            if (!Dead(o))
            {
                o.Kill();
            }
        }

        internal virtual void Kill()
        {
            destroyed = true;
        }

        /// <summary>
        /// Empty here; in Unity it keeps the object alive when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        // A deep copy of a GameObject tree with its components' field values; references inside the tree point at the copies.
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // Other objects get a shallow MemberwiseClone, so a list or array field is shared
                // with the original; Unity's copy goes through serialization and gives the clone
                // its own lists and arrays.
                Object o = (Object)original.MemberwiseClone();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = go.Clone(null, map);
            copy.name = go.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            if (copy.activeInHierarchy)
            {
                Engine.Activate(copy, true);
            }
            return map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                // Every instance field is copied, serialized or not; Unity's Instantiate copies
                // only serialized fields and leaves the others at their initial values.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object m))
                    {
                        v = m;
                    }
                    else if (v is Events.UnityEventBase)
                    {
                        // An event comes out with no listeners here; Unity copies the serialized
                        // listeners of an event into the clone.
                        v = Activator.CreateInstance(v.GetType());
                    }
                    f.SetValue(to, v);
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // Made from a missing-art prefab: hands out blank children and components on request.
        internal bool placeholder;
        // A loaded prefab: not in the scene, never active in hierarchy.
        internal bool asset;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.roots.Add(transform);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        internal static GameObject Placeholder(string name, bool asset)
        {
            var go = new GameObject(name, typeof(RectTransform)) { placeholder = true, asset = asset };
            if (asset)
            {
                Engine.roots.Remove(go.transform);
            }
            return go;
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parentT == null ? !asset : transform.parentT.gameObject.activeInHierarchy);
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.Activate(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // A RequireComponent attribute on the type is not looked at here; Unity adds the
            // required components along with this one.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour m && activeInHierarchy)
            {
                m.Wake();
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m)
            {
                Engine.behaviours.Add(m);
            }
        }

        // Finds a component without making one (placeholders included).
        internal T Has<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            if (placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type))
            {
                return AddComponent(type);
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in t.gameObject.components)
            {
                if (c is T x)
                {
                    list.Add(x);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, includeInactive, list);
            }
        }

        // "/a/b/c": a is a root object (active), b/c a path below it.
        public static GameObject Find(string path)
        {
            // The first part must name a root object even when the path has no leading slash; in
            // Unity a bare name finds an active object at any depth.
            string[] parts = path.TrimStart('/').Split('/', 2);
            foreach (Transform root in Engine.roots)
            {
                if (root.gameObject.name == parts[0] && root.gameObject.activeInHierarchy)
                {
                    Transform t = parts.Length > 1 ? root.Find(parts[1]) : root;
                    return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
                }
            }
            return null;
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { placeholder = placeholder, activeSelf = activeSelf, tag = tag };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.CopyFrom(transform);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(go.transform, map);
            }
            return go;
        }

        internal override void Kill()
        {
            if (destroyed)
            {
                return;
            }
            transform.Siblings.Remove(transform);
            transform.parentT = null;
            KillTree();
        }

        void KillTree()
        {
            destroyed = transform.destroyed = true;
            foreach (Component c in components.ToArray())
            {
                c.Kill();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.KillTree();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        internal override void Kill()
        {
            // Destroying a Transform does nothing here; Unity refuses it and logs an error.
            if (this is Transform)
            {
                return;
            }
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy)
                {
                    m.Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;
    }

    // Messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit) are found by name, as the engine does.
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled)
            {
                Send("OnEnable");
            }
        }

        internal void Send(string message)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(this, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        internal override void Kill()
        {
            base.Kill();
            if (awoken)
            {
                if (enabled && gameObject.activeInHierarchy)
                {
                    Send("OnDisable");
                }
                Send("OnDestroy");
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal List<Transform> Siblings => parentT == null ? Engine.roots : parentT.children;

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localRotation = t.localRotation;
            localScale = t.localScale;
        }

        public Transform parent
        {
            get => parentT;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        // Parent composition kept simple: translation and scale (rotation is not applied to positions).
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = p - position, s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT)
            {
                return;
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            Siblings.Remove(this);
            parentT = p;
            if (p != null || !gameObject.asset)
            {
                Siblings.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != gameObject.activeInHierarchy)
            {
                Engine.Activate(gameObject, !was);
            }
        }

        public Transform GetChild(int index)
        {
            while (gameObject.placeholder && children.Count <= index)
            {
                NewChild(children.Count.ToString());
            }
            return children[index];
        }

        // Relative path "a/b/c"; inactive children are found too. Stand-in only, for the host's paths: "b[2]" is the
        // third child named b (Unity's Find cannot tell same-named siblings apart).
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string step in path.Split('/'))
            {
                string part = step;
                int index = 0;
                if (part.EndsWith("]") && part.IndexOf('[') > 0)
                {
                    index = int.Parse(part.Substring(part.IndexOf('[') + 1).TrimEnd(']'));
                    part = part.Substring(0, part.IndexOf('['));
                }
                List<Transform> same = t.children.FindAll(c => c.gameObject.name == part);
                Transform next = index < same.Count ? same[index] : null;
                if (next == null && t.gameObject.placeholder)
                {
                    next = t.NewChild(part);
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        internal Transform NewChild(string name)
        {
            Transform t = GameObject.Placeholder(name, false).transform;
            t.SetParent(this, false);
            return t;
        }

        public int GetSiblingIndex() => Siblings.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // There are no anchors in this stub, so anchoredPosition is the local position itself;
            // in Unity it is the pivot's position measured from the anchor reference point.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                pivot = r.pivot;
            }
        }
    }
}
