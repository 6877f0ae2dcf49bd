/*
 * Describes the task an assay has in a run: its task type, a known concentration for standards,
 * and the channel and assay name. When an Assay object is attached, ChannelIndex and AssayName
 * come from it, and the private fields serve only as a fallback. Those fields are filled by the
 * two-argument constructor or by deserialization. GetObjectData writes the resolved values, so a
 * loaded task keeps its channel and name even before an Assay is linked again.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable()]
    public class AssayTask : ICesModel<AssayTask>, ISerializable
    {
        private double _knownConcentration;
        private byte _channelIndex;
        private string _assayName;

        public AssayTaskType TaskType { get; set; }

        public string TaskName { get { return DetectorHelper.GetTaskName(TaskType); } }

        public double KnownConcentration
        {
            get { return _knownConcentration; }
            set { _knownConcentration = value; }
        }

        public byte ChannelIndex
        {
            get
            {
                // An attached Assay takes precedence over the channel stored at construction or
                // load.
                if(this.Assay!=null)
                    return this.Assay.ChannelIndex;

                return _channelIndex;
            }
        }

        public string AssayName
        {
            get
            {
                if (this.Assay != null)
                    return this.Assay.Name;

                return _assayName;
            }
        }

        public Assay Assay { get; internal set; }

        public Detector Detector
        {
            get
            {
                if (Assay == null)
                    return null;
                return Assay.Detector;
            }
        }

        /// <summary>
        /// Only Standard tasks carry a known concentration; serialization and equality skip the
        /// value for every other type.
        /// </summary>
        public bool IsNeedKnownConcentration
        {
            get { return TaskType == AssayTaskType.Standard; }
        }

        public AssayTask(byte channelIndex, string assayName)
        {
            _channelIndex = channelIndex;
            _assayName = assayName;
        }

        public AssayTask()
        { }

        /// <summary>
        /// Compares the resolved channel and name, not the raw fields. Two non-standard tasks that
        /// differ only in KnownConcentration count as equal.
        /// </summary>
        public bool AreEqual(AssayTask other)
        {
            AppDebuger.Debug.Out("AssayTask.AreEqual called.");
            if (other == null)
                return false;
            if (this.ChannelIndex != other.ChannelIndex)
                return false;
            if (this.AssayName != other.AssayName)
                return false;
            if (this.TaskType != other.TaskType)
            {
                AppDebuger.Debug.Out("TaskType is changed");
                return false;
            }
            if (IsNeedKnownConcentration && KnownConcentration != other.KnownConcentration)
            {
                AppDebuger.Debug.Out("KnownConcentration is changed");
                return false;
            }

            return true;
        }
        public AssayTask DeepClone()
        {
            // MemberwiseClone is shallow, so the clone refers to the same Assay object as the
            // original.
            return (AssayTask)this.MemberwiseClone();
        }

        #region Serializable
        /// <summary>
        /// Ctor
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        protected AssayTask(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("AssayTask diserialize.");
            int schema = info.GetInt32("schema");

            // TaskType must be set before the concentration check below, because
            // IsNeedKnownConcentration depends on it. The KnownConcentration key exists only when
            // the task was saved as Standard.
            this.TaskType = (AssayTaskType)info.GetByte("TaskType");
            this._channelIndex = info.GetByte("ChannelIndex");
            if (IsNeedKnownConcentration)
            {
                this.KnownConcentration = info.GetDouble("KnownConcentration");
            }
            // Data from schema 1 has no AssayName key, so the fallback name stays null.
            if (schema > 1)
            {
                _assayName = info.GetString("AssayName");
            }
        }

        /// <summary>
        /// 填充本类的序列化数据
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            const int schema = 2;
            info.AddValue("schema", schema);

            info.AddValue("TaskType", (byte)this.TaskType);
            // Writes the property, not the field, so the attached Assay's channel is persisted
            // when there is one.
            info.AddValue("ChannelIndex", ChannelIndex);
            if (IsNeedKnownConcentration)
            {
                info.AddValue("KnownConcentration", this.KnownConcentration);
            }
            info.AddValue("AssayName", AssayName);
        }
        #endregion
    }
}
