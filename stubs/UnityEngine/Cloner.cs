// Part of the engine stand-in: copies serialized fields when Instantiate clones a hierarchy, as the
// engine's serializer does (public or [SerializeField] fields; references into the clone remapped,
// lists, arrays and [Serializable] classes deep-copied, other objects shared).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static void CopyFields(object psource, object ptarget, Dictionary<Object, Object> pmap)
        {
            foreach (FieldInfo f in Serialized(psource.GetType()))
                f.SetValue(ptarget, Copy(f.GetValue(psource), f.FieldType, pmap));
        }

        private static FieldInfo[] Serialized(Type ptype)
        {
            FieldInfo[] found;
            if (fields.TryGetValue(ptype, out found))
                return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = ptype; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        continue;
                    if (CanSerialize(f.FieldType))
                        list.Add(f);
                }
            }
            found = list.ToArray();
            fields[ptype] = found;
            return found;
        }

        private static bool CanSerialize(Type ptype)
        {
            if (ptype.IsArray)
                return ptype.GetArrayRank() == 1 && CanSerialize(ptype.GetElementType());
            // Nested containers are accepted here, such as List<List<int>> or int[][], through
            // this recursion; the engine's serializer skips such fields.
            if (ptype.IsGenericType && ptype.GetGenericTypeDefinition() == typeof(List<>))
                return CanSerialize(ptype.GetGenericArguments()[0]);
            if (ptype.IsPrimitive || ptype.IsEnum || ptype == typeof(string) || typeof(Object).IsAssignableFrom(ptype))
                return true;
            return IsOwnSerializable(ptype);
        }

        private static bool IsOwnSerializable(Type ptype)
        {
            return ptype.Assembly == typeof(Cloner).Assembly && ptype.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(ptype) && !ptype.IsInterface;
        }

        private static object Copy(object pvalue, Type ptype, Dictionary<Object, Object> pmap)
        {
            // A null field of a [Serializable] class stays null in the clone here, while the
            // engine's serializer fills such a field with a new instance.
            if (pvalue == null)
                return null;
            Object uo = pvalue as Object;
            if (uo != null)
            {
                Object mapped;
                return pmap.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            if (ptype.IsArray)
            {
                Array source = (Array)pvalue;
                Type element = ptype.GetElementType();
                Array copy = Array.CreateInstance(element, source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(Copy(source.GetValue(i), element, pmap), i);
                return copy;
            }
            if (pvalue is IList && ptype.IsGenericType)
            {
                Type element = ptype.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(ptype);
                foreach (object item in (IList)pvalue)
                    copy.Add(Copy(item, element, pmap));
                return copy;
            }
            if (!ptype.IsValueType && IsOwnSerializable(ptype))
            {
                // The copy keeps the value's runtime type and that type's fields; the engine's
                // serializer uses the field's declared type, so a derived instance becomes its
                // base type there.
                object copy = Activator.CreateInstance(pvalue.GetType(), true);
                CopyFields(pvalue, copy, pmap);
                return copy;
            }
            return pvalue;
        }
    }
}
