/*
 * Holds the settings of one experiment: a fixed experiment type, a channel count, and a bag of
 * named strings in StringProperties. The convenience properties such as Name, UserID or Comment
 * read and write that bag by key. Equality and deep cloning cover exactly those three parts, so a
 * value added as another Properties key is compared and cloned with no extra code. Serialization
 * writes a schema number, the type as a byte, the channel count and the Properties object, and the
 * protected constructor reads the same keys back.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Qualero.LineGene.Models;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 实验属性,包括硬件相关属性和通用实验属性
	/// </summary>
	[Serializable]
	public class ExperimentProperty : ICesModel<ExperimentProperty>, ISerializable
	{
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 1;

		/// <summary>
		/// 获取一个通用的实验属性集合
		/// </summary>
		public StringProperties Properties { get; private set; }

		/// <summary>
		/// 获取实验类型
		/// </summary>
		public ExperimentType ExperimentType { get; private set; }

		/// <summary>
		/// 获取有效荧光通道数量
		/// </summary>
		public byte ValidChannelCount { get; set; }

		#region 方便开发者调用的属性
		/// <summary>
		/// 获取检测目的描述
		/// </summary>
		public string Purpose
		{
			// Each convenience property below passes straight through to Properties under a key
			// equal to its own name, so changing a key string changes which stored value the
			// property reaches.
			get { return Properties.Get("Purpose"); }
			set { Properties.Set("Purpose", value); }
		}

		/// <summary>
		/// 获取实验名字，注意本属性可读可写，但请注意中英文规则<seealso cref="LangName"/>
		/// </summary>
		public string Name
		{
			get { return Properties.Get("Name"); }
			set { Properties.Set("Name", value); }
		}

		/// <summary>
		/// 获取实验名字,根据实验名语言绑定和当前运行环境语言环境自动决定
		/// </summary>
		public string LangName
		{
			get { return Properties.Get("LangName"); }
			set { Properties.Set("LangName", value); }
		}

		/// <summary>
		/// 获取操作员名称
		/// </summary>
		/// <remarks>操作员名</remarks>
		public string UserName
		{
			get { return Properties.Get("UserName"); }
			set { Properties.Set("UserName", value); }
		}

		/// <summary>
		/// 获取操作员
		/// </summary>
		public string UserID
		{
			get { return Properties.Get("UserID"); }
			set { Properties.Set("UserID", value); }
		}

		/// <summary>
		/// 操作员更新
		/// </summary>
		public string UpdateUserID
		{
			get { return Properties.Get("UpdateUserID"); }
			set { Properties.Set("UpdateUserID", value); }
		}

		/// <summary>
		/// 操作员创建
		/// </summary>
		public string CreateUserID
		{
			get { return Properties.Get("CreateUserID"); }
			set { Properties.Set("CreateUserID", value); }
		}


		/// <summary>
		/// 获取实验类型码
		/// </summary>
		public string ExperID
		{
			get { return Properties.Get("ExperID"); }
			set { Properties.Set("ExperID", value); }
		}

		/// <summary>
		/// 获取备注
		/// </summary>
		public string Comment
		{
			get { return Properties.Get("Comment"); }
			set { Properties.Set("Comment", value); }
		}

		/// <summary>
		/// 获取或设置被动参照染料名称
		/// </summary>
		public string PassiveReferenceDyeName
		{
			get { return Properties.Get("PassiveReferenceDyeName"); }
			// An empty string is stored as null, so setting "" and setting null leave the same
			// stored value.
			set { Properties.Set("PassiveReferenceDyeName", value == string.Empty ? null : value); }
		}

		/// <summary>
		/// 获取或设置浓度单位
		/// </summary>
		public string ConcentrationUnit
		{
			get { return Properties.Get("ConcentrationUnit"); }
			set { Properties.Set("ConcentrationUnit", value == string.Empty ? null : value); }
		}

		#endregion

		#region 构造函数等
		/// <summary>
		/// 构造实验属性
		/// </summary>
		/// <param name="experimentType">实验类型</param>
		/// <param name="validChannelCount">有效通道数</param>
		public ExperimentProperty(ExperimentType experimentType, byte validChannelCount)
		{
			// ExperimentType has a private setter, so after construction it changes only through
			// SetTypeHRM or deserialization.
			ExperimentType = experimentType;
			ValidChannelCount = validChannelCount;
			this.Properties = new StringProperties();
		}


		#endregion

		/// <summary>
		/// 设置为HRM实验
		/// </summary>
		public void SetTypeHRM()
		{
			this.ExperimentType = Models.ExperimentType.HRM;
		}

		#region ICesModel<ExperimentProperties> Members

		/// <summary>
		/// 比较两个对象的内容是否相等
		/// </summary>
		/// <param name="other">比较的另一个实例</param>
		/// <returns>若两个实例所有内容都相等，则返回true，否则返回false</returns>
		public bool AreEqual(ExperimentProperty other)
		{
			// other must not be null. The convenience properties need no separate checks because
			// all of them live inside Properties.
			return this.ExperimentType == other.ExperimentType
				&& this.ValidChannelCount == other.ValidChannelCount
				&& this.Properties.AreEqual(other.Properties);
		}

		/// <summary>
		/// 深度克隆本实例
		/// </summary>
		/// <returns></returns>
		public ExperimentProperty DeepClone()
		{
			// The constructor first creates an empty StringProperties, and the initializer then
			// replaces it with a cloned bag, so the copy does not hold the same Properties
			// reference as this instance.
			return new ExperimentProperty(this.ExperimentType, this.ValidChannelCount)
			{
				Properties = this.Properties.DeepClone()
			};
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ExperimentProperty(SerializationInfo info, StreamingContext context)
		{
			AppDebuger.Debug.Out("ExperimentProperty diserialize.");

			int modelSchema = info.GetInt32("schema");

			// The type round-trips as a byte, matching the cast in GetObjectData, and the key
			// names here must stay identical to the ones written there.
			ExperimentType = (ExperimentType)info.GetByte("ExperimentType");

			Properties = info.GetValue<StringProperties>("Properties");

			ValidChannelCount = info.GetByte("ValidChannelCount");
		}

		/// <summary>
		/// 序列化（虚方法）
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
		{
			// The key names and value types written here are the contract the deserialization
			// constructor relies on. Per the schema remarks, changing any of them calls for
			// raising the schema constant.
			info.AddValue("schema", schema);

			info.AddValue("ExperimentType", (byte)ExperimentType);
			info.AddValue("ValidChannelCount", ValidChannelCount);

			info.AddValue("Properties", Properties);
		}

		#endregion


	}
}
