/*
 * Holds the relative quantification options: the algorithm (DeltaDeltaCt by default), the
 * reference sample, the detectors used as endogenous controls, a confidence level and a standard
 * deviation count. It offers value equality, a deep copy and versioned serialization. Data from
 * schema 2 on carries the reference sample and controls, and data from schema 3 on carries the
 * confidence fields. IsEndogenousControl checks whether a detector is one of the listed controls.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class RqAnalysisSetting : ICesModel<RqAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// 20160808
        /// 版本3增加了置信水平，准确度属性
        /// </summary>
        private const int schema = 3;

        /// <summary>
        /// 指定采用的分析算法类型
        /// </summary>
        public RqAnalysisAlgorithm Algorithm { get; set; }

        /// <summary>
        /// 对照组的样品名
        /// </summary>
        public string ReferenceSampleId { get; set; }

        /// <summary>
        /// 内生对照的检测名
        /// </summary>
        public string[] EndogenousControlDetectors { get; set; }

        /// <summary>
        /// 置信水平
        /// </summary>
        public double ConfidenceLevel { get; set; }

        /// <summary>
        /// 标准偏差值 1 - 占68%，2 - 占95%，3 - 占99%
        /// 准确度，通过设置几倍标准偏差内的样品被视为具有显著性差异（实际是将落在这些区域内的概率转换为百分比）
        /// </summary>
        public byte StandardDeviations { get; set; }

        public RqAnalysisSetting()
        {
            Algorithm = RqAnalysisAlgorithm.DeltaDeltaCt;

            // ConfidenceLevel is left at 0, and the reference sample and control list at null.
            StandardDeviations = 1;
        }

        #region ICesModel<RqAnalysisSetting> Members

        public bool AreEqual(RqAnalysisSetting other)
        {
            if (Algorithm != other.Algorithm)
            {
                return false;
            }
            if (ReferenceSampleId != other.ReferenceSampleId)
            {
                return false;
            }
            // The control list is compared through ArrayHelper rather than with !=, which for
            // arrays would compare only references.
            if (!ArrayHelper.AreEqual(EndogenousControlDetectors, other.EndogenousControlDetectors))
            {
                return false;
            }
            if (ConfidenceLevel != other.ConfidenceLevel
                || StandardDeviations != other.StandardDeviations)
            {
                return false;
            }
            return true;
        }

        public RqAnalysisSetting DeepClone()
        {
            // Built field by field so that the string array goes through ArrayHelper.DeepClone
            // instead of being shared by MemberwiseClone.
            var clone = new RqAnalysisSetting
            {
                Algorithm = Algorithm,
                ReferenceSampleId = ReferenceSampleId,
                EndogenousControlDetectors = ArrayHelper.DeepClone(EndogenousControlDetectors),
                ConfidenceLevel = ConfidenceLevel,
                StandardDeviations = StandardDeviations
            };
            return clone;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// This constructor does not chain to the public one, so defaults for old data have to be
        /// restored here.
        /// </summary>
        protected RqAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("RqAnalysisSetting diserialize.");
            var schema = info.GetInt32("schema");

            // The algorithm is stored as a byte, matching the cast in GetObjectData.
            Algorithm = (RqAnalysisAlgorithm)info.GetByte("Algorithm");
            // Schema 1 data has only the algorithm, so the reference sample and controls stay
            // null.
            if (schema > 1)
            {
                ReferenceSampleId = info.GetString("ReferenceSampleId");
                EndogenousControlDetectors = info.GetValue<string[]>("EndogenousControlDetectors");
            }
            if (schema > 2)
            {
                ConfidenceLevel = info.GetDouble("ConfidenceLevel");
                StandardDeviations = info.GetByte("StandardDeviations");
            }
            else
            {
                // Data before schema 3 gets the constructor's default of 1 standard deviation,
                // while ConfidenceLevel stays 0.
                StandardDeviations = 1;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            // Cast to byte so the constructor can read it back with GetByte.
            info.AddValue("Algorithm", (byte)Algorithm);
            info.AddValue("ReferenceSampleId", ReferenceSampleId);
            info.AddValue("EndogenousControlDetectors", EndogenousControlDetectors);
            info.AddValue("ConfidenceLevel", ConfidenceLevel);
            info.AddValue("StandardDeviations", StandardDeviations);
        }

        #endregion

        public bool IsEndogenousControl(string detectorName)
        {
            // A null control list means no detector is a control. Contains uses default string
            // equality, so the match is exact and case-sensitive: with controls {"A","B"}, "A"
            // gives true and "a" gives false.
            if (EndogenousControlDetectors != null
                && EndogenousControlDetectors.Contains(detectorName))
            {
                return true;
            }
            return false;
        }
    }
}
