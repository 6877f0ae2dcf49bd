/*
 * Genotype call for one well and one detector, with the data values behind it and a flag for
 * manual calls. New results start Undetermined. Equality compares every field including the Data
 * array, and cloning copies that array. Serialization writes schema 2, and schema 1 streams load
 * with IsManual false.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Well-Detector (WD) result
    /// </summary>
    [Serializable]
    //需保存到结果文件中的模型类
    public class SnpWdResult : ICesModel<SnpWdResult>, ISerializable
    {
        const int schema = 2;

        /// <summary>
        /// Set only by the constructors, so a result stays tied to one well.
        /// </summary>
        public short WellIndex { get; private set; }

        public string DetectorName { get; set; }

        public double[] Data { get; set; }

        public bool IsManual { get; set; }

        public SnpGenotype Genotype { get; set; }

        public SnpWdResult(string detectorName, short wellIndex)
        {
            this.DetectorName = detectorName;
            this.WellIndex = wellIndex;
            this.Genotype = SnpGenotype.Undetermined;
        }

        #region 克隆

        public bool AreEqual(SnpWdResult other)
        {
            if(this.WellIndex != other.WellIndex
                || this.Genotype != other.Genotype
                || this.DetectorName != other.DetectorName
                || this.IsManual != other.IsManual
                || !ArrayHelper.AreEqual(Data, other.Data))
            {
                return false;
            }

            return true;
        }

        public SnpWdResult DeepClone()
        {
            var result = (SnpWdResult)this.MemberwiseClone();
            // MemberwiseClone would share Data with the original, so the array is copied.
            result.Data = ArrayHelper.DeepClone(this.Data);
            return result;
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected SnpWdResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("SnpWdResult diserialize.");
            var _sch = info.GetInt32("schema");
            this.WellIndex = info.GetInt16("WellIndex");
            this.DetectorName = info.GetString("DetectorName");
            // Genotype is stored as a byte, matching the cast in GetObjectData.
            this.Genotype = (SnpGenotype)info.GetByte("Genotype");
            this.Data = info.GetValue<double[]>("Data");

            // IsManual is stored from schema 2; older streams load it as false.
            if(_sch > 1)
            {
                this.IsManual = info.GetBoolean("IsManual");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", this.WellIndex);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("Genotype", (byte)this.Genotype);
            info.AddValue("Data", this.Data);
            info.AddValue("IsManual", this.IsManual);
        }

        #endregion 序列化和反序列化
    }
}
