namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 上盖状态
    /// </summary>
    public enum CoverState
    {
        /// <summary>
        /// 关闭
        /// </summary>
        Closed = 0,
        /// <summary>
        /// 关闭中
        /// </summary>
        Closing = 1,
        /// <summary>
        /// 打开中
        /// </summary>
        Open = 2,
    }
}
