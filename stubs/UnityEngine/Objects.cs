// Stand-in for the Unity engine, not the engine: objects, components and transforms as src/ and
// example/ call them, written from those callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Removed at the end of the frame in which t seconds of scaled time have passed.
        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));
        public static void DestroyObject(Object obj, float t = 0) => Destroy(obj, t);

        public static Object Instantiate(Object original) => Instantiate(original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, copy =>
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });

        // Clones the object with its children and components. Field values are copied, and those that
        // pointed inside the original point to the same place in the clone.
        static Object Instantiate(Object original, Action<GameObject> place)
        {
            var clones = new Dictionary<Object, Object>();
            var copy = Copy((original as Component)?.gameObject ?? (GameObject)original, clones);
            foreach (var (from, to) in clones)
                for (var type = from.GetType(); from is Component && type != typeof(Transform) && type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(from);
                        // Every field is copied, private and unserialized ones too, unlike Unity,
                        // whose Instantiate copies only serialized fields.
                        field.SetValue(to, value is Object o && clones.TryGetValue(o, out var clone) ? clone : value);
                    }
            place?.Invoke(copy);
            Engine.Add(copy);
            return clones[original];
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> clones)
        {
            // The copy keeps the original's name, unlike Unity, which appends "(Clone)" to it.
            var copy = new GameObject(original.name) { tag = original.tag };
            clones[original] = copy;
            clones[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components.Skip(1))
                clones[component] = copy.AddComponent(component.GetType());
            foreach (var child in original.transform.children)
                Copy(child.gameObject, clones).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly List<Component> components = new();
        public readonly Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (var type in components)
                AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// Any tag is accepted here. Unity throws for a tag that is not defined in the project's
        /// tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public bool enabled = true;
        public Transform transform => gameObject.transform;
        public GUIText guiText => gameObject.GetComponent<GUIText>();
        public Renderer renderer => gameObject.GetComponent<Renderer>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));

        // Calls the script's method of that name, if it has one, as the engine's messages do.
        internal void Send(string message, params object[] args)
        {
            try
            {
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{GetType().Name}.{message}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Transform parent;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public void SetParent(Transform p)
        {
            // Keeps localPosition and leaves the child in any former parent's list, unlike Unity's
            // SetParent, which by default keeps the world position and moves the child out of its
            // old parent.
            parent = p;
            p.children.Add(this);
        }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = (parent is null ? value : Quaternion.Inverse(parent.rotation) * value).normalized;
        }

        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? rotation * translation : translation;
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        // Turns +z toward the target with no roll, so that up stays on the world's side.
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            rotation = Quaternion.Euler(-MathF.Asin(d.y / MathF.Sqrt(d.sqrMagnitude)) / Quaternion.Rad, MathF.Atan2(d.x, d.z) / Quaternion.Rad, 0);
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    // Axis-aligned, centred on its object.
    public class BoxCollider : Component
    {
        public Vector3 size = new(1, 1, 1);
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class Renderer : Component { }

    public class GUIText : Component
    {
        public string text = "";
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true until Pause, unlike Unity, where it also turns false when the clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class GUISkin : Object { }

    public class Texture : Object { }
}
