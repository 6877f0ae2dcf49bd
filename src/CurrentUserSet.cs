/*
 * Pairs a user record with the permission ids granted to that user, with deep cloning, ordered
 * comparison and ISerializable support keyed by property name. The default constructor starts with
 * an empty permission list, while deserialization keeps whatever list was stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 操作用户需要的用户信息
    /// </summary>
    [Serializable]
    public class CurrentUserSet : ICesModel<CurrentUserSet>, ISerializable
    {
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserInfo UserInfo { get; set; }
        /// <summary>
        /// 个人权限,取权限的id
        /// </summary>
        public IList<string> UserPermissions { get; set; }
        #region ctor

        public CurrentUserSet()
        {
            UserPermissions = new List<string>();
        }
        #endregion
        #region ICesModel<CurrentUserSet> 成员

        public CurrentUserSet DeepClone()
        {
            var newObj = new CurrentUserSet();

            newObj.UserInfo = this.UserInfo.DeepClone();

            // Permissions go into a new List, so adding or removing ids on one object leaves the
            // other unchanged. The id strings themselves are shared because they are immutable.
            newObj.UserPermissions = new List<string>();
            foreach (var perm in this.UserPermissions)
            {
                newObj.UserPermissions.Add(perm);
            }
            return newObj;
        }

        public bool AreEqual(CurrentUserSet other)
        {
            if (other == null)
                return false;
            if (!this.UserInfo.AreEqual(other.UserInfo))
                return false;
            // Comparison depends on order: ["read","write"] and ["write","read"] have equal counts
            // but differ at index 0, so they are unequal.
            if (this.UserPermissions.Count() != other.UserPermissions.Count())
                return false;
            for (int i = 0; i < this.UserPermissions.Count(); i++)
            {
                if (!this.UserPermissions[i].Equals(other.UserPermissions[i]))
                    return false;
            }
            return true;
        }

        #endregion
        #region ISerializable Members
        private const int schema = 1;
        protected CurrentUserSet(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CurrentUserSet diserialize.");
            info.GetInt32("schema");
            this.UserInfo = info.GetValue<UserInfo>("UserInfo");
            // The stored list object is not replaced by a new List, so its concrete type is
            // whatever was serialized.
            UserPermissions = info.GetValue<IList<string>>("UserPermissions");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("UserInfo", this.UserInfo);
            info.AddValue("UserPermissions", UserPermissions);

        }

        #endregion
    }
}
