/*
 * Represents one sample with a fixed identifier, a display setting, and an open set of named
 * string columns kept in StringProperties. Get and Set give access by column name: the identifier
 * and colour columns go to their own members and everything else goes to Properties. Set refuses
 * to write those two columns. Equality, cloning and serialization cover the identifier, the
 * property bag and the display setting.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 表示一个样品实例
	/// </summary>
	[Serializable]
	public class Sample : ICesModel<Sample>, ISerializable
	{
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 1;

		/// <summary>
		/// 获取字符串类型的属性集
		/// </summary>
		public StringProperties Properties { get; private set; }

		#region 方便开发者调用的属性

		/// <summary>
		/// 获取样品Id
		/// </summary>
		public string SampleId { get; private set; }

		/// <summary>
		/// 获取或设置样品名
		/// </summary>
		public string SampleName
		{
			// SampleName is just the KnownColumns.SampleName entry in Properties, so Set with that
			// column name changes it too.
			get { return this.Properties.Get(KnownColumns.SampleName); }
			set { this.Properties.Set(KnownColumns.SampleName, value); }
		}

		/// <summary>
		/// 样品显示设置
		/// </summary>
		public RenderSetting RenderSetting { get; set; }

		#endregion

		#region 操作索引器

		/// <summary>
		/// 通过指定的列名获取样品列的值
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public string Get(string name)
		{
			//强制规则：
			//样品ID直接获取，颜色直接读取RenderSetting，其他的从属性里面获取
			if (name == KnownColumns.SampleId)
			{
				return this.SampleId;
			}
			if (name == KnownColumns.Color)
			{
				// The colour column is the background colour in string form. Reading it while
				// RenderSetting is null throws a NullReferenceException.
				return this.RenderSetting.BackColor.ToColorString();
			}


			return this.Properties.Get(name);
		}

		/// <summary>
		/// 设置样品列属性值
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <remarks>
		/// 列名”样品编号“跟”颜色“不能设置
		/// </remarks>
		public void Set(string name, string value)
		{
			// Null and empty names both raise ArgumentNullException, and the identifier and colour
			// columns cannot be written through this method.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}
			if (name == KnownColumns.SampleId)
			{
				throw new ArgumentException(string.Format("'{0}' cannot be seted.", name));
			}
			if (name == KnownColumns.Color)
			{
				throw new ArgumentException(string.Format("'{0}' cannot be seted.", name));
			}

			this.Properties.Set(name, value);
			
		}
		#endregion

		#region 构造函数等

		/// <summary>
		/// 构造一个样品
		/// </summary>
		/// <param name="sampleId">样品ID</param>
		public Sample(string sampleId)
		{
			this.SampleId = sampleId;
			this.Properties = new StringProperties();
            this.RenderSetting = new RenderSetting();
		}

		#endregion

		#region ICesModel Members

		/// <summary>
		/// 比较两个对象的内容是否相等
		/// </summary>
		/// <param name="other">比较的另一个实例</param>
		/// <returns>若两个实例所有内容都相等，则返回true，否则返回false</returns>
		public bool AreEqual(Sample other)
		{
			if (other == null)
			{
				return false;
			}
			// RenderSetting goes through CesModelHelper.AreEqual without a comparer. Two nulls are
			// equal and one null is not, while two distinct objects are compared by their
			// BinaryFormatter bytes rather than by RenderSetting.AreEqual.
			return this.SampleId == other.SampleId
				&& this.Properties.AreEqual(other.Properties)
				&& CesModelHelper.AreEqual(this.RenderSetting, other.RenderSetting);
		}

		/// <summary>
		/// 深度克隆本实例
		/// </summary>
		/// <returns></returns>
		public Sample DeepClone()
		{
			// SampleId is an immutable string and is passed as is. RenderSetting may be null, so
			// in that case the clone keeps null instead of calling DeepClone.
			return new Sample(this.SampleId)
			{
				Properties = this.Properties.DeepClone(),
                RenderSetting = this.RenderSetting == null ? null : this.RenderSetting.DeepClone()
			};
		}


		#endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Sample(SerializationInfo info, StreamingContext context)
		{
			AppDebuger.Debug.Out("Sample diserialize.");

			int modelSchema = info.GetInt32("schema");

			// SampleId has a private setter and is assigned only here and in the public
			// constructor.
			this.SampleId = info.GetString("SampleId");
			this.Properties = info.GetValue<StringProperties>("Properties");
            this.RenderSetting = info.GetValue<RenderSetting>("RenderSetting");
		}

		/// <summary>
		/// 序列化（虚方法）
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
			Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("schema", schema);

			info.AddValue("SampleId", this.SampleId);
			info.AddValue("Properties", this.Properties);
            info.AddValue("RenderSetting", this.RenderSetting);
		}

		#endregion
	}

}
