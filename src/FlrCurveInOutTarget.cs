namespace Qualero.LineGene.Models
{
    /// <summary>
    /// No explicit values: RawFlr is 0 and Analysis is 1, so reordering the members changes their
    /// numbers.
    /// </summary>
    public enum FlrCurveInOutTarget
    {
        /// <summary>
        /// 原始荧光曲线
        /// </summary>
        RawFlr,
        /// <summary>
        /// 分析得到的结果
        /// </summary>
        Analysis,
    }
}
