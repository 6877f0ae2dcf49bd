/*
 * Holds one sample's summarized Ct and concentration statistics for a single assay, channel and
 * task type, and saves them to the result file through custom ISerializable code. The public
 * constructor takes the identity fields from an Assay. The four statistics and WellCount are set
 * afterwards through their setters. Writing always stores schema 3 with every field. Reading
 * checks the stored schema so older streams still load, and fields those streams lack keep their
 * defaults.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class CtScResult : ICesModel<CtScResult>, ISerializable
    {
        /// <summary>
        /// Version written into each stream; the deserialization constructor compares the stored
        /// value against 1 and 2 to decide which later fields exist.
        /// </summary>
        const int schema = 3;

        public string SampleId { get; private set; }

        public string DetectorName { get; set; }
        public string AssayName { get; private set; }
        public byte ChannelIndex { get; private set; }
        public AssayTaskType TaskType { get; private set; }
        public double CtMean { get; set; }
        public double ConcentrationMean { get; set; }
        public double CtSD { get; set; }
        public double ConcentrationSD { get; set; }

        /// <summary>
        /// well的数量
        /// </summary>
        public short WellCount { get; set; }

        /// <summary>
        /// Detector name, channel and assay name are copied out of the assay at construction, so
        /// later changes to that Assay are not reflected here.
        /// </summary>
        public CtScResult(string sampleId, Assay assay, AssayTaskType taskType)
        {
            this.DetectorName = assay.Detector.Name;
            this.ChannelIndex = assay.ChannelIndex;
            this.TaskType = taskType;
            this.SampleId = sampleId;
            this.AssayName = assay.Name;
        }

        #region 克隆

        /// <summary>
        /// Field-by-field comparison with exact double equality on the four statistics; a null
        /// other throws as soon as its members are read.
        /// </summary>
        public bool AreEqual(CtScResult other)
        {
            if (this.SampleId != other.SampleId
                || this.DetectorName != other.DetectorName
                || this.AssayName != other.AssayName
                || this.ChannelIndex != other.ChannelIndex
                || this.TaskType != other.TaskType
            )
            {
                return false;
            }

            if (this.CtMean != other.CtMean
                || this.CtSD != other.CtSD
                || this.ConcentrationMean != other.ConcentrationMean
                || this.ConcentrationSD != other.ConcentrationSD
               )
            {
                return false;
            }

            if (this.WellCount != other.WellCount)
                return false;

            return true;
        }

        public CtScResult DeepClone()
        {
            // MemberwiseClone is a full copy here because every field is a string, number or enum.
            return (CtScResult)this.MemberwiseClone();
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected CtScResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CtSdResult diserialize.");
            var _sch = info.GetInt32("schema");
            this.SampleId = info.GetString("SampleId");
            this.DetectorName = info.GetString("DetectorName");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.TaskType = (AssayTaskType)info.GetByte("TaskType");
            this.CtMean = info.GetDouble("CtMean");
            this.CtSD = info.GetDouble("CtSD");
            this.ConcentrationMean = info.GetDouble("ConcentrationMean");
            this.ConcentrationSD = info.GetDouble("ConcentrationSD");

            // AssayName is stored only from schema 2; a schema 1 stream leaves it null.
            if (_sch > 1)
            {
                this.AssayName = info.GetString("AssayName");
            }

            // WellCount is stored only from schema 3; older streams leave it 0.
            if (_sch > 2)
            {
                this.WellCount = info.GetInt16("WellCount");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("SampleId", this.SampleId);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            // TaskType goes out as a byte, matching the cast back to AssayTaskType in the
            // deserialization constructor.
            info.AddValue("TaskType", (byte)this.TaskType);
            info.AddValue("AssayName", this.AssayName);
            info.AddValue("CtMean", this.CtMean);
            info.AddValue("CtSD", this.CtSD);
            info.AddValue("ConcentrationMean", this.ConcentrationMean);
            info.AddValue("ConcentrationSD", this.ConcentrationSD);
            info.AddValue("WellCount", this.WellCount);
        }

        #endregion 序列化和反序列化
    }
}
