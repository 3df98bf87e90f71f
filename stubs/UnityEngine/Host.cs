// A stand-in for the Unity engine: the frame loop, scenes, messages, coroutines and copies, plus the few entry points
// a host needs (Step, Reset, Prefab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Scene> scenes = new List<Scene>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<(string name, LoadSceneMode mode, bool unload)> sceneQueue = new List<(string, LoadSceneMode, bool)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static Scene activeScene, loadingScene;
        internal static Scene dontDestroyScene = new Scene("DontDestroyOnLoad");

        static Host()
        {
            Reset();
        }

        internal static Scene TargetScene => loadingScene ?? activeScene;

        /// <summary>
        /// Removes every object (but those kept, which go on as if kept with DontDestroyOnLoad) and starts again with
        /// one empty scene, time 0, no input and empty PlayerPrefs.
        /// </summary>
        public static void Reset(string sceneName = "Scene", params GameObject[] keep)
        {
            foreach (GameObject g in objects.ToList())
            {
                if (!keep.Contains(g.transform.root.gameObject))
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                    behaviours.RemoveAll(b => b.owner == g);
                }
            }
            foreach (GameObject g in keep)
            {
                g.scene = dontDestroyScene;
            }
            scenes.ForEach(s => s.isLoaded = false);
            scenes.Clear();
            activeScene = new Scene(sceneName);
            scenes.Add(activeScene);
            loadingScene = null;
            destroyQueue.Clear();
            sceneQueue.Clear();
            routines.Clear();
            SceneManager.ClearHandlers();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Screen.SetResolution(1920, 1080, false);
            QualitySettings.vSyncCount = 0;
            AudioListener.volume = 1;
            Cursor.visible = true;
            Random.InitState(0);
        }

        /// <summary>An object held outside every scene, as a prefab is: it gets no messages and is never found.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, null);

        /// <summary>
        /// Runs frames. Each is one fixed step of 0.02 s: Start where due, FixedUpdate and the physics step (not at
        /// timeScale 0), Update, animators, coroutines, LateUpdate, OnRenderImage, OnGUI, then the frame's destroys
        /// and scene loads.
        /// </summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.frameCount++;
                Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
                Time.now += Time.deltaTime;
                RunStarts();
                // FixedUpdate runs once in every frame with timeScale above 0. At timeScale 0.5 it
                // still runs each frame, where Unity, counting fixed steps in scaled time, would
                // run it every other frame.
                if (Time.timeScale > 0)
                {
                    Send("FixedUpdate");
                    foreach (Rigidbody2D body in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                    {
                        // Only velocity moves a body here: no gravity, drag or collision, unlike
                        // Unity's 2D physics. The step is 0.02 s whatever timeScale is.
                        body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                    }
                }
                RunStarts();
                Send("Update");
                // Animators advance here before coroutines resume; Unity resumes coroutines
                // waiting on null before its animation update.
                foreach (Animator animator in Live().SelectMany(g => g.components.OfType<Animator>()).Where(a => a.isActiveAndEnabled).ToList())
                {
                    animator.stateTime += Time.deltaTime * animator.speed;
                }
                RunRoutines();
                Send("LateUpdate");
                foreach (Camera camera in Live().SelectMany(g => g.components.OfType<Camera>()).Where(c => c.isActiveAndEnabled).ToList())
                {
                    foreach (MonoBehaviour effect in camera.gameObject.components.OfType<MonoBehaviour>().Where(b => b.on && b.started).ToList())
                    {
                        // Both textures are null here; Unity passes the rendered image and its
                        // target.
                        Call(effect, "OnRenderImage", null, null);
                    }
                }
                Send("OnGUI");
                EndOfFrame();
            }
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.Live).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static void Attach(GameObject owner, Component component)
        {
            component.owner = owner;
            owner.components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviours.Add(behaviour);
            }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable wherever an object's state has changed.</summary>
        internal static void Refresh(GameObject root)
        {
            foreach (GameObject g in Tree(root).ToList())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    bool live = g.Live && g.activeInHierarchy && !b.destroyed;
                    if (live && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    bool on = live && b.enabled;
                    if (on && !b.on)
                    {
                        b.on = true;
                        Call(b, "OnEnable");
                    }
                    else if (!on && b.on)
                    {
                        b.on = false;
                        Call(b, "OnDisable");
                    }
                }
            }
        }

        /// <summary>Calls a message, private or public, when the script has it.</summary>
        internal static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[(type, name)] = method;
            }
            if (method != null)
            {
                object[] given = args ?? new object[] { null };
                object[] parameters = Enumerable.Range(0, method.GetParameters().Length).Select(i => i < given.Length ? given[i] : null).ToArray();
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, parameters, null);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.on && b.started && !b.destroyed && !b.owner.destroying)
                {
                    Call(b, message);
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.on && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int wakeFrame;
            public double wakeTime;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Advance(routine);
            return new Coroutine();
        }

        // yield return null waits for the next frame; WaitForSeconds for its time.
        static void Advance(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
            }
            else if (routine.steps.Current is WaitForSeconds wait)
            {
                routine.wakeTime = Time.now + wait.seconds;
            }
            else
            {
                // Any other yield, a nested coroutine or an AsyncOperation included, waits only
                // one frame here; Unity waits for it to finish.
                routine.wakeFrame = Time.frameCount + 1;
            }
        }

        static void RunRoutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (Time.frameCount >= routine.wakeFrame && Time.now >= routine.wakeTime)
                {
                    Advance(routine);
                }
            }
        }

        static void EndOfFrame()
        {
            // Destroys take effect after OnGUI here; Unity carries them out after the Update loop
            // and before rendering.
            for (int i; (i = destroyQueue.FindIndex(d => d.time <= Time.time)) >= 0;)
            {
                Object obj = destroyQueue[i].obj;
                destroyQueue.RemoveAt(i);
                DestroyNow(obj);
            }
            List<(string name, LoadSceneMode mode, bool unload)> loads = sceneQueue.ToList();
            sceneQueue.Clear();
            foreach ((string name, LoadSceneMode mode, bool unload) in loads)
            {
                if (unload)
                {
                    Unload(scenes.FirstOrDefault(s => s.name == name));
                    continue;
                }
                // Unity's LoadScene finishes in the next frame; here the load ends with this
                // frame.
                if (mode == LoadSceneMode.Single)
                {
                    scenes.ToList().ForEach(Unload);
                }
                // Any name loads here, as an empty scene; Unity loads only scenes in the build
                // settings and fills them from the scene file.
                Scene scene = new Scene(name);
                scenes.Add(scene);
                if (mode == LoadSceneMode.Single)
                {
                    activeScene = scene;
                }
                loadingScene = scene;
                SceneManager.Loaded(scene, mode);
                loadingScene = null;
            }
        }

        internal static void QueueScene(string name, LoadSceneMode mode, bool unload) => sceneQueue.Add((name, mode, unload));

        static void Unload(Scene scene)
        {
            if (scene == null)
            {
                return;
            }
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && g.scene == scene).ToList())
            {
                DestroyNow(g);
            }
            scenes.Remove(scene);
            scene.isLoaded = false;
            if (activeScene == scene)
            {
                activeScene = scenes.FirstOrDefault();
            }
        }

        /// <summary>Sends OnDisable and OnDestroy, then removes the object (with its children).</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj.destroying)
            {
                return;
            }
            GameObject go = obj as GameObject;
            List<GameObject> tree = go != null ? Tree(go).ToList() : new List<GameObject>();
            List<MonoBehaviour> gone = go != null ? tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList() : new List<MonoBehaviour>();
            if (obj is MonoBehaviour single)
            {
                gone.Add(single);
            }
            obj.destroying = true;
            tree.ForEach(g => g.destroying = true);
            foreach (MonoBehaviour b in gone.Where(b => b.on).ToList())
            {
                b.on = false;
                Call(b, "OnDisable");
            }
            foreach (MonoBehaviour b in gone.Where(b => b.awoken).ToList())
            {
                Call(b, "OnDestroy");
            }
            if (go != null)
            {
                go.transform.parentValue?.children.Remove(go.transform);
            }
            if (obj is Component component)
            {
                component.owner.components.Remove(component);
            }
            obj.destroyed = true;
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>
        /// Instantiate: copies the whole hierarchy, with each script's public fields and each engine part's state; a
        /// reference into the copied hierarchy points at the copy's own object.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, copies);
            }
            copy.name = source.name + "(Clone)";
            copy.scene = TargetScene;
            if (parent != null)
            {
                copy.transform.parentValue = parent;
                parent.children.Add(copy.transform);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            else if (parent == null || worldSpace)
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            Refresh(copy);
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, null) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component part in source.components.Where(c => !(c is Transform)))
            {
                Component partCopy = (Component)Activator.CreateInstance(part.GetType());
                Attach(copy, partCopy);
                copies[part] = partCopy;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, copies).transform;
                childCopy.parentValue = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        // A script's public fields are copied, as Unity serializes them; an engine part's whole state is.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are not copied here, unlike Unity. A
                    // public List is shared with the original rather than copied, since only
                    // arrays are cloned.
                    if (!field.IsNotSerialized && !field.IsInitOnly && (engine || field.IsPublic))
                    {
                        field.SetValue(to, Remap(field.GetValue(from), copies));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj)
            {
                return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), copies), i);
                }
                return copy;
            }
            return value;
        }
    }

    public class Coroutine
    {
    }

    public class AsyncOperation
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Scene is a class here; in Unity it is a struct.
    /// </summary>
    public class Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public bool isLoaded { get; internal set; } = true;
    }

    /// <summary>Loads and unloads at the end of the frame; the host builds a loaded scene's objects in sceneLoaded.</summary>
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void Loaded(Scene scene, LoadSceneMode mode) => sceneLoaded?.Invoke(scene, mode);
        internal static void ClearHandlers() => sceneLoaded = null;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.QueueScene(sceneName, mode, false);

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Host.QueueScene(sceneName, LoadSceneMode.Single, true);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => Host.activeScene;
        /// <summary>
        /// A name that is not loaded gives null here; Unity returns a Scene whose IsValid is false.
        /// </summary>
        public static Scene GetSceneByName(string name) => Host.scenes.FirstOrDefault(s => s.name == name);

        public static bool SetActiveScene(Scene scene)
        {
            if (scene == null || !scene.isLoaded)
            {
                return false;
            }
            Host.activeScene = scene;
            return true;
        }
    }
}
