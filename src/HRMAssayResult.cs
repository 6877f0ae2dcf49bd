/*
 * Holds the HRM result of one assay, keyed by detector name and channel index, with a peak
 * threshold and the per-well results. The well-result collection is created on first read; it is
 * cloned and compared through its field but written through the property, so the stream always
 * holds a collection. Only identity and threshold come from the public constructor, and there is
 * no parameterless one.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 熔解曲线反应体系分析结果
    /// </summary>
    [Serializable]
    public class HRMAssayResult : ICesModel<HRMAssayResult>, ISerializable
    {
        /// <summary>
        /// Null until HRMWcResults is first read or a deserialized value is assigned.
        /// </summary>
        private HRMWcResultCollection _hrmWcResults;

        private const int schema = 1;//current schema

        /// <summary>
        /// 检测器名称
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 检测器内通道的索引
        /// </summary>
        public byte ChannelIndex { get; set; }

        /// <summary>
        /// 各个孔的FAM_Raw与VIC_Raw数据等
        /// </summary>
        public HRMWcResultCollection HRMWcResults
        {
            // Read-only property: callers add to the returned collection rather than replace it.
            get
            {
                if (_hrmWcResults == null)
                {
                    _hrmWcResults = new HRMWcResultCollection();
                }

                return _hrmWcResults;
            }
        }

        /// <summary>
        /// 峰阈值
        /// </summary>
        public double PeakThreshold { get; set; }


        public HRMAssayResult(string detectorName, byte channelIndex, double peakThreshold)
        {
            this.DetectorName = detectorName;
            this.ChannelIndex = channelIndex;
            this.PeakThreshold = peakThreshold;
        }


        #region implements ICesModel members


        public bool AreEqual(HRMAssayResult other)
        {
            if (this.DetectorName != other.DetectorName
                || this.ChannelIndex != other.ChannelIndex
                || this.PeakThreshold != other.PeakThreshold)
            {
                return false;
            }

            // Compares the fields so that checking equality does not create an empty collection on
            // either side.
            if (!CesModelHelper.AreEqual(_hrmWcResults, other._hrmWcResults))
            {
                return false;
            }

            return true;
        }

        public HRMAssayResult DeepClone()
        {
            // MemberwiseClone copies identity and threshold; the well-result collection is then
            // cloned so the two results do not share it.
            var result = (HRMAssayResult)this.MemberwiseClone();
            result._hrmWcResults = CesModelHelper.DeepClone(this._hrmWcResults);

            return result;
        }


        #endregion


        #region serialization and diserialization


        protected HRMAssayResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltAssayResult diserialize.");

            int schema = info.GetInt32("schema");

            this.DetectorName = info.GetString("DetectorName");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            // The key is WcResults, not the property name; reading and writing must keep the same
            // key for stored files to load.
            _hrmWcResults = info.GetValue<HRMWcResultCollection>("WcResults");
            this.PeakThreshold = info.GetDouble("PeakThreshold");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema

            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("WcResults", this.HRMWcResults);
            info.AddValue("PeakThreshold", this.PeakThreshold);
        }


        #endregion
    }
}
