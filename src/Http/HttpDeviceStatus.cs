namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// Times are held as strings rather than DateTime, so nothing is parsed here. run_status also
    /// appears on HttpEquipment and HttpExperiment; only HttpExperiment documents its codes.
    /// </summary>
    public class HttpDeviceStatus
    {
        /// <summary>
        /// 运行状态
        /// </summary>
        public int run_status { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public string start_time { get; set; }
        /// <summary>
        /// 运行时间
        /// </summary>
        public string run_time { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string end_time { get; set; }
        /// <summary>
        /// 运行次数
        /// </summary>
        public int run_num { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public HttpDesc desc { get; set; }
        /// <summary>
        /// 实验信息
        /// </summary>
        public HttpExperiment experiment { get; set; }
    }
}
