/*
 * Holds a snapshot of run status: the current stage, step and cycle positions, target and cover
 * temperatures, six temperature readings, cover state, elapsed and remaining times, and an
 * auto-gain flag. UpdateFrom, AreEqual and GetObjectData each handle the same seventeen stored
 * properties. The deserialization constructor reads them back, using the stored schema to skip the
 * temperature channels that older data lacked. RealTemp is not stored at all; it mirrors LeftTemp.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// Does not implement ICesModel, yet offers AreEqual and DeepClone with the same shape, so
	/// generic code constrained to ICesModel cannot use it.
	/// </summary>
	[Serializable]
	public class RuntimeInfo : ISerializable
	{
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 3;

		/// <summary>
		/// RunStage, RunStep and RunCycle are plain integers, and nothing in this class checks
		/// their range.
		/// </summary>
		public int RunStage { get; set; }

		public int RunStep { get; set; }

		public int RunCycle { get; set; }

		public double TargetTemp { get; set; }

		public double CoverTemp { get; set; }

		/// <summary>
		/// RealTemp is a read-only alias for LeftTemp: setting LeftTemp changes it, and it is
		/// neither copied nor serialized on its own.
		/// </summary>
		public double RealTemp
		{
			get
			{
				return this.LeftTemp;
			}
		}

		public double LeftTemp { get; set; }

		public double MiddleTemp { get; set; }

		public double RightTemp { get; set; }

		public CoverState CoverState { get; set; }

		public int RunSeconds { get; set; }

		public int LeaveRunSeconds { get; set; }

		public int RunStepLeaveSeconds { get; set; }

		public int CycleCount { get; set; }

        /// <summary>
        /// 当前是否正在自动增益
        /// </summary>
        public bool IsAutoGaining { get; set; }

		/// <summary>
		/// 第四路温度
		/// </summary>
		public double Temp4 { get; set; }

		/// <summary>
		/// 第五路温度
		/// </summary>
		public double Temp5 { get; set; }

		/// <summary>
		/// 第六路温度
		/// </summary>
		public double Temp6 { get; set; }

		/// <summary>
		/// 读取式数据
		/// </summary>
		/// <param name="other"></param>
		public void UpdateFrom(RuntimeInfo other)
		{
			// Copies every stored property in place, so holders of this object see the new values
			// without swapping references.
			this.RunStage = other.RunStage;
			this.RunStep = other.RunStep;
			this.RunCycle = other.RunCycle;
			this.TargetTemp = other.TargetTemp;
			this.CoverTemp = other.CoverTemp;
			this.LeftTemp = other.LeftTemp;
			this.MiddleTemp = other.MiddleTemp;
			this.RightTemp = other.RightTemp;
			this.CoverState = other.CoverState;
			this.RunSeconds = other.RunSeconds;
			this.LeaveRunSeconds = other.LeaveRunSeconds;
			this.RunStepLeaveSeconds = other.RunStepLeaveSeconds;
			this.CycleCount = other.CycleCount;
            this.IsAutoGaining = other.IsAutoGaining;
            this.Temp4=other.Temp4;
            this.Temp5=other.Temp5;
            this.Temp6=other.Temp6;
		}

		#region ICloneable Members

		/// <summary>
		/// 比较是否相等
		/// </summary>
		/// <param name="other">比较实例</param>
		/// <returns>本实例内容或引用地址跟参数实例相同，则返回true；否则返回false</returns>
		public bool AreEqual(RuntimeInfo other)
		{
			// All seventeen stored values must match, and temperatures are compared exactly as
			// doubles.
			return this.RunStage == other.RunStage
				&& this.RunStep == other.RunStep
				&& this.RunCycle == other.RunCycle
				&& this.TargetTemp == other.TargetTemp
				&& this.CoverTemp == other.CoverTemp
				&& this.LeftTemp == other.LeftTemp
				&& this.MiddleTemp == other.MiddleTemp
				&& this.RightTemp == other.RightTemp
				&& this.CoverState == other.CoverState
				&& this.RunSeconds == other.RunSeconds
				&& this.LeaveRunSeconds == other.LeaveRunSeconds
				&& this.RunStepLeaveSeconds == other.RunStepLeaveSeconds
				&& this.CycleCount == other.CycleCount
                && this.IsAutoGaining == other.IsAutoGaining
                && this.Temp4==other.Temp4
                && this.Temp5==other.Temp5
                && this.Temp6==other.Temp6;
        }

		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns>克隆新实例</returns>
		public RuntimeInfo DeepClone()
		{
			// MemberwiseClone makes a field-by-field copy without running any constructor.
			return (RuntimeInfo)this.MemberwiseClone();
		}

		#endregion

		public override string ToString()
		{
			var sb = new StringBuilder();

			// Fields are joined with commas, with none after Temp6. RealTemp here shows LeftTemp,
			// and MiddleTemp and RightTemp are not printed.
			sb.AppendFormat("RunStage={0}", this.RunStage).Append(",");
			sb.AppendFormat("RunCycle={0}", this.RunCycle).Append(",");
			sb.AppendFormat("CycleCount={0}", this.CycleCount).Append(",");
			sb.AppendFormat("RunStep={0}", this.RunStep).Append(",");
			sb.AppendFormat("TargetTemp={0}", this.TargetTemp).Append(",");
			sb.AppendFormat("CoverTemp={0}", this.CoverTemp).Append(",");
			sb.AppendFormat("RealTemp={0}", this.RealTemp).Append(",");
			sb.AppendFormat("CoverState={0}", this.CoverState).Append(",");
			sb.AppendFormat("RunSeconds={0}", this.RunSeconds).Append(",");
			sb.AppendFormat("LeaveRunSeconds={0}", this.LeaveRunSeconds).Append(",");
			sb.AppendFormat("RunStepLeaveSeconds={0}", this.RunStepLeaveSeconds).Append(",");
            sb.AppendFormat("IsAutoGaining={0}", this.IsAutoGaining).Append(",");
            sb.AppendFormat("Temp4={0}", this.Temp4).Append(",");
            sb.AppendFormat("Temp5={0}", this.Temp5).Append(",");
            sb.AppendFormat("Temp6={0}", this.Temp6);
			return sb.ToString();
		}

		#region ISerializable Members
        /// <summary>
        /// 构造方法
        /// </summary>
        public RuntimeInfo() { }

		/// <summary>
		/// 反序列化构造方法
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RuntimeInfo(SerializationInfo info, StreamingContext context)
		{
			// This local schema shadows the class constant and holds the version that wrote the
			// data.
			int schema = info.GetInt32("schema");

			this.RunStage = info.GetValue<int>("RunStage");
			this.RunStep = info.GetValue<int>("RunStep");
			this.RunCycle = info.GetValue<int>("RunCycle");
			this.TargetTemp = info.GetValue<double>("TargetTemp");
			this.CoverTemp = info.GetValue<double>("CoverTemp");
			this.LeftTemp = info.GetValue<double>("LeftTemp");
			this.MiddleTemp = info.GetValue<double>("MiddleTemp");
			this.RightTemp = info.GetValue<double>("RightTemp");
			this.CoverState = info.GetValue<CoverState>("CoverState");
			this.RunSeconds = info.GetValue<int>("RunSeconds");
			this.LeaveRunSeconds = info.GetValue<int>("LeaveRunSeconds");
			this.RunStepLeaveSeconds = info.GetValue<int>("RunStepLeaveSeconds");
			this.CycleCount = info.GetValue<int>("CycleCount");
            this.IsAutoGaining = info.GetValue<bool>("IsAutoGaining");
            // Temp4 is read only from schema 2 on, and Temp5 and Temp6 only from schema 3 on;
            // otherwise they stay 0, so schema-2 data restores Temp4 but leaves Temp5 and Temp6 at
            // 0.
            if (schema > 1)
            {
                this.Temp4 = info.GetDouble("Temp4");
            }
            if (schema > 2)
            {
                this.Temp5 = info.GetDouble("Temp5");
                this.Temp6 = info.GetDouble("Temp6");
            }
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The current schema constant is written first and all seventeen values follow
			// whatever the version, so the reader's branches matter only for data from lower
			// schema numbers.
			info.AddValue("schema", schema);
			info.AddValue("RunStage", this.RunStage);
			info.AddValue("RunStep", this.RunStep);
			info.AddValue("RunCycle", this.RunCycle);
			info.AddValue("TargetTemp", this.TargetTemp);
			info.AddValue("CoverTemp", this.CoverTemp);
			info.AddValue("LeftTemp", this.LeftTemp);
			info.AddValue("MiddleTemp", this.MiddleTemp);
			info.AddValue("RightTemp", this.RightTemp);
			info.AddValue("CoverState", this.CoverState);
			info.AddValue("RunSeconds", this.RunSeconds);
			info.AddValue("LeaveRunSeconds", this.LeaveRunSeconds);
			info.AddValue("RunStepLeaveSeconds", this.RunStepLeaveSeconds);
			info.AddValue("CycleCount", this.CycleCount);
            info.AddValue("IsAutoGaining", this.IsAutoGaining);
            info.AddValue("Temp4", this.Temp4);
            info.AddValue("Temp5", this.Temp5);
            info.AddValue("Temp6", this.Temp6);
		}
		#endregion
	}
}
