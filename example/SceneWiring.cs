using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the scene file's part: every serialized field a script leaves empty is filled as the
/// editor would have it. A field of one of the game's component types gets the scene's component
/// of that type (one per type, made on first need, on an object named after the type); a field
/// of an engine type gets a blank object of its own, a child of its owner named after the field.
/// Empty save keys get a key of their own, strings are "" and arrays and lists exist.
/// </summary>
public static class SceneWiring
{
    static readonly Assembly game = typeof(GameManager).Assembly;
    static readonly Dictionary<Type, List<Component>> components = new Dictionary<Type, List<Component>>();
    static readonly Queue<Component> unwired = new Queue<Component>();
    static readonly Dictionary<Type, Component> prefabs = new Dictionary<Type, Component>();

    /// <summary>
    /// Starts a scene: nothing of the one before is reused.
    /// </summary>
    public static void Clear()
    {
        components.Clear();
        unwired.Clear();
        prefabs.Clear();
    }

    /// <summary>
    /// A new component of type T on an object of its own: "T" for the first, "T#2" for the next.
    /// </summary>
    public static T Add<T>() where T : Component
    {
        return (T)Add(typeof(T));
    }

    public static Component Add(Type type)
    {
        List<Component> list;
        if (!components.TryGetValue(type, out list))
        {
            list = new List<Component>();
            components[type] = list;
        }
        var obj = new GameObject(list.Count == 0 ? type.Name : type.Name + "#" + (list.Count + 1));
        Component c = obj.AddComponent(type);
        list.Add(c);
        unwired.Enqueue(c);
        return c;
    }

    /// <summary>
    /// The prefab of a pooled type: a wired object with a T that stays out of the scene, to be
    /// copied by Instantiate.
    /// </summary>
    public static T Prefab<T>() where T : Component
    {
        return (T)Prefab(typeof(T));
    }

    public static Component Prefab(Type type)
    {
        Component c;
        if (!prefabs.TryGetValue(type, out c))
        {
            var obj = new GameObject(type.Name);
            c = obj.AddComponent(type);
            prefabs[type] = c;
            Wire(c, obj, 0);
            EngineHost.RegisterPrefab("Prefabs/" + type.Name, obj);
        }
        return c;
    }

