/*
 * Keeps a snapshot of an instrument's connection and run status: flags, a minute counter, a serial
 * number and three nested models for the address, PMT data and feature set. DeepClone and AreEqual
 * handle the flat fields directly and pass the nested models to CesModelHelper. The ISerializable
 * pair writes and reads all ten values under fixed keys, preceded by a schema number.
 */
namespace Qualero.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 仪器状态信息.
    /// </summary>
    [Serializable]
    public class InstrumentState : ICesModel<InstrumentState>, ISerializable
    {
        /// <summary>
        /// The model version.
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 获取或者设置当前仪器是否处于已连接状态.
        /// </summary>
        public bool IsConnected { get; set; }

        /// <summary>
        /// 获取仪器最后的网络地址,对于串口则为串口名称，对于TCP则为IP地址.
        /// </summary>
        public InstrumentAddress ConnectedAddress { get; set; }

        /// <summary>
        /// 获取或设置是否处于保持温度状态.
        /// </summary>
        public bool IsKeepAlive { get; set; }

        /// <summary>
        /// 获取或者设置已运行的时间，以分钟为单位.
        /// </summary>
        public int HasRunMinutes { get; set; }

        /// <summary>
        /// 获取或者设置封装盒序列号.
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// 获取或者设置PMT信息.
        /// </summary>
        public PMTInfoCollection PMT { get; set; }

        /// <summary>
        /// 获取或者设置是否正在干燥.
        /// </summary>
        public bool IsDrying { get; set; }

        /// <summary>
        /// 设备工作状态
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// 获取或设置仪器是否需要自检干燥
        /// </summary>
        public bool IsNeedDry { get; set; }

        /// <summary>
        /// 设备支持特性
        /// </summary>
        public InstrumentFeature InstFeature { get; set; }

        /// <summary>
        /// 初始化InstrumentState类的实例.
        /// </summary>
        public InstrumentState()
        {
            // Sets explicit defaults: disconnected, idle, no address or PMT data and an empty
            // serial number; InstFeature is not assigned and stays null.
            this.IsConnected = false;
            this.ConnectedAddress = null;
            this.IsKeepAlive = false;
            this.HasRunMinutes = 0;
            this.SerialNo = string.Empty;

            this.PMT = null;

            this.IsDrying = false;
            this.IsBusy = false;

            this.IsNeedDry = false;
        }

        /// <summary>
        /// Clone当前对象
        /// </summary>
        /// <returns>Clone出来的对象</returns>
        public InstrumentState DeepClone()
        {
            // MemberwiseClone copies the value-type flags, the counter and the immutable SerialNo
            // string; the three reference-type members are then replaced with results of
            // CesModelHelper.DeepClone.
            var clone = (InstrumentState)this.MemberwiseClone();
            clone.ConnectedAddress = CesModelHelper.DeepClone(this.ConnectedAddress);
            clone.PMT = CesModelHelper.DeepClone(this.PMT);
            clone.InstFeature = CesModelHelper.DeepClone(this.InstFeature);
            return clone;
        }

        /// <summary>
        /// 确定当前对象和other的值是否相同
        /// </summary>
        /// <param name="other">对比对象</param>
        /// <returns>返回比较结果</returns>
        public bool AreEqual(InstrumentState other)
        {
            // A null argument compares unequal instead of throwing.
            if (other == null)
            {
                return false;
            }

            // The nested models are compared through CesModelHelper.AreEqual rather than by
            // reference. A property added to this class must also be added here, in DeepClone and
            // in both serialization members.
            return this.IsConnected == other.IsConnected &&
                   CesModelHelper.AreEqual(ConnectedAddress, other.ConnectedAddress) &&
                   this.IsKeepAlive == other.IsKeepAlive &&
                   this.HasRunMinutes == other.HasRunMinutes &&
                   this.SerialNo == other.SerialNo &&
                   CesModelHelper.AreEqual(PMT, other.PMT) &&
                   this.IsDrying == other.IsDrying &&
                   this.IsBusy == other.IsBusy &&
                   this.IsNeedDry == other.IsNeedDry &&
                   CesModelHelper.AreEqual(InstFeature, other.InstFeature);
        }

        /// <summary>
        /// Initializes a new instance of the InstrumentState class.
        /// <para>
        /// Special constructor used to deserialize values.
        /// </para>
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected InstrumentState(SerializationInfo info, StreamingContext context)
        {
            // All ten values are read unconditionally and no field depends on the schema number
            // yet, so a later schema bump must guard any newly added key here.
            var schemaVersion = info.GetInt32("schema");

            // Keys and value types must match those written by GetObjectData.
            this.IsConnected = info.GetValue<bool>("IsConnected");
            this.ConnectedAddress = info.GetValue<InstrumentAddress>("ConnectedAddress");
            this.IsKeepAlive = info.GetValue<bool>("IsKeepAlive");
            this.HasRunMinutes = info.GetValue<int>("HasRunMinutes");
            this.SerialNo = info.GetValue<string>("SerialNo");
            this.PMT = info.GetValue<PMTInfoCollection>("PMT");
            this.IsDrying = info.GetValue<bool>("IsDrying");
            this.IsBusy = info.GetValue<bool>("IsBusy");
            this.IsNeedDry = info.GetValue<bool>("IsNeedDry");
            this.InstFeature = info.GetValue<InstrumentFeature>("InstFeature");
        }

        /// <summary>
        /// Serializes this model
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the schema number first, then every property, with the nested models stored
            // as objects under their own keys.
            info.AddValue("schema", schema);

            info.AddValue("IsConnected", this.IsConnected);
            info.AddValue("ConnectedAddress", this.ConnectedAddress);
            info.AddValue("IsKeepAlive", this.IsKeepAlive);
            info.AddValue("HasRunMinutes", this.HasRunMinutes);
            info.AddValue("SerialNo", this.SerialNo);
            info.AddValue("PMT", this.PMT);
            info.AddValue("IsDrying", this.IsDrying);
            info.AddValue("IsBusy", this.IsBusy);
            info.AddValue("IsNeedDry", this.IsNeedDry);
            info.AddValue("InstFeature", this.InstFeature);
        }
    }
}
