// Stand-in for UnityEngine.GameObject (the Unity engine is not available here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformField;
        internal bool activeSelfField = true;
        internal bool inScene;            // false for prefab templates from Resources
        internal bool blank;              // placeholder: Find/GetComponent create what is missing
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            Engine.EnterScene(this, true);
            foreach (Type t in components) AddComponent(t);
            Engine.Refresh(this);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transformField = rect ? new RectTransform() : new Transform();
            transformField.go = this;
            this.components.Add(transformField);
        }

        public Transform transform => transformField;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !inScene || !activeSelfField) return false;
                Transform p = transformField.parentT;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transformField is RectTransform)) transformField.BecomeRect();
                return transformField;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (Find(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.RefreshComponent(c);
            return c;
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        // On a blank placeholder a missing component is added on first lookup, as the prefab's serializer gives it.
        public T GetComponent<T>()
        {
            Type type = typeof(T);
            Component c = Find(type);
            // Unity's GetComponent only looks and gives null for a missing component; here a blank
            // placeholder adds the missing component and passes it to Deserialize.
            if (c == null && blank && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                Deserialize(c = AddComponent(type));
            return (T)(object)c;
        }

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Searches the active objects of the loaded scenes; "a/b" matches a path.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transformField;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t == null || t.name != parts[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parentT == null)) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
