using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class UserPermission : ICesModel<UserPermission>, ISerializable
    {
        #region properties

        /// <summary>
        /// 用户编码
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 权限
        /// </summary>
        public string Permission { get; set; }

        #endregion

        #region ctors

        public UserPermission()
        { }

        #endregion

        #region Interface

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public UserPermission DeepClone()
        {
            return (UserPermission)MemberwiseClone();
        }

        /// <summary>
        /// 内容比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(UserPermission other)
        {
            if (other == null)
            {
                return false;
            }

            if (UserID != other.UserID)
            {
                return false;
            }

            if (Permission != other.Permission)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region ISerializable Members

        private const int schema = 1;

        /// <summary>
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UserPermission(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("UserInfo diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            UserID = info.GetInt32("UserID");
            Permission = (string)info.GetValue("Permission", typeof(string));
        }

        /// <summary>
        /// 序列化接口实现.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("UserID", UserID);
            info.AddValue("Permission", Permission);
        }
        #endregion
    }

}
