// Stand-in for the copy that UnityEngine's Object.Instantiate makes: the GameObject with its
// children and components, field values copied, references into the copy re-pointed at it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        // Returned by CopyValue when the copy keeps the value its own construction gave it.
        private static readonly object Keep = new object();
        private const int MaxDepth = 10;

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(source, map, sources);
            foreach (Component c in sources)
            {
                CopyFields(c, map[c], map, 0);
            }
            root.name = source.name + "(Clone)";
            if (parent != null)
            {
                root.transform.parentTransform = parent;
                parent.children.Add(root.transform);
            }
            else
            {
                root.transform.localPosition = source.transform.position;
                root.transform.localEulerAngles = source.transform.eulerAngles;
            }
            Runtime.Refresh(root);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject dst = new GameObject(src.name);
            dst.isActive = src.isActive;
            map[src] = dst;
            map[src.transform] = dst.transform;
            sources.Add(src.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = Runtime.CreateComponent(c.GetType());
                copy.gameObject = dst;
                dst.components.Add(copy);
                if (copy is MonoBehaviour)
                {
                    Runtime.AddBehaviour((MonoBehaviour)copy);
                }
                map[c] = copy;
                sources.Add(c);
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, sources);
                childCopy.transform.parentTransform = dst.transform;
                dst.transform.children.Add(childCopy.transform);
            }
            return dst;
        }

        // Copies the instance fields declared below Component (and the enabled flag), leaving
        // the hierarchy links and the lifecycle state to the copy.
        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                // Every instance field is copied, private ones included, whereas Unity's
                // Instantiate copies only serialized fields (public or [SerializeField], not
                // [NonSerialized]) and leaves the rest at the values the new instance's
                // construction gives.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && (f.Name == "parentTransform" || f.Name == "children"))
                    {
                        continue;
                    }
                    object value = CopyValue(f.GetValue(src), map, depth);
                    if (value != Keep)
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            // Unity copies a UnityEvent's persistent listeners into the copy; here the copy keeps
            // the event its own construction made, so listeners set in a scene file are not
            // carried over, and a field with no initializer stays null.
            if (value is Delegate || value is Events.UnityEventBase)
            {
                return Keep;
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                // Unity does not serialize multi-dimensional arrays, so its copy keeps the field's
                // initial value; here such an array is shallow-cloned, its elements shared with
                // the original.
                if (source.Rank != 1)
                {
                    return source.Clone();
                }
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object element = CopyValue(source.GetValue(i), map, depth + 1);
                    copy.SetValue(element == Keep ? null : element, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element = CopyValue(item, map, depth + 1);
                    copy.Add(element == Keep ? null : element);
                }
                return copy;
            }
            // A [Serializable] class of the game's own is copied member by member, as Unity's
            // serializer does; other objects (dictionaries, sets, ...) stay as the copy built them.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System") && depth < MaxDepth)
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return Keep;
        }
    }
}
