/*
 * Holds one well's HRM result for a detector channel: the aligned curve, its difference data,
 * temporary data used for plotting and the genotype called. Well index, detector name and channel
 * index are fixed by the constructor or by deserialization. Equality, deep copy and versioned
 * serialization cover every member, with Genotype present in streams from schema 2 on.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 某个孔熔解分析结果（采用FAM和VIC数据做差）
    /// </summary>
    [Serializable]
    public class HRMWcResult : ICesModel<HRMWcResult>, ISerializable
    {
        /// <summary>
        /// Version written into every stream; the deserializing constructor reads Genotype only
        /// when the stored value is above 1.
        /// </summary>
        private const int schema = 2;//current schema

        /// <summary>
        /// 孔索引
        /// </summary>
        public short WellIndex { get; private set; }

        /// <summary>
        /// 检测器名称
        /// </summary>
        public string DetectorName { get; private set; }

        /// <summary>
        /// 检测器内的通道索引
        /// </summary>
        public byte ChannelIndex { get; private set; }

        /// <summary>
        /// 对齐后的数据
        /// </summary>
        public double[] AlignedData { get; set; }

        /// <summary>
        /// 差异数据
        /// </summary>
        public double[] DifferenceData { get; set; }

        /// <summary>
        /// 临时过程数据（绘图时用到）
        /// </summary>
        public double[] TempData { get; set; }

        /// <summary>
        /// 判读结果
        /// </summary>
        public SnpGenotype Genotype { get; set; }

        public HRMWcResult(short wellIndex, string detectorName, byte channelIndex)
        {
            this.WellIndex = wellIndex;
            this.DetectorName = detectorName;
            this.ChannelIndex = channelIndex;
        }


        #region implements ICesModel members


        public bool AreEqual(HRMWcResult other)
        {
            if (this.WellIndex != other.WellIndex
                || this.DetectorName != other.DetectorName
                || this.ChannelIndex != other.ChannelIndex
                || this.Genotype != other.Genotype
                || !this.DifferenceData.AreEqual(other.DifferenceData)
                || !this.TempData.AreEqual(other.TempData))
            {
                return false;
            }

            // Null and empty AlignedData are treated alike: for null against new double[0] both
            // lengths count as 0 and the arrays compare equal.
            if ((AlignedData == null ? 0 : AlignedData.Length) != (other.AlignedData == null ? 0 : other.AlignedData.Length))
            {
                return false;
            }

            if (AlignedData != null)
            {
                // The lengths are already known to match, so indexing other.AlignedData cannot run
                // past its end; values use exact equality.
                for (int i = 0; i < AlignedData.Length; i++)
                {
                    if (AlignedData[i] != other.AlignedData[i])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public HRMWcResult DeepClone()
        {
            // MemberwiseClone copies identity and genotype; each array is then replaced by its
            // DeepClone result instead of keeping the original reference.
            var result = (HRMWcResult)this.MemberwiseClone();
            result.AlignedData = this.AlignedData.DeepClone();
            result.DifferenceData = this.DifferenceData.DeepClone();
            result.TempData = this.TempData.DeepClone();
            return result;
        }


        #endregion


        #region serialization and diserialization


        protected HRMWcResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltAssayResult diserialize.");

            int schema = info.GetInt32("schema");

            this.WellIndex = info.GetInt16("WellIndex");
            this.DetectorName = info.GetString("DetectorName");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.AlignedData = info.GetValue<double[]>("AlignedData");
            this.DifferenceData = info.GetValue<double[]>("DifferenceData");
            this.TempData = info.GetValue<double[]>("TempData");
            // Streams of schema 1 have no Genotype key and leave it at the enum's default value.
            if (schema > 1)
            {
                this.Genotype = info.GetValue<SnpGenotype>("Genotype");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema
            
            info.AddValue("WellIndex", this.WellIndex);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("AlignedData", this.AlignedData);
            info.AddValue("DifferenceData", this.DifferenceData);
            info.AddValue("TempData", this.TempData);
            // The genotype is stored as its byte value.
            info.AddValue("Genotype", (byte)this.Genotype);
        }


        #endregion
    }
}
