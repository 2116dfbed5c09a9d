// Stand-in for the Unity engine: the host's frame loop, time and keyboard. Engine is what Unity's
// player does: it holds the scene, runs the script messages in Unity's order and steps the physics.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        public static void Reset()
        {
            scene.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            InputAction.enabledActions.Clear();
            Time.frameCount = 0;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Input.SetKeys();
            Input.SetKeys();
        }

        public static void Prefab(GameObject root)
        {
            scene.Remove(root);
            foreach (Transform child in root.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        public static void Frame(params string[] keysHeld)
        {
            Time.frameCount++;
            Awaken(Scripts(false));
            Input.SetKeys(keysHeld);
            List<MonoBehaviour> starting;
            do
            {
                starting = Scripts(true).FindAll(script => !script.started);
                foreach (MonoBehaviour script in starting)
                {
                    if (Runs(script))
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
                }
            }
            while (starting.Count > 0);
            InputAction.Fire();
            // Here exactly one FixedUpdate and one physics step run per frame; Unity runs zero or
            // several per frame, as elapsed time requires.
            Run("FixedUpdate");
            Physics.Step();
            Run("Update");
            RunDue();
            Run("LateUpdate");
            foreach ((Object obj, float due) in destroys.ToArray())
            {
                if (due <= Time.time + 0.0001f)
                {
                    destroys.Remove((obj, due));
                    DestroyNow(obj);
                }
            }
        }

        // Awake then OnEnable for the active scripts among these objects that have not had them.
        internal static void Awaken(IEnumerable<Object> objects)
        {
            foreach (Object obj in objects)
            {
                if (obj is MonoBehaviour script && !script.awoken && Runs(script))
                {
                    script.awoken = true;
                    Call(script, "Awake");
                    Call(script, "OnEnable");
                }
            }
        }

        static List<MonoBehaviour> Scripts(bool awoken)
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour script && script.awoken == awoken && Runs(script))
                    {
                        scripts.Add(script);
                    }
                }
            }
            return scripts;
        }

        static bool Runs(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        static void Run(string message)
        {
            foreach (MonoBehaviour script in Scripts(true))
            {
                if (script.started && Runs(script))
                {
                    Call(script, message);
                }
            }
        }

        static void RunDue()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.due <= Time.time + 0.0001f && coroutines.Remove(coroutine))
                {
                    Resume(coroutine);
                }
            }
            foreach ((MonoBehaviour owner, string method, float due) in invokes.ToArray())
            {
                if (due <= Time.time + 0.0001f && invokes.Remove((owner, method, due)))
                {
                    Call(owner, method);
                }
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + coroutine.owner.GetType().Name + ")");
                return;
            }
            // Any yield other than WaitForSeconds waits 0.01 s here, resuming in the next frame's
            // coroutine pass; Unity resumes WaitForFixedUpdate and WaitForEndOfFrame at their own
            // points.
            float wait = coroutine.routine.Current is WaitForSeconds w ? w.seconds : 0.01f;
            coroutine.due = Time.time + wait;
            coroutines.Add(coroutine);
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour script && script.started && Runs(script))
                {
                    Call(script, message, arg);
                }
            }
        }

        static void Call(MonoBehaviour script, string message, object arg = null)
        {
            System.Type type = script.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + message + ")");
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go.components.ToArray())
                {
                    DestroyNow(component);
                }
                go.destroyed = true;
                go.transform.parent = null;
                scene.Remove(go);
                return;
            }
            var part = (Component)obj;
            if (part is MonoBehaviour script)
            {
                if (script.awoken && Runs(script))
                {
                    // Only OnDisable is sent on destroy here; Unity also sends OnDestroy.
                    Call(script, "OnDisable");
                }
                coroutines.RemoveAll(c => c.owner == script);
                invokes.RemoveAll(i => i.owner == script);
            }
            part.destroyed = true;
            if (!(part is Transform))
            {
                part.gameObject.components.Remove(part);
            }
        }
    }

    public static class Time
    {
        internal static int frameCount;
        /// <summary>
        /// Here deltaTime is a fixed, writable 0.02, and time is frameCount times fixedDeltaTime;
        /// in Unity deltaTime is read-only and follows the real frame time.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;

        public static float time
        {
            get { return frameCount * fixedDeltaTime; }
        }
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> previous = new HashSet<string>();

        internal static void SetKeys(params string[] keys)
        {
            previous = held;
            held = new HashSet<string>(keys);
        }

        public static bool GetKey(string name)
        {
            return held.Contains(name);
        }

        public static bool GetKeyDown(string name)
        {
            return held.Contains(name) && !previous.Contains(name);
        }

        internal static bool GetKeyUp(string name)
        {
            return !held.Contains(name) && previous.Contains(name);
        }

        public static float GetAxis(string axisName)
        {
            // Returns the raw -1, 0 or 1 at once; Unity's GetAxis eases keyboard axes toward that
            // value over several frames.
            return GetAxisRaw(axisName);
        }

        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return Key("right", "d") - Key("left", "a");
            }
            if (axisName == "Vertical")
            {
                return Key("up", "w") - Key("down", "s");
            }
            // Other axis names give 0 here, whereas Unity throws an ArgumentException for an axis
            // that is not set up.
            return 0;
        }

        static float Key(string arrow, string letter)
        {
            return GetKey(arrow) || GetKey(letter) ? 1 : 0;
        }
    }
}
