namespace Qualero.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 仪器地址.
    /// </summary>
    [Serializable]
    public class InstrumentAddress : ICesModel<InstrumentAddress>, ISerializable
    {
        /// <summary>
        /// The model version.
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 获取或者设置地址.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 获取或者设置地址类型.
        /// </summary>
        public string AddressType { get; set; }

        /// <summary>
        /// 初始化InstrumentAddress类的实例.
        /// </summary>
        public InstrumentAddress()
        {
        }

        /// <summary>
        /// 创建Serial类型的仪器地址.
        /// </summary>
        /// <param name="portName">COM口名称.</param>
        /// <returns>Serial类型的仪器地址.</returns>
        public static InstrumentAddress CreateSerialAddress(string portName)
        {
            // The port name is stored as given, with no check or case change.
            return new InstrumentAddress { AddressType = "serial", Address = portName };
        }

        /// <summary>
        /// 创建TCP类型的仪器地址.
        /// </summary>
        /// <param name="address">IP地址.</param>
        /// <returns>TCP类型的仪器地址.</returns>
        public static InstrumentAddress CreateTcpAddress(string address)
        {
            // A null address throws here. Only the whole word "localhost", in any case, is mapped;
            // a form with a port appended is kept as given.
            if (address.ToLower().Equals("localhost"))
            {
                address = "127.0.0.1";
            }

            return new InstrumentAddress { AddressType = "tcp", Address = address };
        }

        /// <summary>
        /// 将仪器地址转换为可读的字符串表示.
        /// </summary>
        /// <returns>仪器地址可读的字符串表示.</returns>
        public override string ToString()
        {
            return this.AddressType + ":" + this.Address;
        }

        /// <summary>
        /// 确定当前对象和other的值是否相同
        /// </summary>
        /// <param name="other">对比对象</param>
        /// <returns>返回比较结果</returns>
        public bool AreEqual(InstrumentAddress other)
        {
            // The comparison is ordinal and case-sensitive, so "COM1" and "com1" are different
            // addresses. other must not be null.
            return Address == other.Address && AddressType == other.AddressType;
        }

        /// <summary>
        /// Clone当前对象
        /// </summary>
        /// <returns>Clone出来的对象</returns>
        public InstrumentAddress DeepClone()
        {
            // Both fields are immutable strings, so the memberwise copy is independent of the
            // original.
            return (InstrumentAddress)this.MemberwiseClone();
        }

        //// 序列化部分
        /// <summary>
        /// Initializes a new instance of the InstrumentAddress class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected InstrumentAddress(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("InstrumentAddress diserialize.");

            var schemaVersion = info.GetInt32("schema");

            // Values are looked up by key name, so the order of these reads does not matter.
            Address = info.GetString("Address");
            AddressType = info.GetString("AddressType");
        }

        /// <summary>
        /// Serializes this model
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Address", this.Address);
            info.AddValue("AddressType", this.AddressType);
        }
    }
}
