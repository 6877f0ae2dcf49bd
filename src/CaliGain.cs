/*
 * Holds the gain setting for each channel together with the gain mode; only in Auto mode does it
 * also carry target intensities and the well indexes used for automatic gain. Equality, cloning
 * and serialization all branch on GainType the same way, touching the two auto arrays only when
 * the mode is Auto, so in other modes those arrays are ignored and a clone leaves them null.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    using System.Security.Permissions;

    /// <summary>
    /// 增益校正对象
    /// </summary>
    [Serializable]
    public class CaliGain : ICesModel<CaliGain>, ISerializable
    {
        /// <summary>
        /// Version 2 added the two auto-gain arrays; the deserializing constructor reads them only
        /// for data written at version 2 or later.
        /// </summary>
        private const int schema = 2;

        public GainType GainType { get; set; }

        /// <summary>
        /// Get or set the Gains property.
        /// </summary>
        public byte[] Gains { get; set; }

        /// <summary>
        /// Get or set the AutoGainTargetIntensities property.
        /// </summary>
        public double[] AutoGainTargetIntensities { get; set; }

        /// <summary>
        /// Get or set the AutoGainWellIndexes property.
        /// </summary>
        public short[] AutoGainWellIndexes { get; set; }

        public CaliGain()
        {
            GainType = GainType.Reference;
            //need consistent with the arrary definition in UpdateDye command
            Gains = new byte[AppConsts.ChannelCount];
        }

        #region ICesModel 成员

        public bool AreEqual(CaliGain other)
        {
            if (GainType != other.GainType) return false;
            if (!ArrayHelper.AreEqual<byte>(Gains, other.Gains)) return false;
            // Outside Auto mode the auto arrays are not compared, so two Reference instances with
            // different leftover arrays still count as equal.
            if (GainType == GainType.Auto)
            {
                if (!ArrayHelper.AreEqual<double>(AutoGainTargetIntensities, other.AutoGainTargetIntensities)) return false;
                if (!ArrayHelper.AreEqual<short>(AutoGainWellIndexes, other.AutoGainWellIndexes)) return false;
            }
            return true;
        }

        public CaliGain DeepClone()
        {
            return new CaliGain
            {
                GainType = GainType,
                Gains = Gains.DeepClone(),
                AutoGainTargetIntensities = GainType == GainType.Auto ? AutoGainTargetIntensities.DeepClone() : null,
                AutoGainWellIndexes = GainType == GainType.Auto ? AutoGainWellIndexes.DeepClone() : null,
            };
        }
        #endregion

        #region ISerializable 成员

        protected CaliGain(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CaliGain diserialize.");

            int originSchema = info.GetInt32("schema");
            Gains = info.GetValue<byte[]>("Gains");
            // GainType is read before the auto arrays because it decides whether they were written
            // at all.
            GainType = (GainType)info.GetByte("GainType");
            // Data written under schema 1 never contains the auto arrays, so they stay null even
            // for an Auto gain type.
            if (originSchema > 1)
            {
                if (GainType == GainType.Auto)
                {
                    AutoGainTargetIntensities = info.GetValue<double[]>("AutoGainTargetIntensities");
                    AutoGainWellIndexes = info.GetValue<short[]>("AutoGainWellIndexes");
                }
            }
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Gains", Gains);
            info.AddValue("GainType", (byte)GainType);
            // Writing the auto arrays only for Auto keeps the stored names in step with the
            // read-side checks.
            if (GainType == GainType.Auto)
            {
                info.AddValue("AutoGainTargetIntensities", AutoGainTargetIntensities);
                info.AddValue("AutoGainWellIndexes", AutoGainWellIndexes);
            }
        }

        #endregion
    }
}
