/*
 * Stores one background intensity per well, channel and gain in a jagged array indexed as
 * [well][channel][gain], sized by the three counts given at construction. The getters and setter
 * index straight into that array, so out-of-range indexes throw. For serialization the jagged
 * array is written as a rectangular three-dimensional array through Convert1 and rebuilt with
 * Convert2 when read, next to the three counts.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;


namespace Qualero.LineGene.Models
{
    using System.Security.Permissions;

    /// <summary>
    /// 扫描典型条件下所有通道的本底值，然后保存起来，用于校正的时候按照比例修正。
    /// </summary>
    [Serializable]
    public class CaliBackground : ICesModel<CaliBackground>, ISerializable
    {
        private const int schema = 1;

        public ushort WellCount { get; private set; }
        public byte ChannelCount { get; private set; }
        public byte GainCount { get; private set; }
        public double[][][] Intensities { get; private set; }
        public double GetIntensity(int well, int channel, int gain)
        {
            return Intensities[well][channel][gain];
        }
        public double[] GetIntensities(int well, int channel)
        {
            return Intensities[well][channel];
        }
        public void SetIntensity(int well, int channel, int gain, double intensity)
        {
            Intensities[well][channel][gain] = intensity;
        }

        /// <summary>
        /// Sizes the array from the three counts passed to ArrayHelper.Initalize; for example 96
        /// wells, 4 channels and 3 gains mean room for 1152 values.
        /// </summary>
        public CaliBackground(ushort wellCount, byte channelCount, byte gainCount)
        {
            WellCount = wellCount;
            ChannelCount = channelCount;
            GainCount = gainCount;
            Intensities = ArrayHelper.Initalize<double>(wellCount, channelCount, gainCount);
        }

        #region ICesModel 成员
        public bool AreEqual(CaliBackground other)
        {
            // Counts are compared first, so arrays of different shapes are rejected before any
            // element comparison.
            if (WellCount != other.WellCount || ChannelCount != other.ChannelCount || GainCount != other.GainCount) return false;
            if (!ArrayHelper.AreEqual<double>(Intensities, other.Intensities)) return false;
            return true;
        }

        public CaliBackground DeepClone()
        {
            // The object initializer replaces the constructor's freshly allocated array with
            // Intensities.DeepClone(); the private setter is reachable because the initializer
            // runs inside the class.
            return new CaliBackground(WellCount, ChannelCount, GainCount)
            {
                Intensities = Intensities.DeepClone(),
            };
        }
        #endregion

        #region ISerializable 成员

        protected CaliBackground(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CaliBackground diserialize.");

            int originSchema = info.GetInt32("schema");
            WellCount = info.GetUInt16("WellCount");
            ChannelCount = info.GetByte("ChannelCount");
            GainCount = info.GetByte("GainCount");
            // The stored value is rectangular, so it is read as double[,,] and turned back into
            // the jagged form the accessors index.
            Intensities = info.GetValue<double[,,]>("Intensities").Convert2<double>();
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellCount", WellCount);
            info.AddValue("ChannelCount", ChannelCount);
            info.AddValue("GainCount", GainCount);
            info.AddValue("Intensities", Intensities.Convert1<double>());
        }
        #endregion
    }
}
