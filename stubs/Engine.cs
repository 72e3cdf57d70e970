// The stand-in's player loop, in place of the Unity engine's: scenes that the host builds and registers, the
// frame (Start, Update, coroutines, delayed destroys, scene loads), clones, and the input and contacts that
// the host reports (no physics engine runs here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string PrefsFile;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool fingerDown, fingerUp;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string pendingScene;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public Func<bool> ready;
        }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static double now;

        public static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        // Destroys the scene's objects and builds the named one; static fields stay.
        public static void LoadScene(string name)
        {
            objects.ToList().ForEach(Kill);
            routines.Clear();
            doomed.Clear();
            pendingScene = null;
            Console.WriteLine("Scene " + name);
            Scenes[name]();
            // Awake goes to every behaviour of the new scene, on inactive objects too, unlike
            // Unity, which holds Awake until an object is first active.
            Components<MonoBehaviour>(objects).ForEach(Awake);
        }

        public static void Frame()
        {
            now += Time.deltaTime;
            List<MonoBehaviour> live = Components<MonoBehaviour>(Active());
            foreach (MonoBehaviour b in live.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                // A Start that returns an IEnumerator is only called here, so none of its body
                // runs, unlike Unity, which runs such a Start as a coroutine.
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.started && Runs(b)))
                Send(b, "Update");
            // A coroutine started during this frame's Start or Update is stepped again here if its
            // yield was not a WaitForSeconds or WWW, so a yield of null passes within the same
            // frame, unlike Unity, where it waits for the next one.
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed)
                    routines.Remove(r);
                else if (r.ready())
                    Step(r);
            }
            foreach (var d in doomed.Where(d => d.due <= now + 1e-6).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            fingerUp = false;
            keys.Clear();
            if (pendingScene != null)
                LoadScene(pendingScene);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Frame();
        }

        public static void Press(Vector2 screenPoint)
        {
            Input.mousePosition = screenPoint;
            PointerEventData e = new PointerEventData { position = screenPoint };
            foreach (Component c in Components<Component>(Active()))
            {
                // Every active handler hears the press, wherever it is, unlike Unity, which sends
                // it only to the object under the pointer; while the finger is down, further
                // presses go to every drag handler.
                if (!fingerDown && c is IPointerDownHandler down)
                    down.OnPointerDown(e);
                else if (fingerDown && c is IDragHandler drag)
                    drag.OnDrag(e);
            }
            fingerDown = true;
        }

        public static void Lift()
        {
            fingerDown = false;
            fingerUp = true;
            PointerEventData e = new PointerEventData { position = Input.mousePosition };
            foreach (IPointerUpHandler up in Components<IPointerUpHandler>(Active()))
                up.OnPointerUp(e);
        }

        public static void Key(KeyCode key) => keys.Add(key);

        // Both objects hear of it: as a trigger if either collider is one, else as a collision.
        public static void Contact(GameObject a, GameObject b, bool touching)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = ca.isTrigger || cb.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + (touching ? "Enter2D" : "Exit2D");
            Array.ForEach(a.GetComponents<MonoBehaviour>(), m => Send(m, message, trigger ? cb : new Collision2D(cb)));
            Array.ForEach(b.GetComponents<MonoBehaviour>(), m => Send(m, message, trigger ? ca : new Collision2D(ca)));
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, now + t));

        static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                g.transform.children.Select(t => t.gameObject).ToList().ForEach(Kill);
                g.transform.parent = null;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        // Clones the object with its children and components; references inside it lead to their clones.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object to))
                            f.SetValue(c, to);
            Components<MonoBehaviour>(map.Values.OfType<GameObject>()).ForEach(Awake);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.angle = original.transform.angle;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour m)
                    m.awoken = m.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        // Runs a coroutine to its next yield: WaitForSeconds counts game time, a WWW waits for its download.
        static void Step(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                {
                    routines.Remove(r);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e);
                routines.Remove(r);
                return;
            }
            double until = now + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            r.ready = r.steps.Current is WWW www ? () => www.isDone : () => now >= until - 1e-6;
        }

        internal static List<T> Components<T>(IEnumerable<GameObject> gameObjects) => gameObjects.SelectMany(g => g.components).OfType<T>().ToList();

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken)
                return;
            b.awoken = true;
            Send(b, "Awake");
        }

        // Messages are the behaviour's own methods, private ones too, found by name.
        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Error: " + e.InnerException);
            }
        }
    }
}
