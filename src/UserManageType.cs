/*
 * User management commands valued by character codes, from 'a' for login to 'g' for logout.
 */
namespace Qualero.LineGene.Models
{
    public enum UserManageType
    {
        UserLogin = 'a',
        ChangePassword = 'b',
        GetUsers = 'c',
        AddUser = 'd',
        DeleteUser = 'e',
        UpdateUser = 'f',
        /// <summary>
        /// 因为需要锁定计算机的功能，客户端程序需要退出登录
        /// </summary>
        UserLogout = 'g'
    }
}
