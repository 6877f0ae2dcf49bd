namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 新增用户失败时的结果定义
    /// </summary>
    public class AddUserResults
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

    /// <summary>
    /// 修改用户失败时的结果定义
    /// </summary>
    public class UpdateUserResults
    {
        /// <summary>
        /// 修改成功
        /// </summary>
        public const int Success = 1;

        /// <summary>
        /// 修改失败
        /// </summary>
        public const int Failed = 0;
    }

    /// <summary>
    /// 删除用户失败时的结果定义
    /// </summary>
    public class DelUserResults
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
}
