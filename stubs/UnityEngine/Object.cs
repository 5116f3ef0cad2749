// Stand-in for the Unity engine: objects, components and behaviours of a scene.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool alive => !destroyed;

        public static implicit operator bool(Object obj) => obj != null && obj.alive;

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Component component)
            {
                GameObject copy = component.gameObject.Copy();
                return (T)(Object)copy.components[component.gameObject.components.IndexOf(component)];
            }
            return (T)(Object)((GameObject)(Object)original).Copy();
        }

        public static void Destroy(Object obj)
        {
            // Destruction here is immediate: the object tests false and leaves the scene list at
            // once, whereas Unity delays destruction until after the current Update loop.
            obj.destroyed = true;
            Engine.objects.Remove(obj as GameObject);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            List<T> found = Engine.Components<T>();
            return found.Count > 0 ? found[0] : null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (Engine.live) Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity would also call OnEnable or OnDisable on the
            // object's behaviours.
            activeSelf = value;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(go => go.activeSelf && go.tag == tag).ToArray();
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.components.Clear();
            foreach (Component component in components)
            {
                Component c = component.Clone();
                c.gameObject = copy;
                copy.components.Add(c);
            }
            copy.transform = copy.GetComponent<Transform>();
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool alive => !destroyed && gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && alive && gameObject.activeSelf) method.Invoke(this, args);
        }
    }
}
