// Stand-in for UnityEngine.Object: fake null, Instantiate, Destroy, DontDestroyOnLoad (the Unity engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        // Unity's fake null: a destroyed object equals null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// In Unity's Equals, two different destroyed objects both count as null and so are equal.
        /// Here they are unequal, and a destroyed object passed in is not treated as null.
        /// </summary>
        public override bool Equals(object other) => other == null ? destroyed : ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
        // src always passes false: the copy keeps its local placement under parent.
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
            => (T)Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Clone(original, parent, position, rotation);

        // Deferred to the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) Engine.DestroyNow(obj);
        }

        /// <summary>
        /// For an object under a parent, this stub marks its whole root hierarchy. Unity applies
        /// DontDestroyOnLoad only to root objects and components on them.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // original is a GameObject or a component of one (all that src copies).
        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? ((Component)original).gameObject;

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);

            Transform rt = root.transform;
            if (parent != null)
            {
                rt.parentT = parent;
                parent.children.Add(rt);
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            Engine.EnterScene(root, parent == null || parent.gameObject.inScene);
            Engine.Refresh(root);
            return map[original];
        }

        // Copies objects and components (fresh instances, fields filled in later).
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfField = src.activeSelfField;
            go.blank = src.blank;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cgo = CopyTree(child.gameObject, map);
                cgo.transform.parentT = go.transform;
                go.transform.children.Add(cgo.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> FieldsOf(Type t)
        {
            if (!fieldCache.TryGetValue(t, out var list))
            {
                list = new List<FieldInfo>();
                for (Type k = t; k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
                    list.AddRange(k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fieldCache[t] = list;
            }
            return list;
        }

        // A [Serializable] class goes through Unity's serializer: a copy of its fields, where a null string comes out "".
        static bool IsSerializedClass(object v) => v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable);

        // A component that a prefab holds comes out of the serializer.
        internal static void Deserialize(Component c)
        {
            foreach (FieldInfo f in FieldsOf(c.GetType()))
                if (f.GetValue(c) is object v && IsSerializedClass(v)) f.SetValue(c, CloneSerialized(v));
        }

        static object CloneSerialized(object v)
        {
            object c = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(c, f.FieldType == typeof(string) ? f.GetValue(v) ?? "" : f.GetValue(v));
            return c;
        }

        // Field values go over to the copy; references into the copied hierarchy point at the copies.
        // Other reference objects that the copy's constructor made itself (events, lists) stay the copy's own.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                dt.localPos = st.localPos;
                dt.localRot = st.localRot;
                dt.localScl = st.localScl;
                if (st is RectTransform sr) ((RectTransform)dt).CopyRect(sr);
                return;
            }
            if (src is Behaviour sb) ((Behaviour)dst).enabledField = sb.enabledField;
            // Every instance field declared below MonoBehaviour, Behaviour and Component is
            // copied, private and [NonSerialized] ones included. Unity's Instantiate copies only
            // serialized fields and leaves the rest as the constructor set them.
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                object v = f.GetValue(src);
                if (v is Object o)
                    f.SetValue(dst, map.TryGetValue(o, out var m) ? m : o);
                else if (v is Array arr)
                {
                    // The array is a shallow copy, so elements that are serializable classes stay
                    // shared with the source. Unity's serializer gives the copy its own.
                    var na = (Array)arr.Clone();
                    for (int i = 0; i < na.Length; i++)
                        if (na.GetValue(i) is Object e && map.TryGetValue(e, out var me)) na.SetValue(me, i);
                    f.SetValue(dst, na);
                }
                else if (v != null && !f.FieldType.IsValueType && v.GetType() != typeof(string) && f.GetValue(dst) != null)
                {
                    // A non-null source list is copied only into a list the copy's own constructor
                    // made. If the copy holds null there, the final else hands it the source's own
                    // list or object, so both share it. A null source field also stays null, where
                    // Unity's serializer would fill a serializable class field with a new
                    // instance.
                    if (v is IList srcList && f.GetValue(dst) is IList dstList && !dstList.IsFixedSize)
                    {
                        dstList.Clear();
                        foreach (object e in srcList)
                            dstList.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
                    }
                    else if (IsSerializedClass(v))
                        f.SetValue(dst, CloneSerialized(v));
                }
                else
                    f.SetValue(dst, v);
            }
        }
    }
}
