// Stand-in for the Unity engine: the scene, the game clock and its frames, coroutines, scene loading,
// resources, random numbers and a plain text renderer, written from what the game's scripts and the
// example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: it registers scenes, runs frames and draws the screen.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static List<Routine> routines = new List<Routine>();
        private static bool loading;
        public static double time;
        public static bool quit;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }
        /// <summary>
        /// Builds objects that stay out of the scene, as a prefab does.
        /// </summary>
        internal static GameObject BuildAsset(Func<GameObject> build)
        {
            loading = true;
            GameObject asset = build();
            loading = false;
            roots.Remove(asset);
            return asset;
        }
        internal static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToArray())
            {
                Object.Destroy(root);
            }
            loading = true;
            scenes[name]();
            loading = false;
            foreach (GameObject root in roots.ToArray())
            {
                Wake(root);
            }
        }
        /// <summary>
        /// Calls Awake once on each behaviour of an active object in the scene and its active children.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }
        /// <summary>
        /// The components of the active objects in the scene, parents first.
        /// </summary>
        internal static List<Component> Active()
        {
            List<Component> found = new List<Component>();
            foreach (GameObject root in roots)
            {
                Collect(root, found);
            }
            return found;
        }
        private static void Collect(GameObject gameObject, List<Component> found)
        {
            if (gameObject.activeSelf)
            {
                found.AddRange(gameObject.components);
                foreach (Transform child in gameObject.transform.children)
                {
                    Collect(child.gameObject, found);
                }
            }
        }
        /// <summary>
        /// One frame: the clock moves on, new behaviours get Start, all get Update, then coroutines whose
        /// wait is over go on.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            List<Component> active = Active();
            foreach (Component component in active)
            {
                if (component is MonoBehaviour behaviour && !behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (Component component in active)
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (time + 1e-4 >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
        }
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }
        private static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
            }
            else
            {
                routines.Remove(routine);
            }
        }
        /// <summary>
        /// What the screen shows: each active object under a Canvas, indented by the hierarchy, with its
        /// label or its image's sprite, fill and colour.
        /// </summary>
        public static string Render()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in roots)
            {
                if (root.GetComponent<Canvas>() != null)
                {
                    Draw(root, 0, screen);
                }
            }
            return screen.ToString();
        }
        private static void Draw(GameObject gameObject, int depth, StringBuilder screen)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            screen.Append(' ', depth * 2).Append(gameObject.name);
            foreach (Component component in gameObject.components)
            {
                screen.Append(component.Show());
            }
            screen.AppendLine();
            foreach (Transform child in gameObject.transform.children)
            {
                Draw(child.gameObject, depth + 1, screen);
            }
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Registers a prefab under its path, built out of the scene.
        /// </summary>
        public static void Add(string path, Func<GameObject> build)
        {
            assets[path] = Engine.BuildAsset(build);
        }
        /// <summary>
        /// A registered prefab, or a sprite from the PNG under Resources/ in the build output; null when
        /// neither exists.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!assets.ContainsKey(path) && typeof(T) == typeof(Sprite) && File.Exists(file))
            {
                assets[path] = new Sprite { name = Path.GetFileName(path) };
            }
            return assets.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The current scene's objects go and the named scene is built as the host registered it.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
