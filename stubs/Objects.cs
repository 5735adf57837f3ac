// Stand-in for the Unity engine: objects, components and transforms, with no rendering or asset pipeline.
using System;
using System.Collections.Generic;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        /// <summary>
        /// Copies the object with its children and components, as a root named "NAME(Clone)".
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return original.Copy(null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation.value;
            return copy;
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            PlayerLoop.doomed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.all.Where(x => x.activeInHierarchy).SelectMany(x => x.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>
        /// Any text is taken as a tag here, unlike Unity, which throws when a tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Joins the scene as an active root; a RectTransform among the types replaces the Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            all.Add(this);
            foreach (Type type in components.Where(x => x != typeof(RectTransform)))
            {
                // Components are only constructed here and no Awake or OnEnable runs, unlike
                // Unity, where AddComponent on an active object runs Awake at once.
                AddComponent(type);
            }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity would also call OnEnable or OnDisable on the
            // object's scripts.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// This object and those below it, active ones only.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(x => x.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// An active object by name, or by path from a root ("a/b/c").
        /// </summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            string first = slash < 0 ? name : name.Substring(0, slash);
            foreach (GameObject root in all.Where(x => x.name == first && (slash < 0 || x.transform.parent == null)))
            {
                Transform found = slash < 0 ? root.transform : root.transform.Find(name.Substring(slash + 1));
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Field values are copied; a root copy takes the original's world position and rotation.
        /// </summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform = (Transform)transform.Clone(copy);
            if (parent == null)
            {
                copy.transform.localPosition = transform.position;
                copy.transform.localRotation = transform.rotation;
            }
            else
            {
                copy.transform.parent = parent;
                parent.children.Add(copy.transform);
            }
            // Field values are copied as they stand, so a field pointing into the copied hierarchy
            // still points at the original. Unity instead points such fields at the matching
            // clones.
            copy.components.AddRange(components.Select(x => x.Clone(copy)));
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        /// <summary>
        /// Looks on this object, then on its parents.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                T found = current.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        internal virtual Component Clone(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Numerics.Quaternion localRotation = Numerics.Quaternion.Identity;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; internal set; }

        public int childCount => children.Count;

        internal Numerics.Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        /// <summary>
        /// Parent scale is ignored here, unlike Unity, where each parent's scale also stretches the
        /// local position.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + Turn(parent.rotation, localPosition);

        /// <summary>
        /// World rotation in degrees, applied Z, then X, then Y.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Numerics.Quaternion q = rotation;
                float sinYawCosPitch = 2 * (q.W * q.Y + q.X * q.Z);
                float cosYawCosPitch = 1 - 2 * (q.X * q.X + q.Y * q.Y);
                float x = MathF.Atan2(2 * (q.W * q.X - q.Y * q.Z), MathF.Sqrt(sinYawCosPitch * sinYawCosPitch + cosYawCosPitch * cosYawCosPitch));
                float y = MathF.Atan2(sinYawCosPitch, cosYawCosPitch);
                float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
            set
            {
                Numerics.Quaternion world = Euler(value.x, value.y, value.z);
                localRotation = parent == null ? world : Numerics.Quaternion.Inverse(parent.rotation) * world;
            }
        }

        /// <summary>
        /// A child by name, or by path down from this one, active or not; null when missing.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(x => x.gameObject.name == name);
            }
            return found;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Numerics.Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            Numerics.Quaternion undo = newParent == null ? Numerics.Quaternion.Identity : Numerics.Quaternion.Inverse(newParent.rotation);
            localRotation = undo * worldRotation;
            localPosition = newParent == null ? worldPosition : Turn(undo, worldPosition - newParent.position);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation *= Euler(xAngle, yAngle, zAngle);
        }

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            localPosition = localPosition + Turn(localRotation, translation);
        }

        internal static Vector3 Turn(Numerics.Quaternion rotation, Vector3 v)
        {
            Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), rotation);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        private static Numerics.Quaternion Euler(float x, float y, float z)
        {
            return Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad);
        }

        private static float Degrees(float radians)
        {
            // Angles are rounded to three decimals here, unlike Unity, which returns them
            // unrounded; both give values from 0 up to 360.
            float degrees = MathF.Round(radians / Mathf.Deg2Rad, 3);
            return degrees < 0 ? degrees + 360 : Math.Abs(degrees);
        }

        internal override Component Clone(GameObject owner)
        {
            Transform copy = (Transform)base.Clone(owner);
            copy.children = new List<Transform>();
            copy.parent = null;
            return copy;
        }
    }

    /// <summary>
    /// The Transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect;
    }
}
