/*
 * Stores string key/value pairs in a SortedDictionary ordered by ordinal comparison, where a null
 * value means the key is absent. Set removes a key when given null, Get returns null for a missing
 * key, and the indexer routes through both. Because entries stay sorted by key, AreEqual can
 * compare two sets pair by pair. Serialization writes the entries with AddDictionary and reads
 * them back with GetDictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 字符串类型的属性集（键值对），键按序数（Ordinal）排序
	/// </summary>
	[Serializable]
	public class StringProperties : ICesModel<StringProperties>, ISerializable
	{
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		private const int schema = 1;

		/// <summary>
		/// Ordinal ordering compares character codes, so "B" sorts before "a".
		/// </summary>
		private SortedDictionary<string, string> _items = new SortedDictionary<string, string>(StringComparer.Ordinal);

		/// <summary>
		/// 构造一个空的属性集
		/// </summary>
		public StringProperties()
		{
		}

		/// <summary>
		/// 获取或设置属性值，设置为null时移除该属性
		/// </summary>
		/// <param name="key">属性名</param>
		public string this[string key]
		{
			get { return Get(key); }
			set { Set(key, value); }
		}

		/// <summary>
		/// 获取属性值
		/// </summary>
		/// <param name="key">属性名</param>
		/// <returns>属性值，不存在时返回null</returns>
		public string Get(string key)
		{
			string value;
			// A null key throws ArgumentNullException from SortedDictionary.
			return _items.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>
		/// 设置属性值，值为null时移除该属性
		/// </summary>
		/// <param name="key">属性名</param>
		/// <param name="value">属性值</param>
		public void Set(string key, string value)
		{
			if (value == null)
			{
				_items.Remove(key);
			}
			else
			{
				_items[key] = value;
			}
		}

		#region ICesModel Members

		/// <summary>
		/// 比较两个属性集的内容是否相等
		/// </summary>
		public bool AreEqual(StringProperties other)
		{
			// Example: two sets that both hold only "en.Name" = "Well" are equal, while a
			// different value or one extra key gives false.
			return other != null && _items.SequenceEqual(other._items);
		}

		/// <summary>
		/// 深度克隆本实例
		/// </summary>
		public StringProperties DeepClone()
		{
			var ret = new StringProperties();
			foreach (var item in _items)
			{
				// Keys are already unique in the source, so Add cannot collide.
				ret._items.Add(item.Key, item.Value);
			}
			return ret;
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		protected StringProperties(SerializationInfo info, StreamingContext context)
		{
			AppDebuger.Debug.Out("StringProperties diserialize.");

			// The schema value is read but not used.
			int modelSchema = info.GetInt32("schema");

			foreach (var item in info.GetDictionary<string, string>("Items"))
			{
				_items.Add(item.Key, item.Value);
			}
		}

		/// <summary>
		/// 序列化（虚方法）
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("schema", schema);

			info.AddDictionary("Items", _items);
		}

		#endregion
	}
}
