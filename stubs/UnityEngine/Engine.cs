// A stand-in for the Unity engine, not the engine: the host's part. It keeps one scene, runs its
// frames, presses the mouse or the back key for the next frame, and quits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroys = new List<GameObject>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Start where due, then Update, then the clips' time, then the deferred destroys.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
            MonoBehaviour[] live = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToArray();
            foreach (MonoBehaviour b in live)
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (b.live)
                    Send(b, "Update");
            foreach (Animator a in Object.FindObjectsOfType<Animator>())
                if (a.enabled)
                    a.time += deltaTime;
            Input.mouseUp = Input.escape = false;
            foreach (GameObject g in destroys.ToArray())
                Destroy(g);
            destroys.Clear();
        }

        /// <summary>The mouse button goes up at that screen point in the next frame.</summary>
        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.mouseUp = true;
        }

        /// <summary>The back key is pressed in the next frame.</summary>
        public static void Back() { Input.escape = true; }

        /// <summary>OnApplicationQuit to every active object, then the prefs saved.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>An empty scene and no prefabs, as at a new start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent is null).ToArray())
                Destroy(g);
            destroys.Clear();
            Resources.assets.Clear();
            PlayerPrefs.Forget();
            Input.mouseUp = Input.escape = false;
        }

        internal static void Join(GameObject root)
        {
            foreach (GameObject g in root.Tree())
                if (!g.inScene)
                {
                    g.inScene = true;
                    objects.Add(g);
                }
            Refresh(root);
        }

        internal static void Leave(GameObject root)
        {
            foreach (GameObject g in root.Tree())
            {
                g.inScene = false;
                objects.Remove(g);
            }
        }

        internal static void Destroy(GameObject root)
        {
            if (root.destroyed)
                return;
            GameObject[] tree = root.Tree().ToArray();
            foreach (GameObject g in tree)
                g.destroyed = true;
            Refresh(root);
            root.transform.parentTransform?.children.Remove(root.transform);
            foreach (GameObject g in tree)
            {
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
        }

        /// <summary>
        /// Awake and OnEnable for the scripts that have become active in the scene, OnDisable for
        /// those that have stopped being active.
        /// </summary>
        internal static void Refresh(GameObject root)
        {
            foreach (GameObject g in root.Tree().ToArray())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (g.live && !b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    bool active = b.enabled && g.live;
                    if (active != b.live)
                    {
                        b.live = active;
                        Send(b, active ? "OnEnable" : "OnDisable");
                    }
                }
        }

        /// <summary>Calls the most derived method of that name with no parameters, if there is one.</summary>
        internal static bool Send(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(b.GetType(), name)] = m;
            }
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            return m != null;
        }
    }
}
