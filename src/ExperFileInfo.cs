/*
 * Describes one stored experiment record: identity, executor, timing, purpose, deletion flag,
 * plate type and audit fields with both user ids and user names. Every property is a value type or
 * a string, which lets DeepClone rely on a memberwise copy. AreEqual compares all eighteen
 * properties one by one. Serialization writes the same eighteen under keys equal to the property
 * names, after a schema number that reading ignores.
 */
using System;
using System.Runtime.Serialization;


namespace Qualero.LineGene.Models
{
    [Serializable]
    public class ExperFileInfo : ICesModel<ExperFileInfo>, ISerializable
    {        
        #region Ctors
        /// <summary>
        /// Until assigned, every DateTime is DateTime.MinValue, every int is 0 and every string is
        /// null.
        /// </summary>
        public ExperFileInfo()
        { }
        #endregion
        #region Properties
        /// <summary>
        /// 实验ID
        /// </summary>
        public int ExperID { get;set; }
        /// <summary>
        /// 实验类别
        /// </summary>
        public string ExperType { get;set; }
        /// <summary>
        /// 实验名称
        /// </summary>
        public string ExperName { get;set; }
        /// <summary>
        /// 实验人ID
        /// </summary>
        public int Executor { get;set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Notes { get;set; }
        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNo { get;set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get;set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get;set; }
        /// <summary>
        /// 使用目的
        /// </summary>
        public string Purpose { get;set; }
        /// <summary>
        /// 是否已经删除
        /// </summary>
        public bool Deleted { get;set; }
        /// <summary>
        /// 记录创建用户ID
        /// </summary>
        public int CreateUserID { get;set; }
        /// <summary>
        /// 记录创建时间
        /// </summary>
        public DateTime CreateTime { get;set; }
        /// <summary>
        /// 最后记录的修改用户ID
        /// </summary>
        public int UpdateUserID { get;set; }
        /// <summary>
        /// 最后记录的更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 芯片板规格类型
        /// </summary>
        public int PlateType { get; set; }
        /// <summary>
        /// 实验人姓名
        /// </summary>
        public string ExecutorName { get; set; }
        /// <summary>
        /// 创建用户名
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// 更新用户名
        /// </summary>
        public string UpdateUserName { get; set; }
        #endregion


        #region ICesModel<ExperFileInfo> 成员

        /// <summary>
        /// MemberwiseClone copies each field. They are all ints, bools, DateTimes or immutable
        /// strings, so the copy shares nothing that could be changed through the original.
        /// </summary>
        public ExperFileInfo DeepClone()
        {
            return (ExperFileInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// Audit fields count too, so a record whose UpdateTime or UpdateUserName changed on save
        /// compares unequal to a copy taken before the save.
        /// </summary>
        public bool AreEqual(ExperFileInfo other)
        {
            if (other == null)
                return false;
            if (ExperID != other.ExperID)
                return false;
            // String != is ordinal and case-sensitive, and a null string differs from an empty
            // one.
            if (ExperType != other.ExperType)
                return false;
            if (ExperName != other.ExperName)
                return false;
            // Executor holds an id and ExecutorName a name, and both are compared, so two records
            // with the same id but a different name are unequal.
            if (Executor != other.Executor)
                return false;
            if (ExecutorName != other.ExecutorName)
                return false;
            if (Notes != other.Notes)
                return false;
            if (SerialNo != other.SerialNo)
                return false;
            // DateTime comparison looks only at ticks, so two values with equal ticks but a
            // different Kind count as equal.
            if (StartTime != other.StartTime)
                return false;
            if (EndTime != other.EndTime)
                return false;
            if (Purpose != other.Purpose)
                return false;
            if (Deleted != other.Deleted)
                return false;
            if (CreateUserID != other.CreateUserID)
                return false;
            if (CreateUserName != other.CreateUserName)
                return false;
            if (CreateTime != other.CreateTime)
                return false;
            if (UpdateUserID != other.UpdateUserID)
                return false;
            if (UpdateUserName != other.UpdateUserName)
                return false;
            if (UpdateTime != other.UpdateTime)
                return false;
            // PlateType here is a plain int compared by value.
            if (!this.PlateType.Equals(other.PlateType))
                return false;
            return true;
        }

        #endregion
        #region ISerializable Members
        /// <summary>
        /// Written with each record; the constructor below reads it but does not branch on it.
        /// </summary>
        private const int schema = 2;
        /// <summary>
        /// Each key is read by name, so the read order may differ from the write order. All
        /// eighteen keys plus the schema are read whatever schema value was stored.
        /// </summary>
        protected ExperFileInfo(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ExperFileInfo diserialize.");
            info.GetInt32("schema");
            ExperID = info.GetValue<int>("ExperID");
            ExperType = info.GetValue<string>("ExperType");
            ExperName = info.GetValue<string>("ExperName");
            Executor = info.GetValue<int>("Executor");
            ExecutorName = info.GetValue<string>("ExecutorName");
            Notes = info.GetValue<string>("Notes");
            SerialNo = info.GetValue<string>("SerialNo");
            StartTime = info.GetValue<DateTime>("StartTime");
            EndTime = info.GetValue<DateTime>("EndTime");
            Purpose = info.GetValue<string>("Purpose");
            Deleted = info.GetValue<bool>("Deleted");
            CreateUserID = info.GetValue<int>("CreateUserID");
            CreateUserName = info.GetValue<string>("CreateUserName");
            CreateTime = info.GetValue<DateTime>("CreateTime");
            UpdateUserID = info.GetValue<int>("UpdateUserID");
            UpdateUserName = info.GetValue<string>("UpdateUserName");
            UpdateTime = info.GetValue<DateTime>("UpdateTime");
            PlateType = info.GetValue<int>("PlateType");
        }

        /// <summary>
        /// Each key here must match the one read in the protected constructor; renaming only one
        /// side breaks deserialization.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ExperID", this.ExperID);
            info.AddValue("ExperType", this.ExperType);
            info.AddValue("ExperName", this.ExperName);
            info.AddValue("Executor", this.Executor);
            info.AddValue("ExecutorName", this.ExecutorName);
            info.AddValue("Notes", this.Notes);
            info.AddValue("SerialNo", this.SerialNo);
            info.AddValue("StartTime", this.StartTime);
            info.AddValue("EndTime", this.EndTime);
            info.AddValue("Purpose", this.Purpose);
            info.AddValue("Deleted", this.Deleted);
            info.AddValue("CreateUserID", this.CreateUserID);
            info.AddValue("CreateUserName", this.CreateUserName);
            info.AddValue("CreateTime", this.CreateTime);
            info.AddValue("UpdateUserID", this.UpdateUserID);
            info.AddValue("UpdateUserName", this.UpdateUserName);
            info.AddValue("UpdateTime", this.UpdateTime);
            info.AddValue("PlateType", this.PlateType);
        }
        #endregion
    }
}
