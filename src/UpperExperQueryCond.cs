using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class UpperExperQueryCond : ICesModel<UpperExperQueryCond>, ISerializable
    {
        #region properties

        /// <summary>
        /// 是否查询已删除数据
        /// </summary>
        public bool isDeleted { get; set; }

        /// <summary>
        /// list类型筛选条件
        /// </summary>
        public List<QueryCond> queryConds { get; set; }

        #endregion

        #region ctors

        public UpperExperQueryCond()
        { }

        #endregion

        #region Interface

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public UpperExperQueryCond DeepClone()
        {
            var clone = (UpperExperQueryCond)MemberwiseClone();
            clone.queryConds = queryConds?.ConvertAll(x => CesModelHelper.DeepClone(x));
            return clone;
        }

        /// <summary>
        /// 内容比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(UpperExperQueryCond other)
        {
            if (other == null)
            {
                return false;
            }

            if (isDeleted != other.isDeleted)
            {
                return false;
            }

            if (queryConds != other.queryConds)
            {
                if (queryConds == null || other.queryConds == null || queryConds.Count != other.queryConds.Count)
                {
                    return false;
                }
                for (int i = 0; i < queryConds.Count; i++)
                {
                    if (!queryConds[i].AreEqual(other.queryConds[i]))
                    {
                        return false;
                    }
                }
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
        protected UpperExperQueryCond(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("UpperExperQueryCond diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            isDeleted = (bool)info.GetValue("isDeleted", typeof(bool));
            queryConds = (List<QueryCond>)info.GetValue("queryConds", typeof(List<QueryCond>));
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

            info.AddValue("isDeleted", isDeleted);
            info.AddValue("queryConds", queryConds);
        }
        #endregion
    }

}
