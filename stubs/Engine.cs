// Stand-in for Unity's player loop and services: the frame (Engine, a host-side class Unity does
// not have), Time, Debug, Application, Screen, PlayerPrefs, SceneManager and Input.
// Not Unity: only what this project's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine {
    /// <summary>
    /// The host's side of the loop: it loads scenes through sceneLoader and runs frames of 0.02 s.
    /// </summary>
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        /// <summary>While a scene or a clone is built, Awake and OnEnable wait until it is whole.</summary>
        static bool building;
        static int sceneToLoad = -1;
        internal static double now;

        /// <summary>Builds the scene of a build index; set by the host.</summary>
        public static Action<int> sceneLoader;
        public static bool quitting;

        internal sealed class Invocation {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly double time;
            internal Invocation(MonoBehaviour owner, string method, double time) { this.owner = owner; this.method = method; this.time = time; }
        }

        /// <summary>Forgets every object, input and preference, for a fresh start; LoadScene follows.</summary>
        public static void Reset() {
            foreach (var g in objects) foreach (var o in g.components.Append<Object>(g)) o.destroyed = true;
            objects.Clear();
            sceneToLoad = -1; quitting = false; now = 0;
            Time.timeScale = 1; Time.frameCount = 0;
            Input.Reset();
            PlayerPrefs.Load();
        }

        public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }

        public static void LoadScene(int index) {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            coroutines.Clear(); invocations.Clear(); starting.Clear(); doomed.Clear();
            building = true;
            try { sceneLoader(index); } finally { building = false; }
            foreach (var g in objects.ToArray()) if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) Wake(c);
        }
        internal static void RequestLoad(int index) { sceneToLoad = index; }

        public static void Frame() {
            Time.frameCount++;
            now += Time.deltaTime;
            foreach (var mb in starting.ToArray()) {
                if (mb.destroyed) starting.Remove(mb);
                else if (mb.isActiveAndEnabled) { starting.Remove(mb); mb.started = true; Send(mb, "Start"); }
            }
            // Exactly one FixedUpdate and one physics step run per frame whenever timeScale is
            // above zero. Unity instead steps on accumulated fixed time, so it can run none or
            // several per frame, and at timeScale 0.5 it runs about every other frame.
            if (Time.timeScale > 0) {
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Broadcast("Update");
            foreach (var a in Active<Animator>()) a.Step();
            foreach (var c in coroutines.ToArray()) {
                if (c.done || c.owner.destroyed) coroutines.Remove(c);
                else if (c.Ready) c.Step();
            }
            foreach (var i in invocations.ToArray()) {
                if (i.owner.destroyed) invocations.Remove(i);
                else if (now >= i.time - 1e-6) { invocations.Remove(i); Send(i.owner, i.method); }
            }
            foreach (var c in Active<Camera>()) if (c.targetTexture == null) c.Render();
            // Objects passed to Destroy are removed only here, after every camera has rendered.
            // Unity removes them after the Update loop but before rendering.
            foreach (var o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            Input.EndFrame();
            if (sceneToLoad >= 0) {
                int index = sceneToLoad;
                sceneToLoad = -1;
                LoadScene(index);
            }
        }

        static void Broadcast(string message) {
            foreach (var mb in Active<MonoBehaviour>()) if (mb.started && mb.isActiveAndEnabled) Send(mb, message);
        }

        /// <summary>Components of active GameObjects; of Behaviours, only the enabled ones.</summary>
        internal static T[] Active<T>() {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>())
                .Where(c => !(c is Behaviour b) || b.enabled).ToArray();
        }

        /// <summary>The method of that name on the most derived class that declares it, private or not.</summary>
        internal static MethodInfo Method(Type type, string name, int parameters) {
            if (methods.TryGetValue((type, name, parameters), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Sends a message to a script; an exception in it is logged and the loop goes on.</summary>
        internal static void Send(Component c, string message, params object[] args) {
            var m = c is MonoBehaviour ? Method(c.GetType(), message, args.Length) : null;
            if (m == null) return;
            try {
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            } catch (Exception e) {
                Debug.LogException(e);
            }
        }
        internal static void SendAll(GameObject g, string message, object arg) {
            foreach (var c in g.components.ToArray()) Send(c, message, arg);
        }

        /// <summary>
        /// As Unity's serializer does, a script's serialized string, array, list, event or
        /// serializable class is never null.
        /// </summary>
        internal static void FillSerialized(object target) {
            for (var t = target.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    var type = f.FieldType;
                    if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null) continue;
                    if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type == typeof(string)) f.SetValue(target, "");
                    else if (!typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
                        && (type.IsDefined(typeof(SerializableAttribute), false) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(target, Activator.CreateInstance(type));
                }
        }

        internal static void Added(Component c) {
            if (!building && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c) {
            if (c.destroyed) return;
            if (!c.awoken) {
                c.awoken = true;
                if (c is MonoBehaviour mb) starting.Add(mb);
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed) Send(c, "OnEnable");
        }

        static void Sleep(Component c) {
            if (c.awoken && c is Behaviour b && b.enabled) Send(c, "OnDisable");
            foreach (var co in coroutines.Where(co => co.owner == c)) co.done = true;
        }

        static IEnumerable<GameObject> Tree(GameObject g) {
            yield return g;
            foreach (Transform child in g.transform) foreach (var d in Tree(child.gameObject)) yield return d;
        }

        internal static void SetActive(GameObject g, bool value) {
            var changing = Tree(g).Where(d => d.activeInHierarchy != value).ToList();
            g.active = value;
            if (building) return;
            foreach (var d in changing.Where(d => d.activeInHierarchy == value))
                foreach (var c in d.components.ToArray()) if (value) Wake(c); else Sleep(c);
        }

        internal static void Destroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }

        static void DestroyNow(Object o) {
            if (o.destroyed) return;
            var g = o as GameObject;
            if (g != null) {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                bool active = g.activeInHierarchy;
                foreach (var c in g.components.ToArray()) Remove(c, active);
                if (g.transform.parent != null) g.transform.parent = null;
                objects.Remove(g);
            } else if (o is Component c) {
                Remove(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        static void Remove(Component c, bool active) {
            if (active) Sleep(c);
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary>
        /// Clones the hierarchy with its components; fields that point inside it point into the
        /// clone. Scripts keep only what Unity serializes: public or [SerializeField] fields.
        /// </summary>
        internal static Object Instantiate(Object original) {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building = true;
            try {
                var root = CloneTree(source, null, map);
                root.name = source.name + "(Clone)";
                root.transform.position = source.transform.position;
                root.transform.rotation = source.transform.rotation;
                foreach (var pair in map.ToArray()) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            } finally {
                building = false;
            }
            foreach (var g in Tree((GameObject)map[source]).ToArray())
                if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) Wake(c);
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map) {
            var clone = new GameObject(g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            clone.tag = g.tag;
            clone.active = g.active;
            clone.transform.parent = parent;
            clone.transform.localPosition = g.transform.localPosition;
            clone.transform.localRotation = g.transform.localRotation;
            clone.transform.localScale = g.transform.localScale;
            map[g] = clone;
            map[g.transform] = clone.transform;
            foreach (var c in g.components.Skip(1)) map[c] = clone.AddComponent(c.GetType());
            foreach (Transform child in g.transform) CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map) {
            if (source is Behaviour b) ((Behaviour)target).isEnabled = b.isEnabled;
            for (var t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) {
                bool own = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (own || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(target, CloneValue(f.GetValue(source), map));
            }
        }

        internal static object CloneValue(object value, Dictionary<Object, Object> map) {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var inside) ? inside : o;
            if (value is UnityEventBase e) return e.Clone(map);
            var type = value.GetType();
            if (value is Array array) {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is System.Collections.IList list && type.IsGenericType) {
                var copy = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CloneValue(item, map));
                return copy;
            }
            // A class without [Serializable] is returned as the same instance, so the original and
            // the clone share it. Unity does not copy such a field, and the clone keeps its own
            // initial value.
            if (type.IsPrimitive || type.IsEnum || value is string || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, clone, map);
            return clone;
        }
    }

    public static class Time {
        public static float timeScale = 1;
        public static int frameCount;
        /// <summary>
        /// Fixed at 0.02 and read-only here, unlike Unity, where scripts can set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>One frame is 0.02 s of game time, scaled.</summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float time { get { return (float)Engine.now; } }
    }

    public static class Debug {
        /// <summary>Each line as it is logged; the host prints it.</summary>
        public static event Action<string> logged;
        public static void Log(object message) { logged?.Invoke(message?.ToString()); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception e) { Log("Exception: " + e); }
    }

    public static class Screen {
        /// <summary>
        /// Plain fields holding a fixed 320 by 240 that the host may overwrite. In Unity, width and
        /// height are read-only and give the size of the actual window.
        /// </summary>
        public static int width = 320, height = 240;
    }

    public static class Application {
        /// <summary>Ends the host, keeping PlayerPrefs.</summary>
        public static void Quit() {
            PlayerPrefs.Save();
            Engine.quitting = true;
        }
        /// <summary>Nothing is drawn: a blank PNG of the screen size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize) {
            var shot = new Texture2D(Screen.width * superSize, Screen.height * superSize, TextureFormat.RGB24, false);
            File.WriteAllBytes(filename, shot.EncodeToPNG());
        }
    }

    /// <summary>int, float and string values, kept in a file (path) at Save and read at Load.</summary>
    public static class PlayerPrefs {
        public static string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save() {
            File.WriteAllLines(path, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
        public static void Load() {
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
                values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
        }
    }

    /// <summary>
    /// Only three keys exist here, while Unity's KeyCode names every key, mouse and joystick
    /// button. A key is down when Press got its name, such as "F6".
    /// </summary>
    public enum KeyCode { F6, F8, F11 }

    /// <summary>Fed by the host: axes held until set again, keys and buttons down for one frame.</summary>
    public static class Input {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> down = new HashSet<string>();

        /// <summary>
        /// An axis holds exactly the last value given to SetAxis, with no sensitivity or gravity
        /// smoothing, and an unknown name gives 0. Unity throws an ArgumentException for an axis
        /// that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
        /// <summary>
        /// A button that was not pressed this frame, or was never defined, gives false. Unity
        /// throws for a button name that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void Press(string name) { down.Add(name); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { axes.Clear(); down.Clear(); }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>At the end of the frame every object goes and the scene of that index is built.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
    }
}
