namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 删除实验失败时的结果定义
    /// </summary>
    public class DelExperResults
    {
        #region properties

        /// <summary>
        /// 删除成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 删除失败
        /// </summary>
        public const int Failed = 0;

        #endregion
    }

    /// <summary>
    /// 恢复实验失败时的结果定义
    /// </summary>
    public class RecoverExperResults
    {
        #region properties

        /// <summary>
        /// 恢复成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 恢复失败
        /// </summary>
        public const int Failed = 0;

        #endregion
    }

    /// <summary>
    /// 修改实验失败时的结果定义
    /// </summary>
    public class UpdateExperResults
    {
        #region properties

        /// <summary>
        /// 修改成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 修改失败
        /// </summary>
        public const int Failed = 0;

        #endregion
    }

    /// <summary>
    /// 上传实验失败时的结果定义
    /// </summary>
    public class UploadExperResults
    {
        #region properties

        /// <summary>
        /// 上传成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 上传失败
        /// </summary>
        public const int Failed = 0;

        #endregion
    }
}
