/*
 * Holds a user with the old and new password strings for a password change, and supports cloning,
 * value comparison and ISerializable round-tripping. GetObjectData writes a schema number plus
 * three named entries, and the protected constructor reads them back by the same keys.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 修改密码
    /// </summary>
    [Serializable]
    public class ChangePasswordSet : ICesModel<ChangePasswordSet>, ISerializable
    {
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserInfo User { get; set; }
        /// <summary>
        /// 原始密码
        /// </summary>
        public string OldPassword { get; set; }
        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword { get; set; }

        #region ctor
        public ChangePasswordSet()
        {

        }
        #endregion

        #region ICesModel<ChangePasswordSet> 成员

        /// <summary>
        /// Only User is cloned, through the null-tolerant helper. The strings are copied by
        /// reference, which is enough because strings are immutable.
        /// </summary>
        public ChangePasswordSet DeepClone()
        {
            return new ChangePasswordSet()
            {
                User = CesModelHelper.DeepClone<UserInfo>(User),
                NewPassword = NewPassword,
                OldPassword = OldPassword,
            };
        }

        public bool AreEqual(ChangePasswordSet other)
        {
            if (other == null)
                return false;
            // Strings compare ordinally. Users go through CesModelHelper.AreEqual with no default,
            // so two null users are equal and one null user makes the sets unequal.
            return this.NewPassword == other.NewPassword &&
                this.OldPassword == other.OldPassword &&
                CesModelHelper.AreEqual<UserInfo>(this.User, other.User, (ICesModel<UserInfo>)null);
        }

        #endregion
        #region ISerializable Members
        private const int schema = 1;
        protected ChangePasswordSet(SerializationInfo info, StreamingContext context)
        {
            // The schema value is read but nothing branches on it, so all three keys are read
            // whatever schema was stored.
            info.GetInt32("schema");
            NewPassword = info.GetValue<string>("NewPassword");
            OldPassword = info.GetValue<string>("OldPassword");
            User = info.GetValue<UserInfo>("User");
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("NewPassword", NewPassword);
            info.AddValue("OldPassword", OldPassword);
            info.AddValue("User", User);
        }
        #endregion
    }
}
