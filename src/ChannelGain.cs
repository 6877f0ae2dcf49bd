/*
 * Records one channel's intensity at each gain step, plus a MaxGain value, as a small serializable
 * model. One constructor allocates an intensity array of a given length; the other adopts the
 * caller's array as is, so later changes through either reference are seen by both. Equality
 * compares channel, MaxGain and the intensities element by element.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 单个通道在各增益下的强度
    /// </summary>
    [Serializable]
    public class ChannelGain : ICesModel<ChannelGain>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// Get the Channel property.
        /// </summary>
        public byte Channel { get; private set; }

        /// <summary>
        /// Get or set the MaxGain property.
        /// </summary>
        public byte MaxGain { get; set; }

        /// <summary>
        /// Get the Intensities property.
        /// </summary>
        public double[] Intensities { get; private set; }

        public ChannelGain(byte channel, int maxGainNum)
        {
            Channel = channel;
            // MaxGain is set by neither constructor and stays 0 until assigned.
            Intensities = new double[maxGainNum];
        }

        public ChannelGain(byte channel, double[] intensities)
        {
            Channel = channel;
            Intensities = intensities;
        }

        #region ICesModel 成员

        public bool AreEqual(ChannelGain other)
        {
            // Channel and MaxGain are checked before the array, giving an early exit before any
            // element comparison.
            if (Channel != other.Channel || MaxGain != other.MaxGain) return false;
            if (!ArrayHelper.AreEqual<double>(Intensities, other.Intensities)) return false;
            return true;
        }

        public ChannelGain DeepClone()
        {
            // The constructor's array, sized from MaxGain, is replaced by a ToArray copy of
            // Intensities, so the clone does not share the array with the original.
            return new ChannelGain(Channel, MaxGain)
            {
                MaxGain = MaxGain,
                Intensities = Intensities.ToArray(),
            };
        }
        #endregion

        #region ISerializable 成员

        protected ChannelGain(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ChannelGain diserialize.");
            int originSchema = info.GetInt32("schema");
            Channel = info.GetByte("Channel");
            MaxGain = info.GetByte("MaxGain");
            Intensities = info.GetValue<double[]>("Intensities");
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Channel", Channel);
            info.AddValue("MaxGain", MaxGain);
            info.AddValue("Intensities", Intensities);
        }
        #endregion
    }
}