    /// <summary>
    /// The object at path (names split by '/') under parent, made where missing, with the
    /// components asked for.
    /// </summary>
    public static GameObject Child(GameObject parent, string path, params Type[] types)
    {
        Transform t = parent.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(t);
            }
            t = next;
        }
        foreach (Type type in types)
        {
            if (t.gameObject.GetComponent(type) == null)
            {
                t.gameObject.AddComponent(type);
            }
        }
        return t.gameObject;
    }

    /// <summary>
    /// A component of type T on an object the scene already has, as the scene's one of that type.
    /// </summary>
    public static T AddTo<T>(GameObject obj) where T : Component
    {
        T c = obj.AddComponent<T>();
        components[typeof(T)] = new List<Component> { c };
        unwired.Enqueue(c);
        return c;
    }

    /// <summary>
    /// The scene's component of type T, made if the scene has none yet.
    /// </summary>
    public static T Get<T>() where T : Component
    {
        return (T)Get(typeof(T));
    }

    public static Component Get(Type type)
    {
        List<Component> list;
        if (components.TryGetValue(type, out list))
        {
            return list[0];
        }
        foreach (var pair in components)
        {
            if (type.IsAssignableFrom(pair.Key))
            {
                return pair.Value[0];
            }
        }
        return Add(type);
    }

    /// <summary>
    /// Fills the empty fields of every component made so far, and of those this makes.
    /// </summary>
    public static void WireAll()
    {
        while (unwired.Count > 0)
        {
            Component c = unwired.Dequeue();
            Wire(c, c.gameObject, 0);
        }
    }

    static void Wire(object target, GameObject owner, int depth)
    {
        for (Type t = target.GetType(); t != null && t.Assembly == game; t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (IsSerialized(field))
                {
                    WireField(target, field, owner, depth);
                }
            }
        }
    }

    static bool IsSerialized(FieldInfo field)
    {
        if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(field.FieldType))
        {
            return false;
        }
        return field.IsPublic || field.IsDefined(typeof(SerializeField));
    }

    static void WireField(object target, FieldInfo field, GameObject owner, int depth)
    {
        Type type = field.FieldType;
        object value = field.GetValue(target);
        bool hidden = field.IsDefined(typeof(HideInInspector));
        if (type == typeof(string))
        {
            if (string.IsNullOrEmpty((string)value))
            {
                field.SetValue(target, IsSaveKey(field.Name) ? owner.name + "." + field.Name : "");
            }
        }
        else if (type.IsArray && !IsKept(type.GetElementType()))
        {
            // The editor keeps no array of a class it can't save.
        }
        else if (type.IsArray)
        {
            Type element = type.GetElementType();
            var array = (Array)value;
            if (array == null)
            {
                array = Array.CreateInstance(element, 0);
                field.SetValue(target, array);
            }
            for (int i = 0; i < array.Length; i++)
            {
                object item = array.GetValue(i);
                if (element == typeof(string) && string.IsNullOrEmpty((string)item))
                {
                    array.SetValue(IsSaveKey(field.Name) ? owner.name + "." + field.Name + i : "", i);
                }
                else if (IsEmpty(item) && !hidden)
                {
                    array.SetValue(Make(element, field.Name + i, owner, depth), i);
                }
                else if (item != null && IsPlainSerializable(element) && depth < 4)
                {
                    Wire(item, owner, depth + 1);
                }
            }
        }
        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            if (value == null)
            {
                field.SetValue(target, Activator.CreateInstance(type));
            }
        }
        else if (IsEmpty(value) && !hidden)
        {
            field.SetValue(target, Make(type, field.Name, owner, depth));
        }
        else if (value != null && IsPlainSerializable(type) && depth < 4)
        {
            Wire(value, owner, depth + 1);
        }
    }

    // Whether the editor saves a value of this type: numbers, strings, enums, its own objects and
    // serializable classes.
    static bool IsKept(Type type)
    {
        return !type.IsClass || type == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(type)
            || type.IsDefined(typeof(SerializableAttribute));
    }

    // A save key is named after saving; a "*_string" (HelperBox.seed_save_string) is the text
    // saved, which the scene leaves empty.
    static bool IsSaveKey(string name)
    {
        return name.Contains("save") && !name.EndsWith("_string");
    }

    // Unity's null: a destroyed object counts as empty too.
    static bool IsEmpty(object value)
    {
        var obj = value as UnityEngine.Object;
        return value == null || (obj is UnityEngine.Object && obj == null);
    }

    // A class the editor keeps by value: the game's own serializable classes, and big numbers.
    static bool IsPlainSerializable(Type type)
    {
        return type.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute))
            && (type.Assembly == game || type == typeof(Keiwando.BigInteger.BigInteger));
    }

    // What the editor would have put in an empty field of this type, or null if it can't be made.
    static object Make(Type type, string name, GameObject owner, int depth)
    {
        if (type.IsAbstract || type.IsInterface || type.IsGenericTypeDefinition)
        {
            return null;
        }
        if (typeof(PoolableObject).IsAssignableFrom(type))
        {
            return Prefab(type);
        }
        if (typeof(Component).IsAssignableFrom(type) && type.Assembly == game)
        {
            return Get(type);
        }
        if (type == typeof(GameObject))
        {
            return Blank(name, owner);
        }
        if (type == typeof(Transform))
        {
            return Blank(name, owner).transform;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Blank(name, owner).AddComponent(type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        if (IsPlainSerializable(type) && depth < 4)
        {
            // Made as the editor makes it: its constructor if it has one, else blank (a big
            // number is then 0).
            object item = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            Wire(item, owner, depth + 1);
            return item;
        }
        return null;
    }

    static GameObject Blank(string name, GameObject owner)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(owner.transform);
        return obj;
    }
}
