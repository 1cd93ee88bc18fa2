// A stand-in for the Unity engine, not the engine: objects, components and their messages, with
// only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        internal string objectName;

        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
        }

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies the whole GameObject hierarchy with its components. Fields that point inside the
        /// copied hierarchy point at the copies; the copy joins the scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, copies);
            foreach (KeyValuePair<Object, Object> c in copies)
                if (c.Key is Component)
                    CopyFields(c.Key, c.Value, copies);
            copy.transform.localPosition = source.transform.position;
            Engine.Join(copy);
            return (T)copies[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> copies)
        {
            // The copy keeps the source's name as it is, where Unity's Instantiate adds "(Clone)"
            // to it.
            GameObject g = new GameObject(source.objectName, false);
            g.active = source.active;
            copies[source] = g;
            foreach (Component c in source.components)
                copies[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copies).transform.SetParent(g.transform, false);
            return g;
        }

        /// <summary>
        /// Copies what Unity serializes: the public fields of a game component and all the fields
        /// of the engine's own, less those marked NonSerialized.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(to, CopyValue(f.GetValue(from), copies));
        }

        static object CopyValue(object v, Dictionary<Object, Object> copies)
        {
            if (v is Object o)
                return copies.TryGetValue(o, out Object c) ? c : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(CopyValue(a.GetValue(i), copies), i);
                return n;
            }
            // Serializable classes of the game (a Step, a TextLang) are copied, not shared.
            if (v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly)
            {
                object n = Activator.CreateInstance(v.GetType());
                CopyFields(v, n, copies);
                return n;
            }
            return v;
        }

        /// <summary>Done at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.destroys.Add((GameObject)obj); }

        /// <summary>
        /// The cast takes only a GameObject, so passing a Component throws InvalidCastException,
        /// where Unity destroys just that component; Destroy above casts the same way.
        /// </summary>
        public static void DestroyImmediate(Object obj) { Engine.Destroy((GameObject)obj); }

        /// <summary>The components of type T on active objects of the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are gathered, so FindObjectsOfType<GameObject>() gives an empty
            // array here, while Unity returns the GameObjects.
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, inScene;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            objectName = name;
            Attach(new Transform());
            if (inScene)
                Engine.Join(this);
        }

        public bool activeSelf { get { return active; } }

        internal bool live { get { return inScene && !destroyed && activeInHierarchy; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
        }

        /// <summary>A RectTransform takes the place of the Transform, as in Unity.</summary>
        internal Component Attach(Component c)
        {
            c.owner = this;
            if (c is Transform t)
            {
                Transform old = transform;
                transform = t;
                if (old is null)
                    components.Insert(0, t);
                else
                {
                    components[0] = t;
                    t.localPosition = old.localPosition;
                    t.localScale = old.localScale;
                    t.children = old.children;
                    t.children.ForEach(child => child.parentTransform = t);
                    t.parentTransform = old.parentTransform;
                    if (!(t.parentTransform is null))
                        t.parentTransform.children[t.parentTransform.children.IndexOf(old)] = t;
                }
            }
            else
                components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        /// <summary>Depth first, this object first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Tree())
                    yield return g;
        }

        /// <summary>Calls the method of that name on each script of an active object.</summary>
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                    received |= Engine.Send(b, methodName);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parentTransform)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Engine.Refresh(owner); }
        }
    }

    /// <summary>
    /// Its messages (Awake, OnEnable, Start, Update, OnDisable, OnApplicationQuit) are called by
    /// name, whatever their access, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, live;

        /// <summary>
        /// Writes straight to standard output; in Unity print goes through Debug.Log.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }
    }
}
