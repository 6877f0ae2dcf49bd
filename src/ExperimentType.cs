using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 实验类型
    /// </summary>
    public enum ExperimentType
    {
        /// <summary>
        /// 绝对定量
        /// </summary>
        Absolute = 1,

        /// <summary>
        /// 相对定量
        /// </summary>
        Relative = 2,

        /// <summary>
        /// SNP分析
        /// </summary>
        Snp = 3,

        /// <summary>
        /// 熔解分析
        /// </summary>
        HRM = 4,
    }
}
