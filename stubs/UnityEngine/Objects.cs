// Stand-in for the game engine's object model (the engine is not to be had here): objects, game
// objects with their components, and transforms, with only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool kept;

        public virtual string name { get; set; }

        // A destroyed object reads as null, as scripts that test `x == null` after Destroy expect.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame, or at once outside a frame.
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (Host.inFrame) Host.pendingDestroy.Add(obj);
            else obj.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The original is cast to GameObject, so passing a component throws here. The engine
            // instead clones the component's whole object and returns the copy's matching
            // component.
            var copy = ((GameObject)(Object)original).Clone(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var part in copy.Tree())
                foreach (var c in part.components.OfType<MonoBehaviour>().ToList()) Host.Wake(c);
            return (T)(Object)copy;
        }

        internal virtual void DestroyNow() => destroyed = true;
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag and calls nothing, whereas the engine runs OnEnable or OnDisable
        /// inside SetActive.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // A name, or a path "A/B/C" of names up the hierarchy; active objects only.
        public static GameObject Find(string path)
        {
            var names = path.Trim('/').Split('/');
            foreach (var go in all.ToList())
            {
                if (!go.activeInHierarchy) continue;
                var t = go.transform;
                int i = names.Length - 1;
                while (i >= 0 && t != null && t.name == names[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!path.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        // Runs Awake and OnEnable at once.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Host.Wake(b);
            return c;
        }

        // Calls the method, public or private, on every component of this object.
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (var c in components.ToList()) Host.Send(c, methodName, args);
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Tree()));

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParentLocal(parent, transform.localPosition, transform.localRotation);
            foreach (var c in components.Where(c => !(c is Transform))) copy.components.Add(c.CloneFor(copy));
            foreach (var child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal override void DestroyNow()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components) c.destroyed = true;
            transform.parent?.children.Remove(transform);
            all.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        internal Component CloneFor(GameObject owner)
        {
            // This is a shallow copy, so reference fields still point at the original's objects.
            // The engine's Instantiate repoints references that lie inside the copied hierarchy to
            // their copies.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.started = false;
            return c;
        }

        internal override void DestroyNow()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so no code runs when it is assigned, whereas the engine's enabled
        /// property calls OnEnable or OnDisable as it changes.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Calls the named method once that much game time has passed.
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        // Keeps the world position and rotation, so children move with their parent from then on.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentLocal(value, localPosition, localRotation);
                position = p;
                rotation = r;
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        internal void SetParentLocal(Transform newParent, Vector3 localPos, Quaternion localRot)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            localPosition = localPos;
            localRotation = localRot;
        }

        // Inactive children too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var n in path.Split('/'))
            {
                t = t.children.Find(c => c.name == n);
                if (t == null) return null;
            }
            return t;
        }

        public void LookAt(Transform target)
        {
            var direction = target.position - position;
            if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }
}
