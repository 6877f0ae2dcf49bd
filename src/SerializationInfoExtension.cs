/*
 * Adds typed reads and flattened list and dictionary storage on top of SerializationInfo. AddList
 * writes a "<name>.Count" entry plus one entry per element named "<name>.<index>", and GetList
 * reads that same layout back. The dictionary helpers use this layout twice, keys under
 * "<name>.Keys" and values under "<name>.Values", and pair them again by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// SerializationInfo 的扩展方法。
    /// 集合以数组保存（MySerializationBinder 只放行已登记的类型及其数组，不放行 List、Dictionary）。
    /// </summary>
    public static class SerializationInfoExtension
    {
        /// <summary>
        /// 读取指定类型的值；枚举类型可由保存的整数值读出
        /// </summary>
        public static T GetValue<T>(this SerializationInfo info, string name)
        {
            if (typeof(T).IsEnum)
            {
                // Enums are read as a plain object and then converted, so both a stored integer
                // and a boxed enum load.
                return (T)Enum.ToObject(typeof(T), info.GetValue(name, typeof(object)));
            }
            return (T)info.GetValue(name, typeof(T));
        }

        public static void AddList<T>(this SerializationInfo info, string name, IEnumerable<T> items)
        {
            var array = items.ToArray();
            // Example: three items under "Tags" produce "Tags.Count" = 3 and the entries "Tags.0",
            // "Tags.1" and "Tags.2".
            info.AddValue(name + ".Count", array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                info.AddValue(name + "." + i, array[i]);
            }
        }

        public static IEnumerable<T> GetList<T>(this SerializationInfo info, string name)
        {
            var count = info.GetInt32(name + ".Count");
            // ToArray reads every entry immediately instead of deferring the reads until the
            // result is enumerated.
            return Enumerable.Range(0, count).Select(i => info.GetValue<T>(name + "." + i)).ToArray();
        }

        public static void ReadList<T>(this SerializationInfo info, string name, ICollection<T> items)
        {
            foreach (var item in info.GetList<T>(name))
            {
                items.Add(item);
            }
        }

        public static void AddDictionary<TKey, TValue>(this SerializationInfo info, string name, IDictionary<TKey, TValue> items)
        {
            info.AddList(name + ".Keys", items.Keys);
            // The reader pairs keys and values by index, so this relies on Keys and Values
            // enumerating in the same order.
            info.AddList(name + ".Values", items.Values);
        }

        public static Dictionary<TKey, TValue> GetDictionary<TKey, TValue>(this SerializationInfo info, string name)
        {
            // Zip stops at the shorter of the two lists, and ToDictionary throws on a duplicate
            // key.
            return info.GetList<TKey>(name + ".Keys")
                .Zip(info.GetList<TValue>(name + ".Values"), (key, value) => new KeyValuePair<TKey, TValue>(key, value))
                .ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
