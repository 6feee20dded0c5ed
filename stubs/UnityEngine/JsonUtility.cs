// Stand-in for UnityEngine's JsonUtility, over Newtonsoft.Json with Unity's rules: public
// fields and [SerializeField] private fields, no properties; null strings and arrays are
// written empty, as Unity writes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            // Newtonsoft writes whatever value it is given, so a top-level array, list or
            // primitive comes out as JSON here, while Unity's ToJson supports only an object of a
            // plain class or struct at the top.
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                List<Type> chain = new List<Type>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                {
                    chain.Insert(0, t);
                }
                foreach (Type t in chain)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        bool marked = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                        if (marked && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType))
                        {
                            members.Add(f);
                        }
                    }
                }
                return members;
            }

            private static bool Serializable(Type type)
            {
                if (typeof(IDictionary).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type))
                {
                    return false;
                }
                // Any value type passes, so a custom struct without [Serializable] is written
                // here, where Unity's serializer skips it; any array passes too, though Unity
                // skips multidimensional and jagged arrays.
                return type.IsValueType || type == typeof(string) || type.IsArray
                    || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    || type.IsDefined(typeof(SerializableAttribute), false);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                Type type = ((FieldInfo)member).FieldType;
                if (type == typeof(string) || type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    p.ValueProvider = new EmptyForNull(p.ValueProvider, type);
                }
                return p;
            }
        }

        // Reads a null string, array or list as an empty one.
        private sealed class EmptyForNull : IValueProvider
        {
            private readonly IValueProvider inner;
            private readonly Type type;

            public EmptyForNull(IValueProvider inner, Type type)
            {
                this.inner = inner;
                this.type = type;
            }

            public object GetValue(object target)
            {
                object value = inner.GetValue(target);
                if (value != null)
                {
                    return value;
                }
                if (type == typeof(string))
                {
                    return "";
                }
                if (type.IsArray)
                {
                    return Array.CreateInstance(type.GetElementType(), 0);
                }
                return Activator.CreateInstance(type);
            }

            public void SetValue(object target, object value)
            {
                inner.SetValue(target, value);
            }
        }
    }
}
