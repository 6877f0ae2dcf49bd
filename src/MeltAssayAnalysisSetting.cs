/*
 * Holds the melt peak-detection limits for one assay channel, plus whether that channel takes part
 * in melt analysis. Its identity (detector name, channel, assay name) comes either from a linked
 * Assay or from stored values. The getters prefer the live Assay where available, while DeepClone
 * and serialization keep plain values only, so saved and cloned settings no longer reference an
 * Assay. Data older than schema 2 lacks peak spacing and the close-peak factor and gets the
 * constructor's defaults for them.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class MeltAssayAnalysisSetting : ICesModel<MeltAssayAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// Stored identity values used when no Assay is linked. Deserialization, DeepClone and the
        /// setters fill them.
        /// </summary>
        private string _detectorName;
        private byte _channelIndex;
        private string _assayName;

        /// <summary>
        /// 20160805,使用Assay改为使用部分变量，可用更小的类序列化和反序列化，缩小存储空间
        /// 2, PeakSpace, PeakCloseFactor变量
        /// </summary>
        private const int schema = 2;

        /// <summary>
        /// 检测名称
        /// </summary>
        public string DetectorName
        {
            get
            {
                // A stored name takes priority. Only when it is null is the name read from the
                // linked Assay's detector, which must then be present.
                if (_detectorName == null)
                {
                    return Assay.Detector.Name;
                }
                return _detectorName;
            }
            set
            {
                _detectorName = value;
            }
        }

        /// <summary>
        /// 通道序号
        /// </summary>
        public byte ChannelIndex
        {
            get
            {
                // Unlike DetectorName, a linked Assay takes priority here and the stored channel
                // is only the fallback.
                if (Assay != null)
                {
                    return Assay.ChannelIndex;
                }
                return _channelIndex;
            }
            set
            {
                _channelIndex = value;
            }
        }

        public string AssayName
        {
            get
            {
                // Uses the same priority as ChannelIndex: the linked Assay's name first, otherwise
                // the stored value, which may be null.
                if (Assay != null)
                {
                    return Assay.Name;
                }
                return _assayName;
            }
            set
            {
                _assayName = value;
            }
        }

        /// <summary>
        /// 20160805 按类降低序列化存储容量
        /// </summary>
        public Assay Assay { get; set; }

        /// <summary>
        /// 是否使用该设置参加Melt分析
        /// </summary>
        public bool Used { get; set; }

        /// <summary>
        /// 期望的最小Tm值.
        /// </summary>
        public double MinTm { get; set; }

        /// <summary>
        /// 期望的最大峰宽.
        /// </summary>
        public double MaxWidth { get; set; }

        /// <summary>
        /// 期望的最小峰宽.
        /// </summary>
        public double MinWidth { get; set; }

        /// <summary>
        /// 期望的峰与峰之间的间距.
        /// </summary>
        public double PeakSpace { get; set; }

        /// <summary>
        /// 小峰相对高峰的峰高比例阈值.
        /// </summary>
        public double PeakCloseFactor { get; set; }

        /// <summary>
        /// 无参构造器
        /// </summary>
        public MeltAssayAnalysisSetting()
        {
            // Defaults: excluded from analysis, minimum Tm 50, peak width between 0.5 and 2, peak
            // spacing 1.5 and close-peak factor 1.0. The deserialization constructor repeats the
            // last two values for old data.
            Used = false;

            MinTm = 50;
            MaxWidth = 2;
            MinWidth = 0.5;
            PeakSpace = 1.5;
            PeakCloseFactor = 1.0;
        }

        /// <summary>
        /// 用Assay构造.
        /// </summary>
        public MeltAssayAnalysisSetting(Assay assay)
            : this()
        {
            // Linking the Assay makes ChannelIndex and AssayName follow it, and DetectorName too
            // while no name is stored.
            Assay = assay;
        }

        #region ICesModel<MeltAssayAnalysisSetting> Members

        public bool AreEqual(MeltAssayAnalysisSetting other)
        {
            // Identity is compared through the getters, so a setting linked to an Assay and a
            // detached clone of it can match.
            if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex
                || Used != other.Used)
            {
                return false;
            }
            if (AssayName != other.AssayName)
            {
                return false;
            }
            if (Used)
            {
                if (MinWidth != other.MinWidth || MinTm != other.MinTm
                    || MaxWidth != other.MaxWidth || PeakSpace != other.PeakSpace || PeakCloseFactor != other.PeakCloseFactor)
                    return false;
            }
            else
            {
                if (MinWidth != other.MinWidth || MinTm != other.MinTm
                    || MaxWidth != other.MaxWidth || PeakSpace != other.PeakSpace || PeakCloseFactor != other.PeakCloseFactor)
                    return false;
            }
            return true;
        }

        public MeltAssayAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies all limits. The identity is then resolved through the getters
            // into the stored fields and the Assay link is dropped, so the clone keeps the values
            // current at cloning time and no longer follows the Assay.
            var clone = (MeltAssayAnalysisSetting)MemberwiseClone();
            clone._detectorName = DetectorName;
            clone._channelIndex = ChannelIndex;
            clone._assayName = AssayName;
            clone.Assay = null;
            return clone;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Only the stored identity fields are restored and Assay stays null, so the getters return
        /// exactly these values.
        /// </summary>
        protected MeltAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltAssayAnalysisSetting diserialize.");
            var schema = info.GetInt32("schema");

            _detectorName = info.GetString("DetectorName");
            _channelIndex = info.GetByte("ChannelIndex");
            _assayName = info.GetString("AssayName");

            Used = info.GetBoolean("Used");

            MinTm = info.GetDouble("MinTm");
            MaxWidth = info.GetDouble("MaxWidth");
            MinWidth = info.GetDouble("MinWidth");
            // Schema 1 data lacks PeakSpace and PeakCloseFactor. They get 1.5 and 1.0 to match the
            // parameterless constructor, which this constructor does not call.
            if (schema > 1)
            {
                PeakSpace = info.GetDouble("PeakSpace");
                PeakCloseFactor = info.GetDouble("PeakCloseFactor");
            }
            else
            {
                PeakSpace = 1.5;
                PeakCloseFactor = 1.0;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            // Identity is written through the getters, so a linked Assay's values are saved as
            // plain data and the Assay object itself is not.
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("AssayName", AssayName);

            info.AddValue("Used", Used);

            info.AddValue("MinTm", MinTm);
            info.AddValue("MaxWidth", MaxWidth);
            info.AddValue("MinWidth", MinWidth);
            info.AddValue("PeakSpace", PeakSpace);
            info.AddValue("PeakCloseFactor", PeakCloseFactor);
        }

        #endregion
    }
}
