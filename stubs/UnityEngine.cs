// Stand-in for the Unity engine (UnityEngine): objects, components, the messages Unity sends to
// scripts, scenes, input, cameras, physics raycasts, resources and the renderer and audio
// components. It is not Unity: it draws and sounds nothing, and the scenes are not part of the
// project, so a loaded level holds only the objects kept with DontDestroyOnLoad. The host (the
// example or a test) drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, since the cast throws for anything else; Unity
            // also takes a component and returns the clone's matching component.
            GameObject source = (GameObject)original;
            return Instantiate(original, source.transform.position, source.transform.rotation);
        }

        /// <summary>Clones a GameObject with its components, their field values and its children.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = GameObject.Clone((GameObject)original, null, new Dictionary<object, object>());
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Transform t in clone.transform.SelfAndDescendants().ToArray())
            {
                if (t.gameObject.live) t.gameObject.SendActivation(true);
            }
            return clone;
        }

        /// <summary>
        /// Destroys at once, sending OnDisable but no OnDestroy, and a component passed in throws
        /// at the cast; Unity waits until the end of the frame and can remove a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).DestroyNow();
        }

        public static void Destroy(Object obj, float t)
        {
            EngineHost.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The root of the whole hierarchy is kept, even when a child is passed; Unity keeps
            // only root objects and just warns for a child.
            go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        internal bool destroyed;
        private readonly Transform ownTransform;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            ownTransform = new Transform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public bool active
        {
            get { return activeSelf; }
            set { ChangeLive(transform, () => activeSelf = value); }
        }

        public void SetActiveRecursively(bool state)
        {
            ChangeLive(transform, () =>
            {
                foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.activeSelf = state;
            });
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>In the running scene and active: its scripts get messages.</summary>
        internal bool live
        {
            get { return !destroyed && activeInHierarchy && !transform.root.gameObject.isAsset; }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(c => required.m_Type0.IsInstanceOfType(c))) AddComponent(required.m_Type0);
            }
            Component component = NewComponent(type);
            if (live) component.Activate(true);
            return component;
        }

        private Component NewComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            // Unity's serializer gives a new component empty lists and arrays.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(component) != null) continue;
                if (field.FieldType.IsArray) field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
            components.Add(component);
            return component;
        }

        /// <summary>An active object of the running scene with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's Find also takes a path of names separated by
            // '/'.
            return EngineHost.objects.FirstOrDefault(go => go.name == name && go.live);
        }

        /// <summary>
        /// Makes a change to activity or parenting, then sends Awake and OnEnable, or OnDisable, to
        /// every object below the root whose running state it changed.
        /// </summary>
        internal static void ChangeLive(Transform root, Action change)
        {
            List<GameObject> affected = root.SelfAndDescendants().Select(t => t.gameObject).ToList();
            List<bool> before = affected.Select(go => go.live).ToList();
            change();
            for (int i = 0; i < affected.Count; i++)
            {
                if (affected[i].live != before[i]) affected[i].SendActivation(affected[i].live);
            }
        }

        /// <summary>Awake and OnEnable, or OnDisable, to every script of this object.</summary>
        internal void SendActivation(bool enabling)
        {
            foreach (Component c in components.ToArray()) c.Activate(enabling);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform t in transform.SelfAndDescendants().ToArray())
            {
                if (t.gameObject.live) t.gameObject.SendActivation(false);
            }
            foreach (Transform t in transform.SelfAndDescendants())
            {
                t.gameObject.destroyed = true;
                EngineHost.objects.Remove(t.gameObject);
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.activeSelf = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.rotation = source.transform.rotation;
            if (parent != null)
            {
                clone.transform.parentTransform = parent;
                parent.children.Add(clone.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                map[c] = clone.NewComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, clone.transform, map);
            if (parent == null)
            {
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) ((Component)pair.Value).CopyFrom((Component)pair.Key, map);
                }
            }
            return clone;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        internal virtual bool isEnabled { get { return true; } }

        internal void Activate(bool enabling)
        {
            if (enabling && !awoken)
            {
                awoken = true;
                EngineHost.Send(this, "Awake");
            }
            if (isEnabled) EngineHost.Send(this, enabling ? "OnEnable" : "OnDisable");
        }

        /// <summary>Copies what Unity serializes: public fields, and the stand-in's own state.</summary>
        internal virtual void CopyFrom(Component source, Dictionary<object, object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                bool own = type.Assembly == typeof(Component).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Private fields of the game's scripts are not copied, even ones marked
                    // SerializeField, which Unity copies; fields of this assembly's classes are
                    // copied whether public or not.
                    if (!(field.IsPublic || own) || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    field.SetValue(this, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(array.GetValue(i), map), i);
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            return value;
        }
    }

    public class Behaviour : Component
    {
        private bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag) return;
                bool wasRunning = gameObject.live && enabledFlag;
                enabledFlag = value;
                if (gameObject.live && value) Activate(true);
                if (wasRunning && !value) EngineHost.Send(this, "OnDisable");
            }
        }

        internal override bool isEnabled { get { return enabledFlag; } }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            // Only the parent's position is added; Unity also applies the parent's rotation and
            // scale, which are ignored here.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Always world up, whatever the rotation; Unity turns it with the transform.
        /// </summary>
        public Vector3 up { get { return Vector3.up; } }

        /// <summary>Setting it keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                GameObject.ChangeLive(this, () =>
                {
                    if (parentTransform != null) parentTransform.children.Remove(this);
                    parentTransform = value;
                    if (value != null) value.children.Add(this);
                });
                position = world;
            }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform FindChild(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.children.FirstOrDefault(t => t.gameObject.name == part);
                if (current == null) return null;
            }
            return current;
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in children.ToArray())
            {
                foreach (Transform t in child.SelfAndDescendants()) yield return t;
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // Gives the first live, enabled camera in creation order; Unity asks for the first
                // enabled camera tagged MainCamera.
                return EngineHost.objects.Where(go => go.live).Select(go => go.GetComponent<Camera>())
                    .FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public static Camera mainCamera { get { return main; } }

        /// <summary>Orthographic: screen pixels (origin bottom left) to world units; z is the distance from the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Always orthographic and unrotated, whatever the camera's settings; Unity also
            // handles perspective cameras and rotation.
            float aspect = (float)Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(
                eye.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                eye.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
                eye.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray always runs along +z from the screen point; Unity points it along the
            // camera's forward direction.
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Collider : Component
    {
        internal bool enabled = true;
    }

    /// <summary>The box of its transform's position and scale.</summary>
    public class BoxCollider : Collider
    {
        internal bool Hit(Ray ray, out float distance)
        {
            // The box is the transform's position and local scale; Unity's collider has its own
            // center and size and follows rotation and the parents' scale.
            Vector3 center = transform.position;
            Vector3 size = transform.localScale;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] low = { center.x - Math.Abs(size.x) / 2, center.y - Math.Abs(size.y) / 2, center.z - Math.Abs(size.z) / 2 };
            float[] high = { center.x + Math.Abs(size.x) / 2, center.y + Math.Abs(size.y) / 2, center.z + Math.Abs(size.z) / 2 };
            float near = 0f, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1e-9f)
                {
                    if (origin[axis] < low[axis] || origin[axis] > high[axis]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (low[axis] - origin[axis]) / direction[axis];
                float t2 = (high[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside the box hits it at distance 0; Unity's Raycast does not
            // report colliders that contain the ray's origin.
            distance = near;
            return near <= far;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject go in EngineHost.objects.Where(o => o.live))
            {
                foreach (BoxCollider box in go.components.OfType<BoxCollider>())
                {
                    float distance;
                    if (box.enabled && box.Hit(ray, out distance) && distance < hitInfo.distance)
                    {
                        hitInfo = new RaycastHit { collider = box, distance = distance };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material[] rendererMaterials = new Material[0];

        public Material material
        {
            // Returns the stored material itself; Unity copies the shared material the first time
            // this is read, so changes stay on this renderer.
            get
            {
                if (rendererMaterials.Length == 0) rendererMaterials = new[] { new Material((Shader)null) };
                return rendererMaterials[0];
            }
            set
            {
                if (rendererMaterials.Length == 0) rendererMaterials = new Material[1];
                rendererMaterials[0] = value;
            }
        }

        /// <summary>A new array on each read, as in Unity.</summary>
        public Material[] materials
        {
            get { return (Material[])rendererMaterials.Clone(); }
            set { rendererMaterials = (Material[])value.Clone(); }
        }

        internal override void CopyFrom(Component source, Dictionary<object, object> map)
        {
            base.CopyFrom(source, map);
            rendererMaterials = rendererMaterials.Select(m => m == null ? null : new Material(m)).ToArray();
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        internal Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        internal Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
            color = source.color;
        }

        /// <summary>
        /// Only _MainTex is kept and any other property name is ignored, unlike Unity, which sets
        /// the named property.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
    }

    public class Shader : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Mesh : Object
    {
        internal CombineInstance[] combined = new CombineInstance[0];

        public void CombineMeshes(CombineInstance[] combine) { combined = (CombineInstance[])combine.Clone(); }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public static class Graphics
    {
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying, which stays true until Stop; in Unity it turns false when the
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>True when the press the host set for this frame falls in the rectangle (GUI y runs down).</summary>
        public static bool Button(Rect position, string text)
        {
            Vector3 mouse = Input.mousePosition;
            // True on the frame the button is pressed; Unity's button answers when the press is
            // released over it.
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }

        /// <summary>Like Unity's, a label needs a style.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { if (style == null) throw new NullReferenceException("style"); }

        public static string TextArea(Rect position, string text, int maxLength) { return text; }
    }

    public static class Input
    {
        internal static bool held, wasHeld;
        internal static Vector3 nextPosition;
        internal static bool nextHeld;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> nextKeysDown = new HashSet<KeyCode>(), nextKeysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 exists here; buttons 1 and 2 always answer false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = nextHeld;
            mousePosition = nextPosition;
            keysDown.Clear(); keysDown.UnionWith(nextKeysDown); nextKeysDown.Clear();
            keysUp.Clear(); keysUp.UnionWith(nextKeysUp); nextKeysUp.Clear();
        }
    }

    public static class Application
    {
        internal static readonly List<string> levels = new List<string>();
        internal static string pendingLevel;

        public static string loadedLevelName { get; private set; }
        public static int loadedLevel { get; private set; }
        public static int targetFrameRate;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        /// <summary>Done at the end of the current frame, or at once outside a frame.</summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = name;
            if (!EngineHost.inFrame) LoadPendingLevel();
        }

        /// <summary>
        /// Indexes follow the order in which level names were first loaded, not Unity's build
        /// settings order; an index not yet seen throws.
        /// </summary>
        public static void LoadLevel(int index) { LoadLevel(levels[index]); }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad; the scenes are not written, so nothing new appears.</summary>
        internal static void LoadPendingLevel()
        {
            if (pendingLevel == null) return;
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in EngineHost.objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset) go.DestroyNow();
            }
            if (!levels.Contains(name)) levels.Add(name);
            // No message follows the load, unlike Unity, which sends OnLevelWasLoaded to scripts.
            loadedLevelName = name;
            loadedLevel = levels.IndexOf(name);
        }

        internal static void SetLevel(string name)
        {
            levels.Clear();
            levels.Add(name);
            loadedLevelName = name;
            loadedLevel = 0;
        }

        /// <summary>
        /// Only sends OnApplicationQuit; the process keeps running and frames go on, where a built
        /// Unity player closes.
        /// </summary>
        public static void Quit() { EngineHost.SendToAll("OnApplicationQuit"); }

        public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Resources/&lt;path&gt;.json gives a TextAsset, .obj a model; a missing file gives null.</summary>
        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder)) return null;
            string found = Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault();
            if (found == null) return null;
            // Only .json files give a TextAsset; Unity also gives one for .txt, .bytes and other
            // text extensions, while any other kind of file here gives null.
            if (found.EndsWith(".json")) asset = new TextAsset { text = File.ReadAllText(found) };
            if (found.EndsWith(".obj"))
            {
                GameObject model = new GameObject(Path.GetFileName(path), true);
                // The model holds an empty MeshFilter, and no geometry is read from the file,
                // unlike Unity's imported model.
                model.AddComponent<MeshFilter>();
                asset = model;
            }
            if (asset != null) asset.name = Path.GetFileName(path);
            loaded[path] = asset;
            return asset;
        }
    }

    /// <summary>
    /// Not Unity's API: what the host (the example or a test) calls to play the engine's part. It
    /// runs one frame with a given delta, sets the input of the next frame, makes prefabs (objects
    /// outside the scene) and keeps the addresses opened.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        internal static bool inFrame;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>Clears every object, the time, the input and the loaded level; the first scene is named.</summary>
        public static void Reset(string firstScene)
        {
            foreach (GameObject go in objects.ToArray()) go.DestroyNow();
            objects.Clear();
            delayedDestroys.Clear();
            OpenedUrls.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.nextHeld = false;
            Input.NextFrame();
            Input.NextFrame();
            Application.pendingLevel = null;
            Application.SetLevel(firstScene);
        }

        /// <summary>An object outside the scene, as a prefab is: it gets no messages and Find does not see it.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        /// <summary>The mouse (and touch) of the next frame: screen position and whether button 0 is held.</summary>
        public static void SetMouse(Vector3 screenPosition, bool buttonHeld)
        {
            Input.nextPosition = screenPosition;
            Input.nextHeld = buttonHeld;
        }

        public static void SetKeyDown(KeyCode key) { Input.nextKeysDown.Add(key); }
        public static void SetKeyUp(KeyCode key) { Input.nextKeysUp.Add(key); }

        /// <summary>One frame: Start where due, then Update and OnGUI of every active script, then a pending level load.</summary>
        public static void RunFrame(float deltaTime)
        {
            inFrame = true;
            try
            {
                Time.deltaTime = deltaTime * Time.timeScale;
                Time.time += Time.deltaTime;
                Input.NextFrame();
                foreach (KeyValuePair<float, Object> due in delayedDestroys.Where(d => d.Key <= Time.time).ToArray())
                {
                    delayedDestroys.Remove(due);
                    Object.Destroy(due.Value);
                }
                MonoBehaviour[] scripts = Running();
                foreach (MonoBehaviour script in scripts)
                {
                    if (!script.started && IsRunning(script)) { script.started = true; Send(script, "Start"); }
                }
                // Unity also sends LateUpdate and FixedUpdate and runs coroutines; none of these
                // happen here, and OnGUI comes once a frame where Unity may call it several times.
                foreach (MonoBehaviour script in scripts) if (script.started && IsRunning(script)) Send(script, "Update");
                foreach (MonoBehaviour script in scripts) if (script.started && IsRunning(script)) Send(script, "OnGUI");
            }
            finally
            {
                inFrame = false;
            }
            Application.LoadPendingLevel();
        }

        private static MonoBehaviour[] Running()
        {
            return objects.Where(go => go.live).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(IsRunning).ToArray();
        }

        private static bool IsRunning(MonoBehaviour script) { return script.gameObject.live && script.enabled; }

        internal static void SendToAll(string message)
        {
            foreach (MonoBehaviour script in Running()) Send(script, message);
        }

        /// <summary>Calls the script's own method of that name with no arguments, if it has one.</summary>
        internal static void Send(Component target, string message)
        {
            if (!(target is MonoBehaviour)) return;
            string key = target.GetType().FullName + "." + message;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            if (method != null) ((Action)Delegate.CreateDelegate(typeof(Action), target, method))();
        }
    }
}
