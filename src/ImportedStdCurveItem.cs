/*
 * One imported standard-curve point: a known concentration with its fluorescence intensity series,
 * the baseline window and gradient applied to it, and a reference to its owning imported assay.
 * Equality, cloning and schema 1 serialization cover the values and the intensity array. The Assay
 * reference is neither compared nor serialized, so it is null on an item that was just loaded.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    //需保存到结果文件中的模型类
    public class ImportedStdCurveItem : ICesModel<ImportedStdCurveItem>, ISerializable
    {
        const int schema = 1;

        public ImportedStdCurveAssay Assay { get; set; }
        public double Concentration { get; set; }
        public double[] Intensities { get; set; }
        public short BaselineStart { get; set; }
        public short BaselineEnd { get; set; }
        public double BaselineGradient { get; set; }

        /// <summary>
        /// 无参数构造函数（序列化要求）
        /// </summary>
        public ImportedStdCurveItem()
        {
            // New items get a baseline from index 3 to 15 with zero gradient; the deserialization
            // constructor does not run this one, so loaded items take the stored values instead.
            this.BaselineStart = 3;
            this.BaselineEnd = 15;
            this.BaselineGradient = 0d;
        }

        #region 克隆

        public bool AreEqual(ImportedStdCurveItem other)
        {
            if (this.Concentration != other.Concentration
                || this.BaselineStart != other.BaselineStart
                || this.BaselineEnd != other.BaselineEnd
                || this.BaselineGradient != other.BaselineGradient)
            {
                return false;
            }

            // Assay is left out of the comparison, so two items under different assays with the
            // same values compare equal.
            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities)) return false;

            return true;
        }

        public ImportedStdCurveItem DeepClone()
        {
            var result = (ImportedStdCurveItem)this.MemberwiseClone();
            // MemberwiseClone copies only the array reference, so the intensities are cloned
            // separately to keep the copy's data independent; Assay stays shared with the
            // original.
            result.Intensities = ArrayHelper.DeepClone(this.Intensities);
            return result;
        }

        #endregion 克隆

        #region 序列化和反序列化

        protected ImportedStdCurveItem(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ImportedStandardCurveItem diserialize.");
            var _sch = info.GetInt32("schema");
            this.Concentration = info.GetDouble("Concentration");
            this.Intensities = info.GetValue<double[]>("Intensities");
            this.BaselineStart = info.GetInt16("BaselineStart");
            this.BaselineEnd = info.GetInt16("BaselineEnd");
            this.BaselineGradient = info.GetDouble("BaselineGradient");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Concentration", this.Concentration);
            info.AddValue("Intensities", this.Intensities);
            info.AddValue("BaselineStart", this.BaselineStart);
            info.AddValue("BaselineEnd", this.BaselineEnd);
            info.AddValue("BaselineGradient", this.BaselineGradient);
        }

        #endregion 序列化和反序列化
    }
}
