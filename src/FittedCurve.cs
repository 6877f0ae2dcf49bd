/*
 * Stores a fitted curve as a type code, a coefficient array and an efficiency, with equality, deep
 * copy and binary serialization. A new curve has type 0, efficiency 0 and an empty coefficient
 * array.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 拟合曲线信息
    /// </summary>
    [Serializable]
    public class FittedCurve : ICesModel<FittedCurve>, ISerializable
    {
        /// <summary>
        /// 拟合曲线类型
        /// </summary>
        public short CurveType { get; set; }

        /// <summary>
        /// 拟合曲线参数
        /// </summary>
        public double[] Coefficients { get; set; }

        /// <summary>
        /// 拟合率
        /// </summary>
        public double Efficiency { get; set; }

        public FittedCurve()
        {
            this.CurveType = 0;
            this.Efficiency = 0;
            this.Coefficients = new double[] { };
        }

        /// <summary>
        /// 拟合曲线基线
        /// </summary>
        public double Baseline
        {
            // Baseline is the coefficient at index 2, so Coefficients must hold at least three
            // values; on the default empty array this read throws IndexOutOfRangeException.
            get { return this.Coefficients[2]; }
        }


        #region implements methods


        /// <summary>
        /// Type and efficiency use exact equality, so efficiencies that differ only in the last bit
        /// make the curves unequal; coefficients are compared by ArrayHelper.
        /// </summary>
        public bool AreEqual(FittedCurve other)
        {
            AppDebuger.Debug.Out("FittedCurve.AreEqual");

            if (this.CurveType != other.CurveType
                || this.Efficiency != other.Efficiency
                || !Qualero.LineGene.Commons.ArrayHelper.AreEqual(this.Coefficients, other.Coefficients))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The coefficient array goes through ArrayHelper.DeepClone rather than being assigned,
        /// while type and efficiency are plain values.
        /// </summary>
        public FittedCurve DeepClone()
        {
            return new FittedCurve
            {
                CurveType = this.CurveType,
                Efficiency = this.Efficiency,
                Coefficients = Qualero.LineGene.Commons.ArrayHelper.DeepClone(this.Coefficients),
            };
        }


        #endregion


        #region serialization and diserialization


        private const int schema = 1;//current schema

        protected FittedCurve(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("FittedCurve diserialize.");

            // The stream's version is read but not used, since schema 1 is the only layout.
            int schema = info.GetInt32("schema");

            this.CurveType = info.GetInt16("CurveType");
            this.Efficiency = info.GetDouble("Efficiency");
            this.Coefficients = info.GetValue<double[]>("Coefficients");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema
            info.AddValue("CurveType", this.CurveType);
            info.AddValue("Efficiency", this.Efficiency);
            info.AddValue("Coefficients", this.Coefficients);
        }


        #endregion
    }
}
