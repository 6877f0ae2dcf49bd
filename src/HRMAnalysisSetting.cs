/*
 * Holds the HRM analysis options: reference well, multi-peak check, the secondary HRM stage used
 * and the per-assay HRM settings. The constructor sets defaults, DeepClone copies the values and
 * replaces the collection, and serialization stores all four values under fixed keys.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// HRM分析设置
    /// </summary>
    [Serializable]
    public class HRMAnalysisSetting : ICesModel<HRMAnalysisSetting>, ISerializable
    {
        private const int schema = 3;//current schema

        /// <summary>
        /// 参比孔索引值
        /// </summary>
        public short ReferenceWellIndex { get; set; }

        /// <summary>
        /// 是否开启双峰排查功能
        /// </summary>
        public bool MultiPeakEnabled { get; set; }

        /// <summary>
        /// 被分析的二级HRM阶段索引值，-1代表无被采用的二级HRM阶段
        /// </summary>
        public short HRMUsedStageIndex { get; set; }

        /// <summary>
        /// HRM体系分析配置集
        /// </summary>
        public HRMAssayAnalysisSettingCollection HRMAssaySettings { get; set; }

        public HRMAnalysisSetting()
        {
            this.ReferenceWellIndex = 0;
            this.MultiPeakEnabled = true;
            // -1 means no secondary HRM stage is used.
            this.HRMUsedStageIndex = -1;

            this.HRMAssaySettings = new HRMAssayAnalysisSettingCollection();
        }


        #region implements ICesModel members

        public bool AreEqual(HRMAnalysisSetting other)
        {
            if (this.ReferenceWellIndex != other.ReferenceWellIndex)
            {
                return false;
            }
            if (this.MultiPeakEnabled != other.MultiPeakEnabled)
            {
                return false;
            }
            if (this.HRMUsedStageIndex != other.HRMUsedStageIndex)
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this.HRMAssaySettings, other.HRMAssaySettings))
            {
                return false;
            }

            return true;
        }

        public HRMAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies the index and flag values; the collection is then cloned
            // separately so the copy and the original do not share it.
            var result = (HRMAnalysisSetting)this.MemberwiseClone();
            result.HRMAssaySettings = CesModelHelper.DeepClone(this.HRMAssaySettings);
            return result;
        }

        #endregion


        #region serialization and diserialization


        /// <summary>
        /// Does not run the default constructor, so no defaults apply here; all four keys are read
        /// whatever the stored schema, and a stream missing any of them makes SerializationInfo
        /// throw.
        /// </summary>
        protected HRMAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("HRMAssaySettings diserialize.");

            // The stored version is read, but no key depends on it.
            int schema = info.GetInt32("schema");
            this.MultiPeakEnabled = info.GetBoolean("MultiPeakEnabled");
            this.HRMUsedStageIndex = info.GetInt16("HRMUsedStageIndex");
            this.HRMAssaySettings = info.GetValue<HRMAssayAnalysisSettingCollection>("HRMAssaySettings");
            this.ReferenceWellIndex = info.GetInt16("ReferenceWellIndex");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema
            info.AddValue("MultiPeakEnabled", this.MultiPeakEnabled);
            info.AddValue("HRMAssaySettings", this.HRMAssaySettings);
            info.AddValue("HRMUsedStageIndex", this.HRMUsedStageIndex);
            info.AddValue("ReferenceWellIndex", this.ReferenceWellIndex);

        }


        #endregion
    }
}
