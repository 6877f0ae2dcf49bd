/*
 * Names the special purposes an experiment can have, stored as a string in
 * Experiment.Properties.Purpose, and adds extension methods that test an Experiment against them.
 * HasMeasurementResult decides whether a measurement run has gathered enough raw data, using a
 * minimum RawData count for each purpose.
 */
namespace Qualero.LineGene.Models
{
    public static class ExperimentPurpose
    {
        /// <summary>
        /// 普通实验
        /// </summary>
        public static readonly string Normal = string.Empty;
        /// <summary>
        /// 基线测量
        /// </summary>
        public static readonly string BaselineMeasurement = "BaselineMeasurement";
        /// <summary>
        /// 串扰矫正参数测量
        /// </summary>
        public static readonly string CrosstalkCorrectionParameterMeasurement = "CrosstalkCorrectionParameterMeasurement";
        /// <summary>
        /// 串扰增益参数测量
        /// </summary>
        public static readonly string CrosstalkGainParameterMeasurement = "CrosstalkGainParameterMeasurement";
        /// <summary>
        /// 参照增益测量
        /// </summary>
        public static readonly string ReferenceGainMeasurement = "ReferenceGainMeasurement";

        public static bool IsNormalExperiment(this Experiment exper)
        {
            // Both a null and an empty Purpose count as a normal experiment.
            return string.IsNullOrEmpty(exper.Properties.Purpose) || exper.Properties.Purpose == Normal;
        }

        public static bool IsBaselineMeasurement(this Experiment exper)
        {
            return exper.Properties.Purpose == BaselineMeasurement;
        }

        public static bool IsCrosstalkCorrectionParameterMeasurement(this Experiment exper)
        {
            return exper.Properties.Purpose == CrosstalkCorrectionParameterMeasurement;
        }

        public static bool IsCrosstalkGainParameterMeasurement(this Experiment exper)
        {
            return exper.Properties.Purpose == CrosstalkGainParameterMeasurement;
        }

        public static bool IsCrosstalkMeasurement(this Experiment exper)
        {
            // True for either kind of crosstalk measurement.
            return exper.IsCrosstalkCorrectionParameterMeasurement() || exper.IsCrosstalkGainParameterMeasurement();
        }

        public static bool IsReferenceGainMeasurement(this Experiment exper)
        {
            return exper.Properties.Purpose == ReferenceGainMeasurement;
        }

        /// <summary>
        /// Each measurement purpose has its own minimum number of RawData entries; a baseline run
        /// with 77 entries returns false, and one with 78 returns true. Normal experiments and
        /// unknown purposes return false.
        /// </summary>
        public static bool HasMeasurementResult(this Experiment exper)
        {
            if (exper.IsReferenceGainMeasurement())
            {
                return exper.RawData.Count >= 21;
            }
            if (exper.IsBaselineMeasurement())
            {
                return exper.RawData.Count >= 78;
            }
            if (exper.IsCrosstalkCorrectionParameterMeasurement())
            {
                return exper.RawData.Count >= 63;
            }
            if (exper.IsCrosstalkGainParameterMeasurement())
            {
                return exper.RawData.Count >= 60;
            }
            return false;
        }

    }
}
