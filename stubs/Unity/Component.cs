// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (the Unity engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transformField;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        /// <summary>
        /// Any string is compared as it is here; Unity also reports a tag that is not defined as an
        /// error.
        /// </summary>
        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in go.components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        // Inactive objects in the scene are skipped; a template's objects all count.
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(go, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> list)
        {
            if (!g.activeInHierarchy && g.inScene) return;
            foreach (Component c in g.components)
                if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in g.transformField.children.ToArray())
                Collect(child.gameObject, list);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                Engine.RefreshComponent(this);
            }
        }

        public bool isActiveAndEnabled => enabledField && go != null && go.activeInHierarchy;
    }
}
