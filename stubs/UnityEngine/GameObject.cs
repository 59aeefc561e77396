/* Stand-in for the Unity engine: objects, components, the transform tree and the life cycle of scripts. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        public string name;

        /// <summary>
        /// Clones the object with its children and components; fields that point into the original
        /// point at the matching clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // The copies take every field of the original through a memberwise copy, private and
            // unserialized ones too, whereas Unity's Instantiate carries over only serialized
            // fields.
            GameObject clone = original.Copy(map);
            foreach (object copy in map.Values)
            {
                for (Type type = copy.GetType(); type != typeof(object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(AllFields))
                    {
                        field.SetValue(copy, Remap(field.GetValue(copy), map));
                    }
                }
            }
            clone.name = original.name + "(Clone)";
            clone.transform.parent = null;
            clone.transform.SetParent(parent, false);
            return clone;
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object[] array)
            {
                var result = (Object[])array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    result[i] = (Object)Remap(array[i], map);
                }
                return result;
            }
            // Only Object arrays and Transform lists get their elements remapped here; any other
            // list field still holds the original's list and objects, while Unity remaps
            // serialized lists of object references too.
            if (value is List<Transform> list)
            {
                return list.ConvertAll(t => (Transform)Remap(t, map));
            }
            return value != null && map.TryGetValue(value, out object copy) ? copy : value;
        }

        protected internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        private List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.roots.Add(this);
            transform = (Transform)AddComponent(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in types)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : Engine.roots.Contains(this));

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.SetLive(activeInHierarchy && !Engine.building);
            return component;
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);
        public T[] GetComponents<T>() => components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        /// <summary>
        /// Brings the scripts here and below in line with whether they are active: Awake and OnEnable
        /// when they become so, OnDisable when they stop.
        /// </summary>
        internal void Refresh()
        {
            bool live = activeInHierarchy && !Engine.building;
            foreach (Component component in components.ToArray())
            {
                (component as MonoBehaviour)?.SetLive(live);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Refresh();
            }
        }

        internal void CollectLive(List<MonoBehaviour> list)
        {
            list.AddRange(Array.FindAll(GetComponents<MonoBehaviour>(), script => script.live));
            foreach (Transform child in transform)
            {
                child.gameObject.CollectLive(list);
            }
        }

        internal GameObject Copy(Dictionary<object, object> map)
        {
            var copy = (GameObject)Clone();
            map[this] = copy;
            copy.components = components.ConvertAll(c =>
            {
                var component = (Component)c.Clone();
                (component as MonoBehaviour)?.ResetLife();
                return (Component)(map[c] = component);
            });
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so switching it calls no OnEnable or OnDisable, unlike
        /// Unity, where enabled is a property that sends those messages.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool live;
        internal bool started;
        private bool awoken;
        private List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public IEnumerator steps;
            public float wake;
            public int frame;
        }

        /// <summary>
        /// Starts and steps the routine even when the object is inactive, whereas Unity refuses to
        /// start a coroutine on an inactive object.
        /// </summary>
        public void StartCoroutine(IEnumerator steps)
        {
            var routine = new Routine { steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        internal void StepRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                // Waits for a later frame, and for the game time of a WaitForSeconds.
                if (routines.Contains(routine) && routine.frame < Time.frames && Time.time >= routine.wake - 0.0001f)
                {
                    Step(routine);
                }
            }
        }

        private void Step(Routine routine)
        {
            routine.frame = Time.frames;
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
            }
            routine.wake = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        internal void SetLive(bool value)
        {
            if (live == value)
            {
                return;
            }
            live = value;
            if (value && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (!value)
            {
                routines.Clear();
            }
            if (enabled)
            {
                Call(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void ResetLife()
        {
            live = started = awoken = false;
            routines = new List<Routine>();
        }

        /// <summary>
        /// Calls a message such as Awake or Update, private methods too, where the script has it.
        /// </summary>
        internal void Call(string method)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        private List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; internal set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 position
        {
            // Only adds the parent's world position, so a parent's scale and rotation never move
            // or resize the child here, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent == null)
            {
                Engine.roots.Remove(gameObject);
            }
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (newParent == null)
            {
                Engine.roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.Refresh();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Reads and writes localPosition directly in this stub, while Unity measures the
            // anchored position from the anchors.
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
