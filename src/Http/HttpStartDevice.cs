namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// 设备注标启动回参
    /// </summary>
    public class HttpStartDevice
    {
        /// <summary>
        /// 设备序列号
        /// </summary>
        public string device_sn { get; set; }
    }
}
