using System.Collections.Generic;

namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// 说明
    /// </summary>
    public class HttpDesc
    {
        /// <summary>
        /// 状态信息
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 故障大类代码
        /// </summary>
        public string fault_first_code { get; set; }
        /// <summary>
        /// 故障原因
        /// </summary>
        public string fault_reason { get; set; }
        /// <summary>
        /// 故障小类代码
        /// </summary>
        public string fault_second_code { get; set; }
        /// <summary>
        /// 故障详情
        /// </summary>
        public List<string> detail { get; set; }
    }
}
