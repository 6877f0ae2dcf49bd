using System.Collections.Generic;

namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// 采集的点
    /// </summary>
    public class HttpPoints
    {
        /// <summary>
        /// 阶段，多个点阶段共享
        /// </summary>
        public List<int> run_stage { get; set; }
        /// <summary>
        /// 循环数，用于后续温度曲线显示
        /// </summary>
        public List<int> cycle { get; set; }
        /// <summary>
        /// 点对于的温度，用于后续温度曲线显示
        /// </summary>
        public List<double> temperature { get; set; }
        /// <summary>
        /// 标记点(0=采集点；1=起点；2=终点)，用于前端显示荧光曲线
        /// </summary>
        public List<int> label { get; set; }
        /// <summary>
        /// 点的值
        /// </summary>
        public List<double> value { get; set; }
    }
}
