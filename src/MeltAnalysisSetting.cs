/*
 * Stores the melt analysis options: whether multiple peaks are enabled, which run stage to analyse
 * (-1 lets the system choose) and the per-assay settings. The data is written with a schema number
 * so older data can still be read. Fields added later are read only when the stored schema is high
 * enough, and otherwise they get defaults.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class MeltAnalysisSetting : ICesModel<MeltAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// 2, MeltAssayAnalysisSettingCollection
        /// 3,  UsedStageIndex 
        /// </summary>
        private const int schema = 3;

        public bool MultiPeakEnabled { get; set; }

        /// <summary>
        /// 用于指定实验中的第几阶段,选择为-1时系统自动分析.
        /// </summary>
        public short UsedStageIndex { get; set; }
        public MeltAssayAnalysisSettingCollection AssaySettings { get; set; }

        public MeltAnalysisSetting()
        {
            MultiPeakEnabled = true;
            UsedStageIndex = -1;
        }

        #region ICesModel<MeltAnalysisSetting> Members

        public bool AreEqual(MeltAnalysisSetting other)
        {
            if (MultiPeakEnabled != other.MultiPeakEnabled)
            {
                return false;
            }
            if (UsedStageIndex != other.UsedStageIndex)
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(AssaySettings, other.AssaySettings))
            {
                return false;
            }
            return true;
        }

        public MeltAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies the flag and stage but shares the settings collection, so
            // that reference is then replaced with a deep copy.
            var clone = (MeltAnalysisSetting)MemberwiseClone();
            clone.AssaySettings = CesModelHelper.DeepClone(AssaySettings);
            return clone;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// This constructor does not chain to the public one, so every default has to be set here
        /// explicitly.
        /// </summary>
        protected MeltAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltSetting diserialize.");
            var schema = info.GetInt32("schema");

            MultiPeakEnabled = info.GetBoolean("MultiPeakEnabled");
            // Schema 1 data has no assay settings, so AssaySettings stays null.
            if (schema >= 2)
            {
                AssaySettings = info.GetValue<MeltAssayAnalysisSettingCollection>("AssaySettings");
            }
            // Before schema 3 there was no stage index. -1 restores the automatic stage choice
            // that the public constructor also uses.
            if (schema > 2)
            {
                UsedStageIndex = info.GetInt16("UsedStageIndex");
            }
            else
            {
                UsedStageIndex = -1;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The current schema and all three fields are always written, so data saved now is
            // read through every branch of the constructor.
            info.AddValue("schema", schema);

            info.AddValue("MultiPeakEnabled", MultiPeakEnabled);
            info.AddValue("AssaySettings", AssaySettings);
            info.AddValue("UsedStageIndex", UsedStageIndex);
        }

        #endregion
    }
}
