/*
 * A single melt-curve peak, kept as its temperature and derivative value, with exact-value
 * equality, copying and schema 1 serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class MeltPeakInfo : ICesModel<MeltPeakInfo>, ISerializable
    {
        const int schema = 1;

        public double Temp { get; set; }

        public double Derivative { get; set; }

        public MeltPeakInfo()
        {
        }

        #region 克隆

        public bool AreEqual(MeltPeakInfo other)
        {
            // Exact double comparison; two peaks computed separately can differ in the last bits
            // and compare unequal.
            if (this.Derivative != other.Derivative
                || this.Temp != other.Temp)
            {
                return false;
            }

            return true;
        }

        public MeltPeakInfo DeepClone()
        {
            // Builds a new instance instead of using MemberwiseClone; with only two doubles the
            // result is the same.
            return new MeltPeakInfo()
            {
                Temp = this.Temp,
                Derivative = this.Derivative,
            };
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected MeltPeakInfo(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("MeltPeakInfo diserialize.");
            // Only version 1 exists, so the stored schema does not change what is read.
            var _sch = info.GetInt32("schema");
            this.Temp = info.GetDouble("Temp");
            this.Derivative = info.GetDouble("Derivative");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Temp", this.Temp);
            info.AddValue("Derivative", this.Derivative);
        }

        #endregion 序列化和反序列化
    }
}
