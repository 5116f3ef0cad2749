// Stand-in for the Unity engine: the scene list of the build, the running scene and its frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: it registers the scenes and runs the frames. Objects made while
    /// a scene loads or a frame runs belong to that scene; others are assets outside it.
    /// </summary>
    public static class Engine
    {
        public static bool quit;
        internal static bool live;
        internal static List<GameObject> objects = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void AddScene(string name, Action setUp)
        {
            scenes[name] = setUp;
        }

        internal static void Load(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Console.WriteLine("Scene '" + name + "' is not in the build and can't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            touching.Clear();
            bool wasLive = live;
            live = true;
            scenes[name]();
            live = wasLive;
        }

        /// <summary>
        /// One frame in the engine's order: Start, FixedUpdate, the triggers of the physics step,
        /// Update and LateUpdate. keys went down in this frame.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            live = true;
            Input.down = new HashSet<KeyCode>(keys);
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            Send("FixedUpdate");
            Triggers();
            Send("Update");
            Send("LateUpdate");
            Input.down.Clear();
            live = false;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>()) behaviour.Send(message);
        }

        internal static List<T> Components<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects)
            {
                if (!go.activeSelf) continue;
                foreach (Component component in go.components)
                {
                    if (component is T t) found.Add(t);
                }
            }
            return found;
        }

        // Both objects of each pair of boxes that have just begun to overlap get OnTriggerEnter2D.
        static void Triggers()
        {
            List<Collider2D> colliders = Components<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (!colliders[i].bounds.Overlaps(colliders[j].bounds)) continue;
                    now.Add((colliders[i], colliders[j]));
                    if (!touching.Contains((colliders[i], colliders[j]))) entered.Add((colliders[i], colliders[j]));
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            if (!self || !other) return;
            foreach (Component component in self.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour) behaviour.Send("OnTriggerEnter2D", other);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }
    }
}
