using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Upper 服务信息
    /// </summary>
    [Serializable]
    public class UpperServiceInfo : ICesModel<UpperServiceInfo>, ISerializable
    {
        #region keep
        private const int schema = 1;

        #endregion

        /// <summary>
        /// 服务名称()
        /// </summary>
        public string UpperServiceName { get; set; }

        /// <summary>
        /// Upper服务IP地址
        /// </summary>
        public string UpperServiceIP { get; set; }

        /// <summary>
        /// Upper服务端口号
        /// </summary>
        public int PortName { get; set; }

        /// <summary>
        /// Upper服务是否正在运行
        /// </summary>
        public bool IsRunning { get; set; }

        public UpperServiceInfo()
        { }

        #region Interface custom

        /// <summary>
        /// 深拷贝当前对象，创建一份和当前对象的数据内容完全一样的另一个对象。
        /// </summary>
        /// <returns></returns>
        public UpperServiceInfo DeepClone()
        {
            return (UpperServiceInfo)MemberwiseClone();
        }

        /// <summary>
        /// 内容比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(UpperServiceInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (UpperServiceName != other.UpperServiceName)
            {
                return false;
            }

            if (UpperServiceIP != other.UpperServiceIP)
            {
                return false;
            }

            if (PortName != other.PortName)
            {
                return false;
            }

            if (IsRunning != other.IsRunning)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UpperServiceInfo(SerializationInfo info, StreamingContext context)
        {
#if DEBUG
            AppDebuger.Debug.Out("UpperServiceInfo diserialize.");
#endif
            //跳过编码,不兼容情况下, 如果抛异常将使整个父容器反序列化不出来.
            info.GetInt32("schema");

            //保持与GetObjectData一致
            UpperServiceName = info.GetValue<string>("UpperServiceName");
            UpperServiceIP = info.GetValue<string>("UpperServiceIP");
            PortName = info.GetValue<int>("PortName");
            IsRunning = info.GetValue<bool>("IsRunning");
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
            //保持与new(SerializationInfo info, StreamingContext context)一致

            info.AddValue("UpperServiceName", UpperServiceName);
            info.AddValue("UpperServiceIP", UpperServiceIP);
            info.AddValue("PortName", PortName);
            info.AddValue("IsRunning", IsRunning);
        }
        #endregion
    }
}
