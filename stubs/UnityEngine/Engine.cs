// Plain stand-in for the Unity engine: objects, components, their lifecycle and coroutines, with only
// the members that this project's scripts call. Host is the host's side: it runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;

        public static T FindObjectOfType<T>() where T : Object {
            foreach (GameObject go in Host.objects) {
                if (go.activeSelf && go.GetComponent<T>() != null) return go.GetComponent<T>();
            }
            return null;
        }

        /// <summary>
        /// Destruction is immediate and covers only this object, not its children; Unity delays it
        /// to the end of the frame and also takes children and components, where a component here
        /// throws on the cast.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            Host.objects.Remove(go);
            Host.behaviours.RemoveAll(b => b.gameObject == go);
        }
    }

    public class GameObject : Object {
        List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Host.objects.Add(this);
        }

        /// <summary>
        /// Only an exact name of an object that is itself active is found; Unity also takes paths
        /// with "/" and skips objects under an inactive parent.
        /// </summary>
        public static GameObject Find(string name) {
            return Host.objects.Find(go => go.activeSelf && go.name == name);
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type) {
            // Each [RequireComponent] type that the object lacks is added first.
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                foreach (Type t in required.types) {
                    if (GetComponent(t) == null) AddComponent(t);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) {
                Host.behaviours.Add(behaviour);
                if (Host.started && activeSelf) behaviour.Wake();
            }
            return component;
        }

        Component GetComponent(Type type) {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() where T : class {
            return GetComponent(typeof(T)) as T;
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class {
            T found = GetComponent<T>();
            foreach (GameObject child in Host.objects) {
                if (found == null && child.transform.parent == transform) found = child.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value) {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!Host.started) return;
            // Only this object's own behaviours are turned off or on; Unity does the same for its
            // children.
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (!value) {
                    if (behaviour.awake && behaviour.enabled) behaviour.Call("OnDisable");
                    behaviour.StopAllCoroutines();
                } else if (!behaviour.awake) {
                    behaviour.Wake();
                } else if (behaviour.enabled) {
                    behaviour.Call("OnEnable");
                }
            }
        }

        /// <summary>
        /// Nothing happens when no behaviour has the method, where Unity by default logs an error.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Call(methodName);
        }

        internal List<MonoBehaviour> Behaviours() {
            return components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component {
        bool isEnabled = true;

        // Turning an awake behaviour on or off runs its OnEnable or OnDisable, as the engine does.
        public bool enabled {
            get { return isEnabled; }
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awake && gameObject.activeSelf) behaviour.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awake;
        internal bool started;
        List<Routine> routines = new List<Routine>();

        class Routine {
            public IEnumerator body;
            public object wait;
            public int frame;
        }

        public static void print(object message) {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Nothing is returned here, where Unity returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator body) {
            Routine routine = new Routine { body = body };
            routines.Add(routine);
            Step(routine);
        }

        public void StopAllCoroutines() {
            routines.Clear();
        }

        void Step(Routine routine) {
            if (routine.body.MoveNext()) {
                routine.wait = routine.body.Current;
                routine.frame = Time.frameCount;
            } else {
                routines.Remove(routine);
            }
        }

        internal void Resume() {
            foreach (Routine routine in routines.ToArray()) {
                // Any yielded value other than WaitForSeconds, a nested coroutine included,
                // resumes on the next frame.
                bool ready = routine.wait is WaitForSeconds wait ? Time.time >= wait.time : Time.frameCount > routine.frame;
                if (ready && routines.Contains(routine)) Step(routine);
            }
        }

        internal void Wake() {
            awake = true;
            Call("Awake");
            if (enabled) Call("OnEnable");
        }

        // Lifecycle and message methods are found by name, private ones included, as the engine does.
        internal void Call(string methodName) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions, null, Type.EmptyTypes, null);
            if (method != null) method.Invoke(this, null);
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Transform parent;

        public Vector3 position {
            // Parent offsets are added with no rotation or scale, which Unity would apply.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
    }

    public class RectTransform : Transform {
        public Rect rect;

        public Vector3 anchoredPosition3D {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }

    /// <summary>
    /// The host's side: runs frames of 1/60 s, passes on taps and scrolls, and clears the scene.
    /// </summary>
    public static class Host {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool started;
        internal static string prefsFile;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        public static void Run(float seconds) {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60)); i++) Frame();
        }

        static void Frame() {
            // Components made before the first frame wake on it, in creation order, before any Start.
            started = true;
            Time.frameCount++;
            Time.time = Time.frameCount / 60f;
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (!b.awake && b.gameObject.activeSelf) b.Wake();
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (!b.started && b.enabled && b.gameObject.activeSelf) {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (b.started && b.enabled && b.gameObject.activeSelf) b.Call("Update");
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (b.gameObject.activeSelf) b.Resume();
            }
        }

        /// <summary>
        /// A button takes a tap only while active and interactable; a toggle flips; anything else,
        /// a board coin, gets OnMouseDown.
        /// </summary>
        public static bool Tap(GameObject target) {
            UI.Selectable selectable = target.GetComponent<UI.Selectable>();
            if (!target.activeSelf || (selectable != null && !selectable.interactable)) return false;
            if (selectable is UI.Button button) {
                button.onClick.Invoke();
            } else if (selectable is UI.Toggle toggle) {
                toggle.isOn = !toggle.isOn;
            } else {
                target.SendMessage("OnMouseDown");
            }
            return true;
        }

        public static void Scroll(float delta) {
            Input.mouseScrollDelta = new Vector2(0, delta);
            Frame();
            Input.mouseScrollDelta = new Vector2(0, 0);
        }

        /// <summary>
        /// PlayerPrefs are read from and saved to this file from now on.
        /// </summary>
        public static void KeepPrefsIn(string path) {
            prefsFile = path;
            PlayerPrefs.Load();
        }

        public static void Clear() {
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            started = false;
            Time.frameCount = 0;
            Time.time = 0;
            prefsFile = null;
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1;
            Handheld.vibrations = 0;
        }
    }
}
