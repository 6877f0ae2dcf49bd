/*
 * Melt results for one detector and channel: a per-well result collection and a peak threshold
 * that defaults to -1. The well results are created only on first access. Equality, cloning and
 * serialization use the backing field directly, so none of them creates an empty collection as a
 * side effect.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class MeltAssayResult : ICesModel<MeltAssayResult>, ISerializable
    {
        private MeltWcResultCollection _wcResults;
        private const int schema = 2;

        /// <summary>
        /// 检测名称
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 通道序号
        /// </summary>
        public byte ChannelIndex { get; set; }
        public MeltWcResultCollection WcResults
        {
            get
            {
                // Lazily created so that callers always get a collection they can add to.
                if (_wcResults == null)
                {
                    _wcResults = new MeltWcResultCollection();
                }
                return _wcResults;
            }
        }

        public double PeakThreshold { get; set; }

        public MeltAssayResult(string detectorName, byte channelIndex)
        {
            DetectorName = detectorName;
            ChannelIndex = channelIndex;
            // -1 is also the value that data saved before schema 2 receives when it is read back.
            PeakThreshold = -1;
        }
        #region ICesModel<MeltAssayResult> Members

        public bool AreEqual(MeltAssayResult other)
        {
            if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex || PeakThreshold != other.PeakThreshold)
            {
                return false;
            }
            // Compares the backing fields, so an instance whose WcResults was never read still has
            // a null collection here.
            if (!CesModelHelper.AreEqual(_wcResults, other._wcResults))
            {
                return false;
            }
            return true;
        }

        public MeltAssayResult DeepClone()
        {
            // MemberwiseClone copies name, channel and threshold. The well collection is then
            // replaced by a deep copy so the two objects do not share it.
            var clone = (MeltAssayResult)MemberwiseClone();
            clone._wcResults = CesModelHelper.DeepClone(_wcResults);
            return clone;
        }

        #endregion

        #region ISerializable Members

        protected MeltAssayResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltAssayResult diserialize.");
            var schema = info.GetInt32("schema");

            DetectorName = info.GetString("DetectorName");
            ChannelIndex = info.GetByte("ChannelIndex");
            _wcResults = info.GetValue<MeltWcResultCollection>("WcResults");

            // PeakThreshold exists only in data from schema 2 on; older data falls back to -1, as
            // the public constructor sets.
            if (schema > 1)
            {
                PeakThreshold = info.GetDouble("PeakThreshold");
            }
            else
            {
                PeakThreshold = -1;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            // The backing field is written, and it is null when WcResults was never read.
            info.AddValue("WcResults", _wcResults);
            info.AddValue("PeakThreshold", PeakThreshold);
        }

        #endregion
    }
}
