/*
 * Describes one dye for crosstalk correction: the gain and intensity it gives on each channel, and
 * a melt curve per channel over a run of integer temperatures. The melt curves form a jagged array
 * indexed as [channel][temperature − StartTemp], and the accessors apply that offset so callers
 * pass real temperatures. Serialization stores the curves as a rectangular array and accepts both
 * the old single-gain layout and the current per-channel gains.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 串扰矩阵修正时计算的每种dye在所有channel上的强度和熔解曲线
    /// </summary>
    [Serializable]
    public class DyeCoe : ICesModel<DyeCoe>, ISerializable
    {
        /// <summary>
        /// Version 2 replaced one shared gain byte with a per-channel Gains array; the
        /// deserializing constructor converts version 1 data.
        /// </summary>
        private const int schema = 2;

        /// <summary>
        /// Get or set the DyeName property.
        /// </summary>
        public string DyeName { get; set; }

        /// <summary>
        /// Get or set the Gains property.
        /// </summary>
        public byte[] Gains { get; set; }

        /// <summary>
        /// Get the Intensities property.
        /// </summary>
        public double[] Intensities { get; private set; }

        /// <summary>
        /// Get the StartTemp property.
        /// </summary>
        public byte StartTemp { get; private set; }

        /// <summary>
        /// Get or set the MeltIntensities property.
        /// </summary>
        public double[][] MeltIntensities { get; private set; }

        public double GetMeltIntensity(int channelIndex, int temp)
        {
            // Example with the default start of 30: channel 2 at temperature 45 reads
            // MeltIntensities[2][15]. Temperatures below StartTemp or beyond the last stored one
            // throw IndexOutOfRangeException.
            return MeltIntensities[channelIndex][temp - StartTemp];
        }

        public void SetMeltIntensity(int channelIndex, int temp, double intensity)
        {
            MeltIntensities[channelIndex][temp - StartTemp] = intensity;
        }

        public DyeCoe(byte startTemp, int tempCount)
        {
            //need consistent with the arrary definition in UpdateDye command
            Gains = new byte[AppConsts.ChannelCount];
            Intensities = new double[AppConsts.ChannelCount];
            MeltIntensities = new double[AppConsts.ChannelCount][];
            for (int ci = 0; ci < AppConsts.ChannelCount; ci++)
            {
                MeltIntensities[ci] = new double[tempCount];
            }
            StartTemp = startTemp;
        }

        /// <summary>
        /// Defaults to 61 temperatures starting at 30, that is 30 through 90 inclusive.
        /// </summary>
        public DyeCoe() :
            this(30, 61)
        { }

        #region ICesModel 成员

        public bool AreEqual(DyeCoe other)
        {
            if (DyeName != other.DyeName || StartTemp != other.StartTemp) return false;
            if (!ArrayHelper.AreEqual<byte>(Gains, other.Gains)) return false;
            if (!ArrayHelper.AreEqual<double>(Intensities, other.Intensities)) return false;
            // Walks AppConsts.ChannelCount rows, matching how the constructor sizes the melt
            // curves.
            for (int ci = 0; ci < AppConsts.ChannelCount; ci++)
            {
                if (!ArrayHelper.AreEqual<double>(MeltIntensities[ci], other.MeltIntensities[ci])) return false;
            }
            return true;
        }

        public DyeCoe DeepClone()
        {
            // The initializer replaces every array the constructor allocated with DeepClone copies
            // of this instance's arrays, so of the constructor arguments only StartTemp carries
            // over.
            return new DyeCoe(StartTemp, MeltIntensities.Length)
            {
                DyeName = DyeName,
                Gains = Gains.DeepClone(),
                Intensities = Intensities.DeepClone(),
                MeltIntensities = MeltIntensities.DeepClone(),
            };
        }
        #endregion

        #region ISerializable 成员

        protected DyeCoe(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("DyeCoe diserialize.");
            int originSchema = info.GetInt32("schema");
            DyeName = info.GetString("DyeName");
            StartTemp = info.GetByte("StartTemp");
            Intensities = info.GetValue<double[]>("Intensities");
            // The curves were stored as a rectangular double[,], so every channel's curve has the
            // same length; Convert2 turns it back into the jagged form.
            MeltIntensities = info.GetValue<double[,]>("MeltIntensities").Convert2<double>();
            if (originSchema == 1)
            {
                // Schema 1 kept one gain for all channels; it is copied into every entry, so a
                // stored 5 becomes 5 on each channel.
                byte gain = info.GetByte("Gain");
                Gains = new byte[AppConsts.ChannelCount];
                for (int ci = 0; ci < AppConsts.ChannelCount; ci++)
                {
                    Gains[ci] = gain;
                }
            }
            if (originSchema > 1)
            {
                Gains = info.GetValue<byte[]>("Gains");
            }
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DyeName", DyeName);
            info.AddValue("Gains", Gains);
            info.AddValue("StartTemp", StartTemp);
            info.AddValue("Intensities", Intensities);
            info.AddValue("MeltIntensities", MeltIntensities.Convert1<double>());
        }
        #endregion
    }
}
