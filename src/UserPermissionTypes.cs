namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 用户操作权限定义
    /// </summary>
    public class UserPermissionTypes
    {
        /// <summary>
        /// 用户管理
        /// </summary>
        public const string UserManage = "user:manage";

        /// <summary>
        /// 实验运行
        /// </summary>
        public const string ExperRun = "exper:run";

        /// <summary>
        /// 实验查看
        /// </summary>
        public const string ExperView = "exper:view";

        /// <summary>
        /// 实验管理
        /// </summary>
        public const string ExperManage = "exper:manage";
    }
}
