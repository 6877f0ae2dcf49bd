/*
 * Holds one relative quantification outcome for a sample and detector. It stores the DeltaCt mean
 * and SD, the DeltaDeltaCt, the normalized quantity mean and deviation, the min, max and average
 * expression, and whether the comparison is against the reference group. Every field is a string,
 * double or bool, so a memberwise copy is already a full copy. Data before schema 3 carries only
 * the expression range and the comparison flag.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class RqSdResult : ICesModel<RqSdResult>, ISerializable
    {
        private const int schema = 3;

        /// <summary>
        /// Only the constructors inside this class set it, so a result's sample cannot be
        /// reassigned from outside.
        /// </summary>
        public string SampleId { get; private set; }

        /// <summary>
        /// 检测名称
        /// </summary>
        public string DetectorName { get; set; }

        public double DeltaCtMean { get; set; }

        public double DeltaCtSD { get; set; }

        public double DeltaDeltaCt { get; set; }

        public double NormalizedQuantityMean { get; set; }

        public double NormalizedQuantityStdDev { get; set; }

        /// <summary>
        /// 最大相对表达量
        /// </summary>
        public double Max { get; set; }

        /// <summary>
        /// 最小相对表达量
        /// </summary>
        public double Min { get; set; }

        /// <summary>
        /// 平均相对表达量
        /// </summary>
        public double Avg { get; set; }

        /// <summary>
        /// 指示是否为对照组和样品的比较结果.不是则为重复样品之间的比较.
        /// </summary>
        public bool IsStandardComparison { get; set; }

        public RqSdResult(string sampleId, string detectorName)
        {
            SampleId = sampleId;
            DetectorName = detectorName;
            // New results default to comparisons between replicates rather than against the
            // reference group.
            IsStandardComparison = false;
        }

        #region ICesModel<RqSdResult> Members

        public bool AreEqual(RqSdResult other)
        {
            // Every stored value takes part. Because doubles are compared with !=, a NaN in any
            // field makes the result unequal even to its own clone.
            if (SampleId != other.SampleId || DetectorName != other.DetectorName || IsStandardComparison != other.IsStandardComparison
                || Max != other.Max || Min != other.Min || Avg != other.Avg)
            {
                return false;
            }
            if (DeltaCtMean != other.DeltaCtMean || DeltaCtSD != other.DeltaCtSD || DeltaDeltaCt != other.DeltaDeltaCt)
            {
                return false;
            }
            if (NormalizedQuantityMean != other.NormalizedQuantityMean || NormalizedQuantityStdDev != other.NormalizedQuantityStdDev)
            {
                return false;
            }
            return true;
        }

        public RqSdResult DeepClone()
        {
            // A memberwise copy is enough because strings are immutable and the remaining fields
            // are values.
            return (RqSdResult)MemberwiseClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Does not call the public constructor, so fields missing from old data keep their type
        /// defaults.
        /// </summary>
        protected RqSdResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("RqSdResult diserialize.");
            var schema = info.GetInt32("schema");

            SampleId = info.GetString("SampleId");
            DetectorName = info.GetString("DetectorName");
            Max = info.GetDouble("Max");
            Min = info.GetDouble("Min");
            Avg = info.GetDouble("Avg");
            IsStandardComparison = info.GetBoolean("IsStandardComparison");
            // Older data has no DeltaCt, DeltaDeltaCt or normalized quantity values, so they stay
            // 0.
            if (schema > 2)
            {
                DeltaCtMean = info.GetDouble("DeltaCtMean");
                DeltaCtSD = info.GetDouble("DeltaCtSD");
                DeltaDeltaCt = info.GetDouble("DeltaDeltaCt");
                NormalizedQuantityMean = info.GetDouble("NormalizedQuantityMean");
                NormalizedQuantityStdDev = info.GetDouble("NormalizedQuantityStdDev");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // All fields are always written under the current schema, so newly saved data reads
            // through the schema 3 branch.
            info.AddValue("schema", schema);

            info.AddValue("SampleId", SampleId);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("Max", Max);
            info.AddValue("Min", Min);
            info.AddValue("Avg", Avg);
            info.AddValue("IsStandardComparison", IsStandardComparison);
            info.AddValue("DeltaCtMean", DeltaCtMean);
            info.AddValue("DeltaCtSD", DeltaCtSD);
            info.AddValue("DeltaDeltaCt", DeltaDeltaCt);
            info.AddValue("NormalizedQuantityMean", NormalizedQuantityMean);
            info.AddValue("NormalizedQuantityStdDev", NormalizedQuantityStdDev);
        }

        #endregion

        public bool HasRqResult()
        {
            // A result exists when any of Avg, Min or Max is non-zero: all three 0 gives false,
            // while Min 0 with Max 2.5 gives true. NaN is unequal to 0, so a NaN value also counts
            // as a result.
            return Avg != 0 || Min != 0 || Max != 0;
        }
    }
}
