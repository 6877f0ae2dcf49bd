/*
 * Per-detector SNP analysis options: whether genotypes are judged from Ct or fluorescence data,
 * which cycle to read in the fluorescence case, the X and Y Ct thresholds, and whether manual
 * calls are kept. Saved as schema 2; schema 1 streams lack the thresholds.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存的模块类
    public class SnpDetectorAnalysisSetting : ICesModel<SnpDetectorAnalysisSetting>, ISerializable
    {
        const int schema = 2;

        public string DetectorName { get; set; }

        /// <summary>
        /// 是否保重人工修改的基因型判断
        /// </summary>
        public bool IsKeepManualCalls { get; set; }

        public SnpAnalysisDataKind DataKind { get; set; }

        /// <summary>
        /// 当 DataKind = SnpAnalysisDataKind.Fluorescence 时有效，记录用于判断SNP的数据索引
        /// </summary>
        public int CycleIndex { get; set; }

        public double XCtThreshold { get; set; }
        public double YCtThreshold { get; set; }

        public SnpDetectorAnalysisSetting()
        {
            // New settings use Ct data at cycle 0 with manual calls not kept, and the thresholds
            // start at 0.
            this.DataKind = SnpAnalysisDataKind.Ct;
            this.CycleIndex = 0;
            this.IsKeepManualCalls = false;
        }

        #region 克隆

        public bool AreEqual(SnpDetectorAnalysisSetting other)
        {
            // A null other returns false here rather than throwing.
            if(other == null)
            {
                return false;
            }

            if(this.DetectorName != other.DetectorName 
                || this.IsKeepManualCalls != other.IsKeepManualCalls
                || this.DataKind != other.DataKind
                || this.XCtThreshold != other.XCtThreshold
                || this.YCtThreshold != other.YCtThreshold
                )
            {
                return false;
            }

            // CycleIndex only matters for fluorescence data, so it is compared only then; DataKind
            // is already known to be equal at this point. Example: two Ct settings with CycleIndex
            // 0 and 5 compare equal.
            if(this.DataKind == SnpAnalysisDataKind.Fluorescence && this.CycleIndex != other.CycleIndex)
            {
                return false;
            }

            return true;
        }

        public SnpDetectorAnalysisSetting DeepClone()
        {
            // Every property is a string, bool, enum, int or double, so a memberwise copy is
            // complete.
            return (SnpDetectorAnalysisSetting)this.MemberwiseClone();
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected SnpDetectorAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("SnpDetectorAnalysisSetting diserialize.");
            var _sch = info.GetInt32("schema");
            this.DetectorName = info.GetString("DetectorName");
            // DataKind is stored as a byte and cast back to the enum here.
            this.DataKind = (SnpAnalysisDataKind)info.GetByte("DataKind");
            this.IsKeepManualCalls = info.GetBoolean("IsKeepManualCalls");
            this.CycleIndex = info.GetInt32("CycleIndex");
            // The thresholds were added in schema 2; schema 1 streams leave them at 0.
            if(_sch > 1)
            {
                this.XCtThreshold = info.GetDouble("XCtThreshold");
                this.YCtThreshold = info.GetDouble("YCtThreshold");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("DataKind", (byte)this.DataKind);
            info.AddValue("IsKeepManualCalls", this.IsKeepManualCalls);
            info.AddValue("CycleIndex", this.CycleIndex);
            info.AddValue("XCtThreshold", this.XCtThreshold);
            info.AddValue("YCtThreshold", this.YCtThreshold);
        }

        #endregion 序列化和反序列化
    }
}
