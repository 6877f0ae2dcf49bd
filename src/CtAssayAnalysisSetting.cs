/*
 * Holds the Ct analysis settings for one assay: the per-well baseline settings, plus the assay's
 * identity as detector name, channel index and assay name. While Assay is linked, the three
 * identity properties read live from it. Otherwise they return the values captured in the backing
 * fields, which are filled by deserialization and by DeepClone. Serialization therefore writes
 * names rather than the Assay object, and a loaded instance has a null Assay until other code
 * links it again.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 体系的Ct分析设置
    /// </summary>
    [Serializable]
    public class CtAssayAnalysisSetting : ICesModel<CtAssayAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// These three fields are only returned while Assay is null.
        /// </summary>
        private string _detectorName;
        private byte _channelIndex;
        private string _assayName;

        private const int schema = 1;

        /// <summary>
        /// 检测器名称
        /// </summary>
        public string DetectorName
        {
            get
            {
                if (Assay != null)
                {
                    // A linked Assay must have a Detector for this getter to return a name.
                    return Assay.Detector.Name;
                }
                return _detectorName;
            }
        }

        /// <summary>
        /// 通道序号
        /// </summary>
        public byte ChannelIndex
        {
            get
            {
                if (Assay != null)
                {
                    return Assay.ChannelIndex;
                }
                return _channelIndex;
            }
        }

        /// <summary>
        /// 体系名称
        /// </summary>
        public string AssayName
        {
            get
            {
                if (Assay != null)
                {
                    return Assay.Name;
                }
                return _assayName;
            }
        }

        /// <summary>
        /// 体系
        /// </summary>
        public Assay Assay { get; set; }

        /// <summary>
        /// 各孔的基线设置
        /// </summary>
        public WellBaselineSettingCollection WellSettings { get; set; }

        public CtAssayAnalysisSetting()
        {
        }

        #region ICesModel<CtAssayAnalysisSetting> Members

        public bool AreEqual(CtAssayAnalysisSetting other)
        {
            // other is dereferenced directly. Identity is compared through the properties, so a
            // linked setting and an unlinked one match when their names and channel agree.
            if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex
                || AssayName != other.AssayName)
            {
                return false;
            }
            return CesModelHelper.AreEqual(WellSettings, other.WellSettings);
        }

        public CtAssayAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies every field shallowly. The lines below replace the fields
            // that must not stay shared.
            var clone = (CtAssayAnalysisSetting)MemberwiseClone();
            // Freezes the current identity, read through the properties, so the clone still
            // reports the same names after its Assay is cleared.
            clone._detectorName = DetectorName;
            clone._channelIndex = ChannelIndex;
            clone._assayName = AssayName;
            // The clone is detached from the assay, and the caller must link it again if live
            // values are needed.
            clone.Assay = null;
            clone.WellSettings = CesModelHelper.DeepClone(WellSettings);
            return clone;
        }

        #endregion

        #region ISerializable Members

        protected CtAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CtAssayAnalysisSetting diserialize.");
            // Read into a local that is not used afterwards and that hides the class constant.
            var schema = info.GetInt32("schema");

            _detectorName = info.GetString("DetectorName");
            _channelIndex = info.GetByte("ChannelIndex");
            _assayName = info.GetString("AssayName");
            // Assay stays null after loading, so the identity properties return these stored
            // values.
            WellSettings = info.GetValue<WellBaselineSettingCollection>("WellSettings");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            // Written through the properties, so a linked setting saves its assay's current
            // detector name, channel and assay name.
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("AssayName", AssayName);
            info.AddValue("WellSettings", WellSettings);
        }

        #endregion
    }
}
