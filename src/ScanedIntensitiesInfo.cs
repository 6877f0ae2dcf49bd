/*
 * Holds the per-well, per-capture-channel intensity matrices of one scan step, processed and raw,
 * with value comparison, cloning and serialization. The matrices are jagged in memory but stored
 * as rectangular double[,] arrays, and ArrayHelper converts them in both directions.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;


namespace Qualero.LineGene.Models
{
    [Serializable]
    public class ScanedIntensitiesInfo : ICesModel<ScanedIntensitiesInfo>, ISerializable
    {
        public int StepIndex { get; set; }
        /// <summary>
        /// [well][CaptureChannel]
        /// </summary>
        public double[][] Intensities { get; set; }//剔除了温度阶梯的值
        /// <summary>
        /// 未处理的特征值矩阵：剔除了温度阶梯后的特征值
        /// [well][CaptureChannel]
        /// </summary>
        public double[][] RawIntensities { get; set; }//剔除了温度阶梯的原始值

        #region ctor
        public ScanedIntensitiesInfo()
        {

        }
        #endregion

        #region ICesModel<ScanedIntensitiesInfo> 成员

        /// <summary>
        /// StepIndex is compared before the matrices, so a step mismatch returns false without
        /// comparing any array.
        /// </summary>
        public bool AreEqual(ScanedIntensitiesInfo other)
        {
            if (StepIndex != other.StepIndex)
                return false;
            if (!ArrayHelper.AreEqual(Intensities, other.Intensities))
                return false;
            if (!ArrayHelper.AreEqual(RawIntensities, other.RawIntensities))
                return false;
            return true;
        }

        /// <summary>
        /// Both matrices go through ArrayHelper.DeepClone, and StepIndex is copied by value.
        /// </summary>
        public ScanedIntensitiesInfo DeepClone()
        {
            return new ScanedIntensitiesInfo()
            {
                StepIndex = StepIndex,
                Intensities = ArrayHelper.DeepClone(Intensities),
                RawIntensities = ArrayHelper.DeepClone(RawIntensities)
            };
        }

        #endregion
        #region ISerializable Members
        private const int schema = 1;
        protected ScanedIntensitiesInfo(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ScanedIntensitiesInfo diserialize.");
            info.GetInt32("schema");
            this.StepIndex = info.GetInt32("StepIndex");
            // The stored entry is read as double[,], and Convert2 turns it back into the
            // [well][channel] jagged form.
            this.Intensities = ArrayHelper.Convert2(info.GetValue<double[, ]>("Intensities"));
            this.RawIntensities = ArrayHelper.Convert2(info.GetValue<double[, ]>("RawIntensities"));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("StepIndex", this.StepIndex);
            // Convert1 produces the double[,] form that the constructor reads back, so a change to
            // either conversion must keep the other in step.
            info.AddValue("Intensities", ArrayHelper.Convert1(this.Intensities));
            info.AddValue("RawIntensities", ArrayHelper.Convert1(this.RawIntensities));
        }
        #endregion
    }
}
