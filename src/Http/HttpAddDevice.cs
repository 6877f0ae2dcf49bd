using System.Collections.Generic;

namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// 提交设备登录数据
    /// </summary>
    public class HttpAddDevice
    {
        /// <summary>
        /// 设备名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 设备型号
        /// </summary>
        public string model { get; set; }
        /// <summary>
        /// 设备类型：0-仪器、1-软件、2-公共设备
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 设备序列号
        /// </summary>
        public string device_sn { get; set; }
        /// <summary>
        /// 模块类型：0-C308、1-A311、2-A311-3
        /// </summary>
        public string module_type { get; set; }
        /// <summary>
        /// 设备备注
        /// </summary>
        public string comment { get; set; }
        /// <summary>
        /// 设备描述图片
        /// </summary>
        public string thumb { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public List<HttpAddDesc> desc { get; set; }
    }
}
