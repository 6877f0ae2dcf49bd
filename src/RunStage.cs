/*
 * Represents one stage of a run: its type, cycle count, hold time, and an ordered step collection
 * that knows this stage as its owner. That owner link has to be set again whenever Steps is
 * replaced, which both DeepClone and the deserialization constructor do right after assigning
 * Steps. ScanCount and GetScanIndex count the steps whose IsScan flag is set.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Qualero.LineGene.Models
{
	/// <summary>
	/// 实验的阶段
	/// </summary>
    [Serializable]
    public class RunStage : ICesModel<RunStage>, ISerializable
    {
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 1;

        /// <summary>
        /// 获取或设置该LineGeneStage下面的步骤集合
        /// </summary>
        public RunStepCollection Steps
        {
            get;
            private set;
        }
        
        /// <summary>
        /// 获取或设置阶段类型
        /// </summary>
        public RunStageType StageType
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置循环次数
        /// </summary>
        public int CycleCount
        {
            get;
            set;
        }

        /// <summary>
        /// 该阶段停留多少秒
        /// </summary>
        public int StepHoldingSeconds
        {
            get;
            set;
        }

		/// <summary>
		/// 获取当前阶段里面扫描步的数量
		/// </summary>
		public int ScanCount
		{
			get
			{
				int count = 0;
				// This walks every step, so the cost grows with the number of steps; an empty
				// stage gives 0.
				foreach (var step in Steps)
				{
					if (step.IsScan)
					{
						count++;
					}
				}

				return count;
			}
		}

		/// <summary>
		/// 获取指定实际步骤的扫描步数（即不包括非扫描部步骤）
		/// </summary>
		/// <param name="stepIndex">实际步骤位置</param>
		/// <returns>扫描步数，从0开始</returns>
		public int GetScanIndex(int stepIndex)
		{
			// Counts scan steps from 0 through stepIndex inclusive: for steps [scan, plain, scan],
			// stepIndex 0 gives 1 and stepIndex 2 gives 2. A negative stepIndex skips the loop and
			// gives 0.
			int count = 0;
			for (int i = 0; i <= stepIndex; i++)
			{
				if (Steps[i].IsScan)
				{
					count++;
				}
			}
			return count;
		}


        /// <summary>
        /// 构造一个实验阶段
        /// </summary>
        public RunStage()
        {
            // Both constructors start with CycleCount 1 and a step collection owned by this stage.
            CycleCount = 1;
            this.Steps = new RunStepCollection(this);
        }

        /// <summary>
        /// 构造一个实验阶段
        /// </summary>
        /// <param name="stageType">标识该阶段的类型</param>
        /// <remarks>用于标识该阶段是是变温阶段还是保温阶段</remarks>
        public RunStage(RunStageType stageType)
        {
            this.Steps = new RunStepCollection(this);
            this.StageType = stageType;
            this.CycleCount = 1;
        }


        #region ICloneable Members

        /// <summary>
        /// 比较是否相等
        /// </summary>
        /// <param name="other">比较实例</param>
        /// <returns>本实例内容或引用地址跟参数实例相同，则返回true；否则返回false</returns>
        public bool AreEqual(RunStage other)
        {
            bool isEquals = this.StageType == other.StageType
                && this.CycleCount == other.CycleCount
                && this.StepHoldingSeconds == other.StepHoldingSeconds;
            if (isEquals == false)
            {
                return isEquals;
            }
			return this.Steps.AreEqual(other.Steps);
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆新实例</returns>
        public RunStage DeepClone()
        {
            // The new stage's own step collection is thrown away for a clone built without an
            // owner. Setting Steps.Stage afterwards is what makes each cloned step's Stage refer
            // to ret.
            var ret = new RunStage();
            ret.StageType = this.StageType;
            ret.CycleCount = this.CycleCount;
            ret.StepHoldingSeconds = this.StepHoldingSeconds;
            ret.Steps = this.Steps.DeepClone();
            ret.Steps.Stage = ret;
            return ret;
        }

        #endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RunStage(SerializationInfo info, StreamingContext context)
		{
			AppDebuger.Debug.Out("RunStage diserialize.");

			int modelSchema = info.GetInt32("schema");

			this.StageType = (RunStageType)info.GetByte("StageType");
			this.Steps = info.GetValue<RunStepCollection>("Steps");
			// The deserialized collection comes back without an owner, so the stage is attached
			// here and the setter passes it on to each step.
			this.Steps.Stage = this;
			// CycleCount is stored as a ushort, so a value above 65535 or below 0 does not
			// round-trip; in an unchecked context 65536 is written as 0.
			this.CycleCount = info.GetUInt16("CycleCount");
			this.StepHoldingSeconds = info.GetInt32("StepHoldingSeconds");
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

			// StageType is stored as a byte, so its underlying values must fit in 0 to 255 for the
			// read-side cast to restore them.
			info.AddValue("StageType", (byte)this.StageType);
			info.AddValue("Steps", this.Steps);
			info.AddValue("CycleCount", (ushort)this.CycleCount);
			info.AddValue("StepHoldingSeconds", this.StepHoldingSeconds);
		}

		#endregion
	}
}
