// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// transforms and behaviours, as the game's scripts use them. Not the engine; see Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name;

        public static void Destroy(Object o)
        {
            if (o) Engine.destroyQueue.Add(o);
        }

        /// <summary>
        /// The root of whatever object is given is marked to be kept. Unity keeps only root objects
        /// this way and warns when it is given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g) g.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = GameObject.Copy(source, null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (original is Component c) return copy.GetComponent(c.GetType());
            return copy;
        }

        /// <summary>
        /// This checks only each object's own active flag, not its parents'. Unity also skips
        /// objects that sit under an inactive parent.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.objects.Where(g => g.activeSelf && !g.destroyed)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray<Object>();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf = true;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool active { get => activeSelf; set => activeSelf = value; }

        public void SetActiveRecursively(bool state)
        {
            activeSelf = state;
            foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.pending.Add(b);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component[] GetComponentsInChildren(Type type)
        {
            var found = new List<Component>();
            if (!activeSelf) return found.ToArray();
            found.AddRange(components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren(type));
            return found.ToArray();
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
        public Renderer renderer => GetComponent<Renderer>();

        public void SendMessage(string message, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.Send(b, message, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Engine.Error("SendMessage " + message + " has no receiver on " + name);
        }

        public void BroadcastMessage(string message, SendMessageOptions options) => BroadcastMessage(message, null, options);

        /// <summary>
        /// Here options only travels down to the children, and every object is sent the message
        /// with DontRequireReceiver. So no error is raised when nothing receives it, unlike Unity
        /// with RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string message, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeSelf) return;
            SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(message, value, options);
        }

        /// <summary>
        /// Only an exact name matches, and only the object's own active flag is checked. Unity's
        /// Find also accepts a path separated by '/' and skips objects under an inactive parent.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.activeSelf && !g.destroyed && g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.activeSelf && !g.destroyed && g.tag == tag).ToArray();

        // Copies an object, its components' values and its children, as Instantiate does.
        internal static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                // Components are copied with MemberwiseClone, so a field that refers to another
                // object in the copied hierarchy still points at the original. Unity points such
                // fields at the copy.
                var clone = c.Clone();
                if (clone is Behaviour b && c is MonoBehaviour) b.started = false;
                copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        internal Component Clone() => (Component)MemberwiseClone();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);

        public Rigidbody rigidbody => gameObject.rigidbody;
        public Collider collider => gameObject.collider;
        public AudioSource audio => gameObject.audio;
        public GUITexture guiTexture => gameObject.guiTexture;
        public GUIText guiText => gameObject.guiText;
        public ParticleEmitter particleEmitter => gameObject.particleEmitter;
        public Renderer renderer => gameObject.renderer;

        public void BroadcastMessage(string message, SendMessageOptions options) => gameObject.BroadcastMessage(message, null, options);
        public void SendMessage(string message, object value, SendMessageOptions options) => gameObject.SendMessage(message, value, options);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// This matches the exact name of a direct child only. Unity's Find also follows a path
        /// such as "a/b" down several levels.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(t => !t.destroyed && t.name == name);
        public Transform FindChild(string name) => Find(name);

        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);

        /// <summary>
        /// There is no scale here, so points are only rotated and moved. Unity also applies the
        /// transform's scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => rotation * point + position;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }
}
