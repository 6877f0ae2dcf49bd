using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class UserInfo : ICesModel<UserInfo>, ISerializable
    {
        #region properties

        /// <summary>
        /// 用户编码
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 密码混淆码
        /// </summary>
        public string PasswordSalt { get; set; }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// 是否被全局锁住
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 最后登录日期
        /// </summary>
        public DateTime LastLoginTime { get; set; }

        /// <summary>
        /// 最后登录地点
        /// </summary>
        public string LastLoginAddress { get; set; }

        /// <summary>
        /// 最后Lock日期
        /// </summary>
        public DateTime LastLockedTime { get; set; }

        /// <summary>
        /// 密码失败尝试次数
        /// </summary>
        public int FailedPasswordAttemptCount { get; set; }

        #endregion

        #region ctors

        public UserInfo()
        { }

        #endregion

        #region Interface

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public UserInfo DeepClone()
        {
            return (UserInfo)MemberwiseClone();
        }

        /// <summary>
        /// 内容比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(UserInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (UserID != other.UserID)
            {
                return false;
            }

            if (UserName != other.UserName)
            {
                return false;
            }

            if (Password != other.Password)
            {
                return false;
            }

            if (PasswordSalt != other.PasswordSalt)
            {
                return false;
            }

            if (Disabled != other.Disabled)
            {
                return false;
            }

            if (Locked != other.Locked)
            {
                return false;
            }

            if (CreateTime != other.CreateTime)
            {
                return false;
            }

            if (LastLoginTime != other.LastLoginTime)
            {
                return false;
            }

            if (LastLoginAddress != other.LastLoginAddress)
            {
                return false;
            }

            if (LastLockedTime != other.LastLockedTime)
            {
                return false;
            }

            if (FailedPasswordAttemptCount != other.FailedPasswordAttemptCount)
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
        protected UserInfo(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("UserInfo diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            UserID = info.GetInt32("UserID");
            UserName = (string)info.GetValue("UserName", typeof(string));
            Password = (string)info.GetValue("Password", typeof(string));
            PasswordSalt = (string)info.GetValue("PasswordSalt", typeof(string));
            Disabled = info.GetBoolean("Disabled");
            Locked = info.GetBoolean("Locked");
            CreateTime = (DateTime)info.GetValue("CreateTime", typeof(DateTime));
            LastLoginTime = (DateTime)info.GetValue("LastLoginTime", typeof(DateTime));
            LastLoginAddress = (string)info.GetValue("LastLoginAddress", typeof(string));
            LastLockedTime = (DateTime)info.GetValue("LastLockedTime", typeof(DateTime));
            FailedPasswordAttemptCount = info.GetInt32("FailedPasswordAttemptCount");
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
            info.AddValue("UserName", UserName);
            info.AddValue("Password", Password);
            info.AddValue("PasswordSalt", PasswordSalt);
            info.AddValue("Disabled", Disabled);
            info.AddValue("Locked", Locked);
            info.AddValue("CreateTime", CreateTime);
            info.AddValue("LastLoginTime", LastLoginTime);
            info.AddValue("LastLoginAddress", LastLoginAddress);
            info.AddValue("LastLockedTime", LastLockedTime);
            info.AddValue("FailedPasswordAttemptCount", FailedPasswordAttemptCount);
        }
        #endregion
    }

}
