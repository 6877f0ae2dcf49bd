/*
 * Describes an assay of the current run, by detector, channel and assay name, that uses imported
 * standard curves, and points to the imported assay supplying them through ImportedAssayId. It is
 * compared, cloned and serialized field by field under schema 1.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class ImportedStdCurveUsedAssay : ICesModel<ImportedStdCurveUsedAssay>, ISerializable
    {
        const int schema = 1;

        public string DetectorName { get; set; }
        public byte ChannelIndex { get; set; }
        public string AssayName { get; set; }
        public short ImportedAssayId { get; set; }

        /// <summary>
        /// 无参数构造函数（序列化要求）
        /// </summary>
        public ImportedStdCurveUsedAssay()
        {
            // -1 marks a used assay not yet linked; imported assays created by schema 1 conversion
            // get ids from 1 upward, so -1 matches none of those.
            this.ImportedAssayId = -1;
        }

        #region 克隆

        public bool AreEqual(ImportedStdCurveUsedAssay other)
        {
            // The link id is part of equality, so the same detector and channel pointing at
            // different imported assays compare unequal.
            if(this.DetectorName != other.DetectorName
                || this.ChannelIndex != other.ChannelIndex
                || this.AssayName != other.AssayName
                || this.ImportedAssayId != other.ImportedAssayId)
            {
                return false;
            }

            return true;
        }

        public ImportedStdCurveUsedAssay DeepClone()
        {
            // All four properties are strings or numbers, so a memberwise copy is a full copy.
            return (ImportedStdCurveUsedAssay)this.MemberwiseClone();
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected ImportedStdCurveUsedAssay(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ImportedStdCurveUsedItem diserialize.");
            var _sch = info.GetInt32("schema");
            // Values are looked up by name, so reading in a different order from writing is
            // harmless.
            this.DetectorName = info.GetString("DetectorName");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.ImportedAssayId = info.GetInt16("ImportedAssayId");
            this.AssayName = info.GetString("AssayName");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("ImportedAssayId", this.ImportedAssayId);
            info.AddValue("AssayName", this.AssayName);
        }

        #endregion 序列化和反序列化
    }
}
