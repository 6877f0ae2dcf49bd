namespace Qualero.LineGene.Models
{
    /// <summary>
    /// There is no zero member, so a default value matches none of these results.
    /// </summary>
    public enum ChangePasswordResults
    {
        /// <summary>
        /// 改变成功
        /// </summary>
        Success = 1,
        /// <summary>
        /// 旧密码不正确
        /// </summary>
        OldPasswordWrong = 2,
        /// <summary>
        /// 为知错误
        /// </summary>
        Failed = 9,
    };
}
