namespace Qualero.LineGene.Models
{
    /// <summary>
    /// None is 0 and is the default value. Unknown is 1, a separate value, so unset and unknown
    /// must not be treated alike.
    /// </summary>
    public enum AssayTaskType
    {
        /// <summary>
        /// 未指定
        /// </summary>
        None = 0,
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 1,
        /// <summary>
        /// 标准品
        /// </summary>
        Standard = 2,
        /// <summary>
        /// 阴性
        /// </summary>
        Negative = 3,
        /// <summary>
        /// 阳性
        /// </summary>
        Positive = 4,
        /// <summary>
        /// 阳性a11
        /// </summary>
        PositiveA11 = 5,
        /// <summary>
        /// 阳性a12
        /// </summary>
        PositiveA12 = 6,
        /// <summary>
        /// 阳性a22
        /// </summary>
        PositiveA22 = 7,
    }
}
