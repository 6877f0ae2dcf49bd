namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Like the other result classes here, 1 means success and 0 means failure.
    /// </summary>
    public class DelUserPermissionResults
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

    public class AddUserPermissionResults
    {
        /// <summary>
        /// 添加成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 添加失败
        /// </summary>
        public const int Failed = 0;
    }
}
