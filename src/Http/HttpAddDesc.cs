namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// A single key/value note; HttpAddDevice.desc holds a list of these.
    /// </summary>
    public class HttpAddDesc
    {
        /// <summary>
        /// 说明键
        /// </summary>
        public string key { get; set; }
        /// <summary>
        /// 说明值
        /// </summary>
        public string value { get; set; }
    }
}
