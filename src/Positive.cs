using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class Positive : ICesModel<Positive>, ISerializable
    {
        #region properties

        /// <summary>
        /// 检测名称
        /// </summary>
        public string MeltAlias { get; set; }

        /// <summary>
        /// 阳性温度
        /// </summary>
        public string PositiveTemp { get; set; }

        #endregion

        #region ctors

        public Positive()
        { }

        #endregion

        #region Interface

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public Positive DeepClone()
        {
            return (Positive)MemberwiseClone();
        }

        /// <summary>
        /// 内容比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(Positive other)
        {
            if (other == null)
            {
                return false;
            }

            if (MeltAlias != other.MeltAlias)
            {
                return false;
            }

            if (PositiveTemp != other.PositiveTemp)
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
        protected Positive(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("UserInfo diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            MeltAlias = (string)info.GetValue("MeltAlias", typeof(string));
            PositiveTemp = (string)info.GetValue("PositiveTemp", typeof(string));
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

            info.AddValue("MeltAlias", MeltAlias);
            info.AddValue("PositiveTemp", PositiveTemp);
        }
        #endregion
    }

}
