using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class QueryCond : ICesModel<QueryCond>, ISerializable
    {
        #region properties

        /// <summary>
        /// 列名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 比较运算符
        /// </summary> 
        public string Operator { get; set; }

        /// <summary>
        /// 比较值
        /// </summary>
        public object Value { get; set; }

        #endregion

        #region ctors

        public QueryCond()
        { }

        #endregion

        #region Interface

        /// <summary>
        /// 深拷贝
        /// </summary>
        /// <returns></returns>
        public QueryCond DeepClone()
        {
            return (QueryCond)MemberwiseClone();
        }

        /// <summary>
        /// 内容比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(QueryCond other)
        {
            if (other == null)
            {
                return false;
            }

            if (Name != other.Name)
            {
                return false;
            }

            if (Operator != other.Operator)
            {
                return false;
            }

            if (!Equals(Value, other.Value))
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
        protected QueryCond(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("QueryCond diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            Name = (string)info.GetValue("Name", typeof(string));
            Operator = (string)info.GetValue("Operator", typeof(string));
            Value = info.GetValue("Value", typeof(object));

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

            info.AddValue("Name", Name);
            info.AddValue("Operator", Operator);
            info.AddValue("Value", Value);
        }
        #endregion
    }

}
