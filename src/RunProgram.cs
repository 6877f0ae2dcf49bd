/*
 * Describes a whole run: CoverTemp, the IsCoverEnabled switch, TubeVolume, the IsFastControl and
 * IsTubeMode flags, and the ordered Stages collection. New instances start from fixed defaults.
 * The deserialization constructor uses the stored schema number to give older data the same
 * defaults for fields that data lacked. AreEqual, DeepClone and UpdateFrom all cover the same six
 * members.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 方案/程序
	/// </summary>
	/// <remarks>
	/// 通过更改该类的方式必须能够完整的描述一个LineGene的整个工作流程。
	/// </remarks>
	[Serializable]
	public class RunProgram : ICesModel<RunProgram>, ISerializable
	{
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 4;

		#region 构造函数及属性

		/// <summary>
		/// 获取或设置针的温度
		/// </summary>
		public double CoverTemp { get; set; }

		/// <summary>
		/// 获取或设置是否启用针开关
		/// </summary>
		public bool IsCoverEnabled { get; set; }

		/// <summary>
		/// 获取或设置管子容积
		/// </summary>
		public double TubeVolume { get; set; }

		/// <summary>
		/// 获取或设置是否启用快速控温
		/// </summary>
		public bool IsFastControl { get; set; }

        /// <summary>
        /// 获取或设置是否启用8管通道
        /// </summary>
        public bool IsTubeMode { get; set; }

		/// <summary>
		/// 获取或设置阶段集合
		/// </summary>
		public RunStageCollection Stages
		{
			get;
			private set;
		}

		/// <summary>
		/// 构造
		/// </summary>
		public RunProgram()
		{
			// A new program starts with CoverTemp 105, the cover enabled, TubeVolume 20, both
			// flags off, and an empty stage list.
			Stages = new RunStageCollection();
			this.CoverTemp = 105;
			this.IsCoverEnabled = true;
			this.TubeVolume = 20;
			this.IsFastControl = false;
		    this.IsTubeMode = false;
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// 比较是否相等
		/// </summary>
		/// <param name="other">比较实例</param>
		/// <returns>本实例内容或引用地址跟参数实例相同，则返回true；否则返回false</returns>
		public bool AreEqual(RunProgram other)
		{
			// The scalars are compared first, so a mismatch returns before Stages is walked.
			// Temperature and volume are compared exactly as doubles.
			bool isEquals = this.CoverTemp == other.CoverTemp
				&& this.IsCoverEnabled == other.IsCoverEnabled
				&& this.TubeVolume == other.TubeVolume
                && this.IsFastControl == other.IsFastControl
                && this.IsTubeMode == other.IsTubeMode;
			if (isEquals == false)
			{
				return isEquals;
			}

			return this.Stages.AreEqual(other.Stages);
		}

		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns>克隆新实例</returns>
		public RunProgram DeepClone()
		{
			return new RunProgram()
			{
				CoverTemp = this.CoverTemp,
				IsCoverEnabled = this.IsCoverEnabled,
				TubeVolume = this.TubeVolume,
				IsFastControl = this.IsFastControl,
			    IsTubeMode = this.IsTubeMode,
				Stages = this.Stages.DeepClone()
			};
		}


		#endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RunProgram(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not run the public one, so any field missing from older data
			// must be set explicitly or it keeps its CLR default.
			int modelSchema = info.GetInt32("schema");

			this.CoverTemp = info.GetDouble("CoverTemp");
			this.TubeVolume = info.GetDouble("TubeVolume");
			this.Stages = info.GetValue<RunStageCollection>("Stages");
			// Schema 1 data has no cover switch, so it is treated as enabled, matching the public
			// constructor's default.
			if (modelSchema > 1)
			{
				this.IsCoverEnabled = info.GetBoolean("IsCoverEnabled");
			}
			else
			{
				this.IsCoverEnabled = true;
			}

			if (modelSchema > 2)
			{
				this.IsFastControl = info.GetBoolean("IsFastControl");
			}
			else
			{
				this.IsFastControl = false;
			}

            // For schema 3 or lower, IsTubeMode is not read and stays false, the same as the
            // public default.
            if (modelSchema > 3)
            {
                this.IsTubeMode = info.GetBoolean("IsTubeMode");
            }
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
			Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Every value is written whatever the schema, so the reader's branches matter only for
			// data written under lower schema numbers.
			info.AddValue("schema", schema);

			info.AddValue("CoverTemp", this.CoverTemp);
			info.AddValue("TubeVolume", this.TubeVolume);
			info.AddValue("Stages", this.Stages);
			info.AddValue("IsCoverEnabled", this.IsCoverEnabled);
			info.AddValue("IsFastControl", this.IsFastControl);
		    info.AddValue("IsTubeMode", this.IsTubeMode);
		}

		#endregion


		/// <summary>
		/// 把其它对象的非集合类型的属性复制过来
		/// </summary>
		/// <param name="other"></param>
		public void UpdateFrom(RunProgram other)
		{
			this.IsCoverEnabled = other.IsCoverEnabled;
			this.CoverTemp = other.CoverTemp;
			this.TubeVolume = other.TubeVolume;
			// Stages is replaced by a deep clone rather than the same reference, so later edits to
			// one program's stage collection do not reach the other.
			this.Stages = other.Stages.DeepClone();
			this.IsFastControl = other.IsFastControl;
		    this.IsTubeMode = other.IsTubeMode;
		}
	}
}
