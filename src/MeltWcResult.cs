/*
 * One well's melt result for one channel: intensity and derivative series over the StartTemp to
 * EndTemp range, the detected peaks and a separate valid peak count. Equality covers identity,
 * ValidPeakCount and the peaks only, while cloning and serialization also carry the arrays and
 * temperatures. Writing uses schema 3, and older streams load with defaults for fields they lack.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class MeltWcResult : ICesModel<MeltWcResult>, ISerializable
    {
        const int schema = 3;

        public short WellIndex { get; private set; }
        public byte ChannelIndex { get; set; }
        public double StartTemp { get; set; }
        public double EndTemp { get; set; }
        public MeltPeakInfo[] Peaks { get; set; }
        public byte ValidPeakCount { get; set; }
        public double[] Intensities { get; set; }
        public double[] Derivatives { get; set; }

        public MeltWcResult(byte channelIndex, short wellIndex)
        {
            this.ChannelIndex = channelIndex;
            this.WellIndex = wellIndex;
        }

        #region 克隆

        public bool AreEqual(MeltWcResult other)
        {
            // Temperatures, intensities and derivatives play no part in equality.
            if(this.WellIndex != other.WellIndex
                || this.ChannelIndex != other.ChannelIndex
                || this.ValidPeakCount != other.ValidPeakCount)
            {
                return false;
            }

            // A null Peaks counts as length 0, so null and an empty array compare equal; this
            // keeps a result equal to itself after a save and load, since saving turns null into
            // an empty array.
            int len = this.Peaks == null ? 0 : this.Peaks.Length;
            int lenO = other.Peaks == null ? 0 : other.Peaks.Length;
            if (len != lenO) return false;
            if(this.Peaks != null)
            {
                for (int iPeak = 0; iPeak < this.Peaks.Length; iPeak++)
                {
                    if (!CesModelHelper.AreEqual(this.Peaks[iPeak], other.Peaks[iPeak]))
                        return false;
                }
            }

            return true;
        }

        public MeltWcResult DeepClone()
        {
            var result = (MeltWcResult)this.MemberwiseClone();
            if(this.Peaks != null)
            {
               // Peaks are copied one by one so the clone shares no MeltPeakInfo instances with
               // the original.
               result.Peaks = this.Peaks.Select(x => x.DeepClone()).ToArray();
            }
            result.Intensities = this.Intensities.DeepClone();
            result.Derivatives = this.Derivatives.DeepClone();

            return result;
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected MeltWcResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltWcResult diserialize.");
            var _sch = info.GetInt32("schema");
            this.WellIndex = info.GetInt16("WellIndex");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.Intensities = info.GetValue<double[]>("Intensities");
            this.Derivatives = info.GetValue<double[]>("Derivatives");
            this.StartTemp = info.GetDouble("StartTemp");
            this.EndTemp = info.GetDouble("EndTemp");
            if(_sch > 1)
            {
                // Peaks are stored from schema 2; a schema 1 stream leaves Peaks null.
                this.Peaks = info.GetList<MeltPeakInfo>("Peaks").ToArray();
            }

            if (_sch > 2)
            {
                this.ValidPeakCount = info.GetByte("ValidPeakCount");
            }
            else
            {
                // Schema 1 and 2 streams had no ValidPeakCount, so it loads as 0.
                this.ValidPeakCount = 0;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", this.WellIndex);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("StartTemp", this.StartTemp);
            info.AddValue("EndTemp", this.EndTemp);
            // A null Peaks is saved as an empty array, so after loading Peaks is empty rather than
            // null.
            info.AddList("Peaks", this.Peaks == null ? new MeltPeakInfo[0] : this.Peaks);
            info.AddValue("ValidPeakCount", this.ValidPeakCount);
            info.AddValue("Intensities", this.Intensities);
            info.AddValue("Derivatives", this.Derivatives);
        }

        #endregion 序列化和反序列化
    }
}
