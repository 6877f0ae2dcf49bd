using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 各个子程序模型接口
	/// </summary>
	public interface ICesModel<TSelf>
		where TSelf : class
	{
		/// <summary>
		/// 深度比较本实例与另一实例的内容（跟地址无关）。
		/// </summary>
		/// <param name="other">欲比较的实例。</param>
		/// <returns>内容相等则返回true，否则返回false。</returns>
		bool AreEqual(TSelf other);

		/// <summary>
		/// 深度克隆实例。
		/// </summary>
		/// <returns>克隆目标。</returns>
		TSelf DeepClone();
	}

	/// <summary>
	/// ICesModel相关静态帮助类
	/// </summary>
	public static partial class CesModelHelper
	{


		/// <summary>
		/// 比较两个对象是否相等
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="srcObj"></param>
		/// <param name="destObj"></param>
		/// <returns></returns>
		public static bool AreEqual<T>(T srcObj, T destObj)
			where T : ISerializable
		{
			return AreEqual(srcObj, destObj, null);
		}


		/// <summary>
		/// 比较两个对象是否相等
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="srcObj"></param>
		/// <param name="destObj"></param>
		/// <param name="comparer"></param>
		/// <returns></returns>
		public static bool AreEqual<T>(T srcObj, T destObj, Func<T, T, bool> comparer)
			where T : ISerializable
		{
			// Null handling comes first, so two nulls are equal and a single null is unequal. The
			// comparer and EqualsImp therefore never receive null.
			if (srcObj == null)
			{
				return destObj == null;
			}
			if (destObj == null)
			{
				return false;
			}

			if (object.ReferenceEquals(srcObj, destObj))
			{
				return true;
			}
			if (comparer != null)
			{
				return comparer(srcObj, destObj);
			}
			else
			{
				return EqualsImp(srcObj, destObj);
			}
		}

		/// <summary>
		/// 比较第二个参数是否跟第一个参数的值相等
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="self"></param>
		/// <param name="other"></param>
		/// <returns></returns>
		public static bool EqualsImp<T>(T self, object other)
		{
			// Equality here means byte-identical BinaryFormatter output. It depends on every
			// involved type writing its fields in a fixed order and on all of them being
			// serializable.
			VarifyHelper.AssertNotNull(self, "self");

			//是否相同引用？
			if (object.ReferenceEquals(self, other))
			{
				return true;
			}

			//是否类型相同？
			if (!object.ReferenceEquals(self.GetType(), other.GetType()))
			{
				return false;
			}

			var serializer = new BinaryFormatter();

			using (MemoryStream ms1 = new MemoryStream())
			{
				serializer.Serialize(ms1, self);
				ms1.Position = 0;

				using (MemoryStream ms2 = new MemoryStream())
				{
					serializer.Serialize(ms2, other);
					ms2.Position = 0;

					var bytes1 = ms1.ToArray();
					var bytes2 = ms2.ToArray();

					// For example, 120-byte and 121-byte streams are rejected here without
					// scanning the bytes.
					var len = bytes1.Length;
					if (len != bytes2.Length)
					{
						return false;
					}

					for (int i = 0; i < len; i++)
					{
						if (bytes1[i] != bytes2[i])
						{
							return false;
						}
					}
				}
			}
			return true;

		}

		/// <summary>
		/// 不在程序级别使用本方方法!!
		/// 手动进行对象克隆
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static T CloneWithBfs<T>(T obj)
		{
			// This is a full round trip through BinaryFormatter, so every object in the graph must
			// be serializable. The result shares no references with the input.
			var serializer = new BinaryFormatter();

			T ret;

			using (var ms1 = new MemoryStream())
			{
				//序列化到内存
				serializer.Serialize(ms1, obj);

				//重置为0
				ms1.Position = 0;

				//从内存中反序列化
				ret = (T)serializer.Deserialize(ms1);

			}

			return ret;
		}

	}
}
