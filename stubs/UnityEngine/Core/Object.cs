// Stand-in for UnityEngine.Object: names, Unity's null rule, Destroy, Instantiate (cloning whole hierarchies), DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal int instanceId = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }
        public int GetInstanceID() { return instanceId; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return instanceId; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            if (typeof(GameObject).IsAssignableFrom(typeof(T)))
                return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).Cast<T>().ToArray();
            return Engine.Live<Component>().Where(c => c is T && (!(c is Behaviour b) || b.enabled)).Cast<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return Clone(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Clone(original, parent, true, position, rotation); }
        public static Object Instantiate(Object original) { return Instantiate<Object>(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }

        static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a GameObject nor a Component is shallow-copied, so the
            // copy keeps the original's name and instanceId, and with it the same GetInstanceID
            // and hash code; Unity gives such a clone a new instance ID and a name ending in
            // (Clone).
            if (src == null) return (T)original.MemberwiseClone();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            using (Engine.Deferred())
            {
                copy = CloneTree(src, map);
                Engine.SyncTree(copy);   // the copy's scripts wake when it is done, as a new object's do
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
                copy.name = src.name + "(Clone)";
                Transform t = copy.transform;
                if (parent != null) t.SetParent(parent, worldStays && !position.HasValue);
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            }
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.tag = src.tag; go.layer = src.layer; go.selfActive = src.selfActive;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = go.AttachComponent(c.GetType());
            foreach (Transform child in src.transform)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static readonly HashSet<string> engineAssemblies = new HashSet<string> { "UnityEngine", "TextMeshPro", "Steamworks" };

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object) && t != null; t = t.BaseType)
            {
                bool engine = engineAssemblies.Contains(t.Assembly.GetName().Name);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && !IsSerialized(f)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) return !typeof(Delegate).IsAssignableFrom(t);
            return t.IsSerializable && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engine)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array arr)
            {
                var a = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) a.SetValue(CopyValue(arr.GetValue(i), map, engine), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(CopyValue(e, map, engine));
                return l;
            }
            if (t.IsValueType || !t.IsSerializable) return v;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, f.IsNotSerialized ? f.GetValue(v) : CopyValue(f.GetValue(v), map, engine));
            return copy;
        }
    }
}
