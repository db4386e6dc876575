/*
 * Converts objects to a Base64 string of raw binary values and back by walking their types
 * recursively. Write and Read handle the same cases in a matching order: a null flag, then enum,
 * DateTime, primitive or string, byte array, dictionary, list or array, and finally plain fields.
 * The stream holds no type or field names, so Read can rebuild it only when given the exact type
 * the writer used. ToByteString and FromByteString wrap this in a MemoryStream.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Assets.Tools.Script.Helper
{
    /// <summary>
    /// Binary serialization of [Serializable] objects to a Base64 string: their instance fields in
    /// declaration order, so the type must not change between save and load.
    /// </summary>
    public static class SeralizeHelper
    {
        public static string ToByteString(object obj)
        {
            MemoryStream stream = new MemoryStream();
            // The runtime type is used here, so FromByteString must be asked for that same type. A
            // null obj throws at GetType.
            Write(new BinaryWriter(stream), obj.GetType(), obj);
            return Convert.ToBase64String(stream.ToArray());
        }

        public static T FromByteString<T>(string str)
        {
            return (T)Read(new BinaryReader(new MemoryStream(Convert.FromBase64String(str))), typeof(T));
        }

        private static FieldInfo[] Fields(Type t)
        {
            // Every type reached field by field must carry [Serializable], or the whole call fails
            // with this exception.
            if (!t.IsDefined(typeof(SerializableAttribute), false)) throw new SerializationException(t + " is not serializable");
            // MetadataToken order follows declaration order within a type, which gives Write and
            // Read the same field sequence.
            return t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false)).OrderBy(f => f.MetadataToken).ToArray();
        }

        private static Type ItemType(Type t, int index)
        {
            // Arrays use their element type, and generic collections use the argument at index:
            // Dictionary<string,int> gives string for 0 and int for 1.
            return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[index];
        }

        private static void Write(BinaryWriter w, Type t, object v)
        {
            if (!t.IsValueType)
            {
                // A reference value is written as true followed by the value, or as a lone false
                // for null; Read consumes this flag first.
                w.Write(v != null);
                if (v == null) return;
            }
            // Enums of any underlying type are widened to Int64, which Read turns back with
            // Enum.ToObject.
            if (t.IsEnum) w.Write(Convert.ToInt64(v));
            else if (t == typeof(DateTime)) w.Write(((DateTime)v).ToBinary());
            else if (t.IsPrimitive || t == typeof(string)) typeof(BinaryWriter).GetMethod("Write", new[] { t }).Invoke(w, new[] { v });
            else if (t == typeof(byte[]))
            {
                // The length goes first because ReadBytes needs the count to read the bytes back.
                w.Write(((byte[])v).Length);
                w.Write((byte[])v);
            }
            else if (v is IDictionary)
            {
                // The count is followed by alternating key and value, each written with the types
                // from the declared generic arguments.
                w.Write(((IDictionary)v).Count);
                foreach (DictionaryEntry e in (IDictionary)v)
                {
                    Write(w, ItemType(t, 0), e.Key);
                    Write(w, ItemType(t, 1), e.Value);
                }
            }
            else if (v is IList)
            {
                w.Write(((IList)v).Count);
                // Arrays also land here because Array implements IList, and ItemType gives them
                // their element type.
                foreach (object e in (IList)v) Write(w, ItemType(t, 0), e);
            }
            else foreach (FieldInfo f in Fields(t)) Write(w, f.FieldType, f.GetValue(v));
        }

        private static object Read(BinaryReader r, Type t)
        {
            if (!t.IsValueType && !r.ReadBoolean()) return null;
            if (t.IsEnum) return Enum.ToObject(t, r.ReadInt64());
            if (t == typeof(DateTime)) return DateTime.FromBinary(r.ReadInt64());
            // The reader method is chosen by type name, so Int32 maps to ReadInt32 and Single to
            // ReadSingle.
            if (t.IsPrimitive || t == typeof(string)) return typeof(BinaryReader).GetMethod("Read" + t.Name).Invoke(r, null);
            if (t == typeof(byte[])) return r.ReadBytes(r.ReadInt32());
            int count;
            if (t.IsArray)
            {
                // Arrays cannot be created by Activator, so one is made at the stored length and
                // then filled element by element.
                Array array = Array.CreateInstance(t.GetElementType(), count = r.ReadInt32());
                for (int i = 0; i < count; i++) array.SetValue(Read(r, t.GetElementType()), i);
                return array;
            }
            // Passing true lets a non-public parameterless constructor be used, but the type still
            // needs one.
            object obj = Activator.CreateInstance(t, true);
            if (obj is IDictionary)
            {
                count = r.ReadInt32();
                // C# evaluates arguments left to right, so the key is read before the value, as
                // Write wrote them.
                for (int i = 0; i < count; i++) ((IDictionary)obj).Add(Read(r, ItemType(t, 0)), Read(r, ItemType(t, 1)));
            }
            else if (obj is IList)
            {
                count = r.ReadInt32();
                for (int i = 0; i < count; i++) ((IList)obj).Add(Read(r, ItemType(t, 0)));
            }
            else foreach (FieldInfo f in Fields(t)) f.SetValue(obj, Read(r, f.FieldType));
            return obj;
        }
    }
}
