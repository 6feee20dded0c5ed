/*
 * Uses reflection to copy the public state of one component onto a component of the same runtime
 * type on another GameObject.
 */
using UnityEngine;

public class ParticleEffectManager
{
    private GameManager gm { get { return GameManager.instance; } }

    public static void ChangeEffect(ParticleSystem target, string effPath)
    {
    }





    // 컴포넌트 값 모두 복사
    private T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        // Uses the runtime type rather than T and always adds a new component. It copies every
        // public field that GetFields returns, static fields included.
        System.Type type = original.GetType();
        var copy = destination.AddComponent(type);
        // Copied fields can be restricted with BindingFlags
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy as T;
    }

    /// <summary>
    /// Reuses a matching component already on destination or adds one. It then copies public
    /// instance fields and every public property with a setter except name, which on a Component
    /// would rename the GameObject.
    /// </summary>
    public static T CC<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        T copy = destination.GetComponent(type) as T;

        if (!copy)
        {
            copy = destination.AddComponent(type) as T;
        }

        System.Reflection.FieldInfo[] fields = type.GetFields();
        
        foreach (System.Reflection.FieldInfo field in fields)
        {
            if (field.IsStatic) continue;
            field.SetValue(copy, field.GetValue(original));
        }

        System.Reflection.PropertyInfo[] pinfos = type.GetProperties();

        foreach (System.Reflection.PropertyInfo pinfo in pinfos)
        {
            if (pinfo.CanWrite && pinfo.CanWrite && pinfo.Name != "name")
            {
                pinfo.SetValue(copy, pinfo.GetValue(original, null), null);
            }
        }
        return copy;
    }
}
