/*
 * Immutable description of an instrument: a version byte, a plate type and a channel count, set
 * once by a constructor and exposed through read-only properties. Comparison and cloning work from
 * these three values. The protected serialization constructor restores the readonly fields
 * directly.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class InstrumentFeature : ICesModel<InstrumentFeature>, ISerializable
    {
        readonly PlateType mPlateType;
        readonly byte mVersion;
        readonly byte mChannelCount;
        public PlateType PlateType { get { return mPlateType; } }
        public byte Version { get { return mVersion; } }
        public byte ChannelCount { get { return mChannelCount; } }

        /// <summary>
        /// No parameterless constructor exists, so CesModelHelper.AreEqual with useDefaultIfNull
        /// set cannot create a default InstrumentFeature.
        /// </summary>
        public InstrumentFeature(byte version, PlateType plateType, byte channelCount)
        {
            mVersion = version;
            mChannelCount = channelCount;
            mPlateType = plateType;
        }
        #region ICesModel<InstrumentFeature> 成员

        /// <summary>
        /// Plate types are compared through PlateType.AreEqual rather than by reference.
        /// </summary>
        public bool AreEqual(InstrumentFeature other)
        {
            return this.Version == other.Version &&
                   this.ChannelCount == other.ChannelCount &&
                   this.PlateType.AreEqual(other.PlateType);
        }

        public InstrumentFeature DeepClone()
        {
            return new InstrumentFeature(mVersion, mPlateType, mChannelCount);
        }

        #endregion
        #region ISerializable Members
        private const int schema = 1;
        /// <summary>
        /// Assigning the readonly fields is allowed here because this is a constructor.
        /// </summary>
        protected InstrumentFeature(SerializationInfo info, StreamingContext context)
        {
            info.GetInt32("schema");
            this.mVersion = info.GetByte("Version");
            this.mPlateType = info.GetValue<PlateType>("PlateType");
            this.mChannelCount = info.GetByte("ChannelCount");
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Version", this.Version);
            info.AddValue("PlateType", this.PlateType);
            info.AddValue("ChannelCount", this.ChannelCount);
        }
        #endregion
    }
}
