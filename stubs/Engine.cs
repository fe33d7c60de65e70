// Stand-in for the Unity engine's player loop (UnityEngine) and scene loading
// (UnityEngine.SceneManagement): messages by name, frames at a fixed step, coroutines, Instantiate
// and Destroy. The host builds scenes through loaders and calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static int frame;
        /// <summary>The objects of the loaded scene; prefabs stay out of it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public IEnumerator body;
            public int frame;
            public float at;
        }

        internal static void Register(GameObject g)
        {
            g.inScene = true;
            objects.Add(g);
        }

        /// <summary>Takes the object and its children out of the scene: nothing runs on them.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var o in Tree(g, false))
            {
                o.inScene = false;
                objects.Remove(o);
            }
            return g;
        }

        /// <summary>The object and its children; with activeOnly, only those whose own flag is on.</summary>
        static List<GameObject> Tree(GameObject g, bool activeOnly, List<GameObject> list = null)
        {
            list = list ?? new List<GameObject>();
            list.Add(g);
            foreach (var child in g.transform.children)
            {
                if (!activeOnly || child.gameObject.active)
                {
                    Tree(child.gameObject, activeOnly, list);
                }
            }
            return list;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                        {
                            found = m;
                        }
                    }
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>Calls the message on the behaviour if it has it, with or without its parameter.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            if (loading || !c.gameObject.inScene || !(c is MonoBehaviour))
            {
                return;
            }
            var m = Method(c.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Sends the message to every enabled behaviour of an active object.</summary>
        public static void SendAll(GameObject g, string message, object arg = null)
        {
            foreach (var c in g.components.ToArray())
            {
                if (c is MonoBehaviour b && Live(b))
                {
                    Send(b, message, arg);
                }
            }
        }

        static bool Live(Behaviour b) => b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b);

        static List<MonoBehaviour> Behaviours(bool enabledOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in objects)
            {
                if (g.activeInHierarchy)
                {
                    foreach (var c in g.components)
                    {
                        if (c is MonoBehaviour b && (b.enabled || !enabledOnly))
                        {
                            list.Add(b);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>OnEnable or OnDisable for the behaviours that the change of activity reaches.</summary>
        internal static void Activate(GameObject g, bool on)
        {
            foreach (var o in Tree(g, true))
            {
                foreach (var c in o.components.ToArray())
                {
                    if (c is MonoBehaviour b)
                    {
                        if (!on)
                        {
                            b.routines.Clear();
                        }
                        if (b.enabled)
                        {
                            Send(b, on ? "OnEnable" : "OnDisable");
                        }
                    }
                }
            }
        }

        /// <summary>FixedUpdate, the physics step, Update (each after Start for the behaviours not
        /// yet started), coroutines, OnGUI, deferred Destroy, then a scene load that a script asked
        /// for.</summary>
        public static void Frame()
        {
            frame++;
            // One FixedUpdate runs per frame at the fixed step, whereas Unity may run none or
            // several per frame.
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            foreach (var b in Behaviours(false))
            {
                foreach (var r in b.routines.ToArray())
                {
                    if (r.frame < frame && Time.time >= r.at - 0.0001f && b.routines.Contains(r) && b.gameObject.activeInHierarchy && !Resume(r))
                    {
                        b.routines.Remove(r);
                    }
                }
            }
            GUI.labels.Clear();
            Each("OnGUI");
            // A destroyed object is only deactivated and taken out of the scene, and a destroyed
            // component is only dropped from its object; unlike Unity, no OnDestroy is sent.
            foreach (var o in destroyed.ToArray())
            {
                if (o is GameObject g)
                {
                    g.SetActive(false);
                    g.transform.parent = null;
                    Prefab(g);
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                }
            }
            destroyed.Clear();
            Input.held.Clear();
            Input.touches = new Touch[0];
            SceneManager.Flush();
        }

        /// <summary>Start for the behaviours not yet started, then the message to the started ones.</summary>
        static void Each(string message)
        {
            foreach (var b in Behaviours(true))
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in Behaviours(true))
            {
                if (b.started && Live(b))
                {
                    Send(b, message);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour b, string name)
        {
            var r = new Routine { body = (IEnumerator)Method(b.GetType(), name).Invoke(b, null) };
            if (Resume(r))
            {
                b.routines.Add(r);
            }
        }

        /// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
        static bool Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                return false;
            }
            r.frame = frame;
            // Only WaitForSeconds waits for time; any other yielded value, a nested IEnumerator or
            // Coroutine included, resumes on the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            r.at = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void Load(string name, Action loader)
        {
            foreach (var b in Behaviours(true))
            {
                // Unloading sends only OnDisable; unlike Unity, no OnDestroy reaches the old
                // scene's behaviours.
                Send(b, "OnDisable");
            }
            foreach (var g in objects)
            {
                g.inScene = false;
            }
            objects.Clear();
            destroyed.Clear();
            Physics2D.contacts.Clear();
            loading = true;
            try
            {
                loader();
            }
            finally
            {
                loading = false;
            }
            foreach (var b in Behaviours(true))
            {
                Send(b, "OnEnable");
            }
            foreach (var b in Behaviours(true))
            {
                // OnLevelWasLoaded always receives 0 here, whereas Unity passes the loaded scene's
                // build index.
                Send(b, "OnLevelWasLoaded", 0);
            }
        }

        internal static T Clone<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original is Component c ? c.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, null, map);
            foreach (var o in map.Values)
            {
                for (var t = o.GetType(); o is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out var mapped))
                        {
                            f.SetValue(o, mapped);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.active && !loading)
            {
                Activate(copy, true);
            }
            return (T)map[original];
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? g.name + "(Clone)" : g.name) { tag = g.tag, layer = g.layer, active = g.active };
            copy.transform.position = g.transform.position;
            copy.transform.localScale = g.transform.localScale;
            copy.transform.parent = parent;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (var c in g.components)
            {
                if (!(c is Transform))
                {
                    var k = c.CloneFor(copy);
                    copy.components.Add(k);
                    map[c] = k;
                }
            }
            foreach (var child in g.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's part: each scene's loader, which builds it.</summary>
        public static readonly Dictionary<string, Action> loaders = new Dictionary<string, Action>();
        static string pending;

        /// <summary>As in Unity, the load completes at the end of the frame; the host calls Flush.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static void Flush()
        {
            var name = pending;
            pending = null;
            if (name != null)
            {
                // A scene name with no registered loader throws KeyNotFoundException here, whereas
                // Unity logs an error and loads nothing.
                Engine.Load(name, loaders[name]);
            }
        }
    }
}
