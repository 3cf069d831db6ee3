// Stand-in for the game engine's running part (the host that loads a game's scripts): the objects of
// the loaded scene, the frame (Awake, Start, Update, scaled time, due Invokes and coroutines), the
// trigger and collision messages a physics step would send, a held key, and scene loads carried out
// at the frame's end through the builders registered with AddScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Length of one frame, in unscaled seconds.</summary>
        const float Step = 0.02f;

        public static KeyCode HeldKey = KeyCode.None;
        /// <summary>The key held during the last frame's Updates, so a press counts once.</summary>
        internal static KeyCode heldBefore = KeyCode.None;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitCalled;
        public static readonly List<string> Log = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Timed> timers = new List<Timed>();
        static bool building;
        internal static string pendingLevel;

        class Timed
        {
            public MonoBehaviour owner;
            public float due;
            public string method;
            public IEnumerator routine;
        }

        /// <summary>Registers the builder of a scene; the order of registration gives the scene indexes.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static string SceneName(int index) { return scenes[index].Key; }

        /// <summary>Starts over as a fresh install: no objects, no saved values, nothing recorded.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            timers.Clear();
            pendingLevel = null;
            PlayerPrefs.ints.Clear();
            Time.time = 0;
            Time.timeScale = 1f;
            Application.loadedLevel = -1;
            Application.loadedLevelName = null;
            HeldKey = heldBefore = KeyCode.None;
            OpenedUrls.Clear();
            QuitCalled = false;
            Log.Clear();
            Advertisements.Advertisement.Reset();
            Purchasing.UnityPurchasing.Reset();
            ChartboostSDK.Chartboost.Asked.Clear();
            StartApp.StartAppWrapper.Asked.Clear();
            GoogleMobileAdsDemoScript.Shown = 0;
        }

        /// <summary>Plays one frame: pending Starts, Updates, then due Invokes and coroutines, then a scene load.</summary>
        public static void Frame()
        {
            // Every frame lasts a fixed 0.02 unscaled seconds here, whatever the real time taken;
            // in the engine, frame length follows the clock.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b) && b.started) Call(b, "Update");
            heldBefore = HeldKey;
            foreach (Timed t in timers.ToArray())
            {
                if (t.due > Time.time || !timers.Contains(t)) continue;
                timers.Remove(t);
                if (t.owner.destroyed) continue;
                if (t.routine != null) Resume(t.owner, t.routine);
                else if (!Call(t.owner, t.method))
                    Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
            }
            if (pendingLevel != null) LoadNow();
        }

        /// <summary>Plays frames for the given unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / Step - 0.001f); i > 0; i--) Frame();
        }

        public static void TriggerEnter(GameObject body, GameObject other) { Contact(body, other, "OnTriggerEnter", null); }
        public static void TriggerStay(GameObject body, GameObject other) { Contact(body, other, "OnTriggerStay", null); }
        public static void TriggerExit(GameObject body, GameObject other) { Contact(body, other, "OnTriggerExit", null); }
        public static void CollisionEnter(GameObject body, GameObject other) { Contact(body, other, "OnCollisionEnter", new Collision(other)); }

        // A contact happens only between active objects, and only with an enabled collider.
        static void Contact(GameObject body, GameObject other, string message, object argument)
        {
            Collider collider = other.GetComponent<Collider>();
            if (!body.activeInHierarchy || !other.activeInHierarchy || collider == null || !collider.enabled) return;
            foreach (Component c in body.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, message, argument ?? collider);
        }

        internal static void Add(GameObject go) { objects.Add(go); }

        internal static void Awaken(GameObject go)
        {
            if (building) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        /// <summary>
        /// Destruction here happens at once; the engine's Object.Destroy waits until after the
        /// current Update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
            }
            else ((Component)obj).gameObject.components.Remove((Component)obj);
            obj.destroyed = true;
        }

        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            timers.Add(new Timed { owner = owner, due = Time.time + time, method = method });
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) { Resume(owner, routine); }

        // Runs a coroutine to its next yield: a WaitForSeconds waits in scaled time, anything else a frame.
        static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            timers.Add(new Timed { owner = owner, due = Time.time + (wait == null ? 0 : wait.seconds), routine = routine });
        }

        static void LoadNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept) Destroy(go);
            timers.RemoveAll(t => t.owner.destroyed);
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.destroyed) Awaken(go);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static bool Call(MonoBehaviour b, string method, object argument = null)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }
    }
}
