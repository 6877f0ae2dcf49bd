/*
 * Records one temperature point: target, cover and measured plate temperature as shorts, plus a
 * duration in seconds. All four values take part in equality, cloning and serialization, under key
 * names shared by GetObjectData and the deserialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
	/// <summary>
    /// RunTemp,描述仅变温的阶段的信息
	/// </summary>
    [Serializable]
    public class RunTemp : ICesModel<RunTemp>, ISerializable
    {
		/// <summary>
		/// 内部数据模型当前版本
		/// </summary>
		/// <remarks>提升规则
		/// 字段或属性的类型或名字 变更、字段或属性的 增加或删除或序列号修改
		/// </remarks>
		private const int schema = 1;

        #region 构造函数及属性

        /// <summary>
        /// 获取或设置LineGeneTemp期望到达的温度
        /// </summary>
        public short TargetTemp
        {
            get;
            set;
        }

        /// <summary>
        /// 盖子温度
        /// </summary>
        public short CoverTemp
        {
            get;
            set;
        }


        /// <summary>
        /// 实时温度(样品板的温度)
        /// </summary>
        public short RealTemp
        {
            get;
            set;
        }

        /// <summary>
        /// 秒数
        /// </summary>
        public int Seconds
        {
            get;
            set;
        }

        public RunTemp()
        {
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// 比较是否相等
        /// </summary>
        /// <param name="other">比较实例</param>
        /// <returns>内容跟参数相同，则返回true；否则返回false</returns>
        public bool AreEqual(RunTemp other)
        {
            // All four members must match here, whereas RunTempCollection.MergeSameTemp uses a
            // narrower test that ignores Seconds.
            bool result = this.TargetTemp == other.TargetTemp
                && this.CoverTemp == other.CoverTemp
                && this.RealTemp == other.RealTemp
                && this.Seconds == other.Seconds;

            return result;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆新实例</returns>
        public RunTemp DeepClone()
        {
            // A memberwise copy is a full copy here because every member is a value type.
            return (RunTemp)this.MemberwiseClone();
        }

        #endregion

		#region ISerializable Members

		/// <summary>
		/// 反序列化构造函数
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected RunTemp(SerializationInfo info, StreamingContext context)
		{
			AppDebuger.Debug.Out("RunTemp diserialize.");

			int modelSchema = info.GetInt32("schema");

			// Values are read by the same keys and types that GetObjectData writes.
			this.TargetTemp = info.GetInt16("TargetTemp");
			this.CoverTemp = info.GetInt16("CoverTemp");
			this.RealTemp = info.GetInt16("RealTemp");
			this.Seconds = info.GetInt32("Seconds");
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
			// The keys written here must stay identical to those read above. Per the schema
			// remarks, any change to a key or its type calls for raising schema.
			info.AddValue("schema", schema);

			info.AddValue("TargetTemp", this.TargetTemp);
			info.AddValue("CoverTemp", this.CoverTemp);
			info.AddValue("RealTemp", this.RealTemp);
			info.AddValue("Seconds", this.Seconds);
		}

		#endregion
	}
}
