namespace Qualero.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 操作日志.
    /// </summary>
    [Serializable]
    public class OperationLog : ICesModel<OperationLog>, ISerializable
    {
        /// <summary>
        /// The model version.
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 获取或设置用户Id.
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 获取或设置操作内容.
        /// </summary>
        public string Operation { get; set; }

        /// <summary>
        /// 获取或设置操作时间.
        /// </summary>
        public DateTime OperationTime { get; set; }

        /// <summary>
        /// 初始化OperationLog类的新实例.
        /// </summary>
        public OperationLog()
        {
        }

        /// <summary>
        /// Clone当前对象
        /// </summary>
        /// <returns>Clone出来的对象</returns>
        public OperationLog DeepClone()
        {
            // All fields are value types or an immutable string, so the memberwise copy is
            // independent.
            return (OperationLog)this.MemberwiseClone();
        }

        /// <summary>
        /// 确定当前对象和other的值是否相同
        /// </summary>
        /// <param name="other">对比对象</param>
        /// <returns>返回比较结果</returns>
        public bool AreEqual(OperationLog other)
        {
            // A null other returns false.
            if (other == null)
            {
                return false;
            }

            // DateTime equality compares ticks only, so equal times with different Kind values
            // still count as equal.
            return this.UserID == other.UserID &&
                   this.Operation == other.Operation &&
                   this.OperationTime == other.OperationTime;
        }

        /// <summary>
        /// Initializes a new instance of the OperationLog class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected OperationLog(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("StartRunUpperNeedInfo diserialize.");

            var schemaVersion = info.GetInt32("schema");

            // Only schema 1 exists, so all three keys are read unconditionally. A key added later
            // would need a version check like the one in the other models.
            this.UserID = info.GetValue<int>("UserID");
            this.Operation = info.GetValue<string>("Operation");
            this.OperationTime = info.GetValue<DateTime>("OperationTime");
        }

        /// <summary>
        /// Serializes this model
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("UserID", this.UserID);
            info.AddValue("Operation", this.Operation);
            info.AddValue("OperationTime", this.OperationTime);
        }
    }
}
