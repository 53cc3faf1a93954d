// Stand-in for the Unity engine's object model: UnityEngine.Object, GameObject, Component,
// Transform, RectTransform and MonoBehaviour. Written from what the game's scripts call; it draws
// nothing. Every game object carries one RectTransform as its transform.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The first component of type T on an object that is active in the scene.
        /// </summary>
        public static T FindObjectOfType<T>()
        {
            return Engine.Scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Clones the hierarchy as a new root of the scene. Fields of the copied components that
        /// point inside the original point at the clone's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject clone = original.Copy(map);
            clone.name = original.name + "(Clone)";
            clone.transform.anchoredPosition = new Vector2(position.x, position.y);
            foreach (object part in map.Values)
                if (part is Component component)
                    component.Remap(map);
            Engine.Wake(clone);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal GameObject parent;
        internal readonly List<GameObject> children = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            Engine.Scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public RectTransform transform => (RectTransform)components[0];

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was && !activeInHierarchy)
                Coroutine.StopInactive();
            if (!was && activeInHierarchy)
                Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object first, then its children depth first; inactive objects are skipped unless
        /// includeInactive is set.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return default;
            T own = GetComponent<T>();
            return own != null ? own : children.Select(c => c.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// The first object active in the scene with this name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.SelfAndDescendants()));
        }

        internal IEnumerable<Component> Components => components;

        internal GameObject Copy(Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.components.Clear();
            map[this] = copy;
            foreach (Component component in components)
            {
                Component part = component.CloneTo(copy);
                copy.components.Add(part);
                map[component] = part;
            }
            foreach (GameObject child in children)
                child.Copy(map).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        /// <summary>
        /// Points fields that refer to parts of the original hierarchy at the clone's parts.
        /// </summary>
        internal void Remap(Dictionary<object, object> map)
        {
            for (System.Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is Object && map.TryGetValue(value, out object mapped))
                        field.SetValue(this, mapped);
                    else if (value is Object[] items)
                    {
                        var copy = (Object[])items.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out mapped))
                                copy[i] = (Object)mapped;
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 angles;

        /// <summary>
        /// Read back as Unity reads it from the rotation, each angle in [0, 360): 360 gives 0 and
        /// -90 gives 270.
        /// </summary>
        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z));
        }

        static float Degrees(float angle) => (angle % 360 + 360) % 360;

        public void SetParent(Transform parent)
        {
            GameObject self = gameObject;
            self.parent?.children.Remove(self);
            self.parent = parent?.gameObject;
            self.parent?.children.Add(self);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; the engine resumes it after Update. An
        /// inactive object cannot start one.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            coroutine.Advance();
            return coroutine;
        }

        internal override Component CloneTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneTo(owner);
            copy.awake = false;
            copy.started = false;
            return copy;
        }
    }
}
