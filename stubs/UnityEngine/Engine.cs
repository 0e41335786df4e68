// A stand-in for the Unity engine (not Unity itself): the frame loop. The host registers the
// scenes in build order, loads one, feeds the input and runs frames; the scripts' message methods
// (Start, Update, OnGUI, OnTriggerEnter, OnTriggerExit, OnApplicationQuit) are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float deltaTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int pendingLevel = -1;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        // What the last OnGUI pass drew, and the sounds played since the host last cleared them.
        public static readonly List<string> Drawn = new List<string>();
        public static readonly List<string> Sounds = new List<string>();

        class Routine
        {
            public IEnumerator body;
            public int resumeFrame;
        }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static string SceneName { get { return scenes[Application.loadedLevel].Key; } }

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(scene => scene.Key == name);
            if (index < 0) throw new ArgumentException("Level '" + name + "' is not in the build");
            return index;
        }

        // The old scene's objects and coroutines go; the new scene is built.
        public static void Load(int index)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            Drawn.Clear();
            Application.loadedLevel = index;
            scenes[index].Value();
        }

        public static void SetInput(string name, float value) { Input.Set(name, value); }
        public static void Type(string control, string text) { GUI.typed[control] = text; }

        public static IEnumerable<T> Active<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        static IEnumerable<MonoBehaviour> Behaviours() { return Active<MonoBehaviour>().Where(b => b.enabled); }

        // Runs one frame; true when it ended by loading a scene.
        public static bool Frame()
        {
            frame++;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started)) Send(behaviour, "Update");
            foreach (Routine routine in routines.Where(r => r.resumeFrame <= frame).ToArray())
            {
                routines.Remove(routine);
                Step(routine);
            }
            foreach (Rigidbody body in Active<Rigidbody>().Where(b => !b.isKinematic))
                body.transform.position += body.velocity * deltaTime;
            Triggers();
            Drawn.Clear();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started)) Send(behaviour, "OnGUI");
            Input.down.Clear();
            if (pendingLevel < 0) return false;
            int level = pendingLevel;
            pendingLevel = -1;
            Load(level);
            return true;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours()) Send(behaviour, "OnApplicationQuit");
        }

        // Runs the coroutine to its next yield, as StartCoroutine does at once.
        internal static void StartCoroutine(IEnumerator body) { Step(new Routine { body = body }); }

        static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            var wait = routine.body.Current as WaitForSeconds;
            // A wait is turned into whole frames of 1/60 s, so 0.5 s resumes after 30 frames; a
            // wait of zero, or a plain yield, still waits one frame.
            int frames = wait == null ? 1 : (int)Math.Ceiling(wait.seconds / deltaTime - 0.001);
            routine.resumeFrame = frame + Math.Max(1, frames);
            routines.Add(routine);
        }

        static void Triggers()
        {
            Collider[] colliders = Active<Collider>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider trigger, Collider other)>();
            // Only the trigger's object hears OnTriggerEnter and OnTriggerExit, and only from a
            // non-trigger collider with a Rigidbody. Unity also tells the other object and accepts
            // a Rigidbody on either side.
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders.Where(c => !c.isTrigger && c.rigidbody != null && c.gameObject != trigger.gameObject))
                    if (Overlap(trigger, other)) now.Add((trigger, other));
            var entered = now.Except(touching).ToArray();
            var exited = touching.Except(now).ToArray();
            touching = now;
            foreach (var pair in entered) SendAll(pair.trigger.gameObject, "OnTriggerEnter", pair.other);
            foreach (var pair in exited) SendAll(pair.trigger.gameObject, "OnTriggerExit", pair.other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2
                && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2
                && Math.Abs(p.z - q.z) < (a.size.z + b.size.z) / 2;
        }

        static void SendAll(GameObject target, string message, Collider other)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray()) Send(behaviour, message, other);
        }

        // An exception thrown by a script is printed and the frame goes on.
        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
