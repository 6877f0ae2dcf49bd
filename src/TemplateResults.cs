namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 删除模板失败时，的结果定义
    /// </summary>
    public class DelTemplateResults
    {
        /// <summary>
        /// 删除成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 删除失败
        /// </summary>
        public const int Failed = 0;
    }

    /// <summary>
    /// 保存模板失败时，的结果定义
    /// </summary>
    public class SaveTemplateResults
    {
        /// <summary>
        /// 保存成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 保存失败
        /// </summary>
        public const int Failed = 0;
    }

    /// <summary>
    /// 上传模板失败时的结果定义
    /// </summary>
    public class UploadTemplateResults
    {
        /// <summary>
        /// 上传成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 上传失败
        /// </summary>
        public const int Failed = 0;
    }
}
