using System.Collections.Generic;

namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// Time and temperature fields are strings, so any parsing happens in the caller.
    /// </summary>
    public class HttpExperiment
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public string start_time { get; set; }
        /// <summary>
        /// 运行时间
        /// </summary>
        public string run_time { get; set; }
        /// <summary>
        /// 结束时间，当前运行周期结束时刻点
        /// </summary>
        public string end_time { get; set; }
        /// <summary>
        /// 剩余时间
        /// </summary>
        public string remain_time { get; set; }
        /// <summary>
        /// 运行状态码：1运行中、2已经停止、3已经完成
        /// </summary>
        public int run_status { get; set; }
        /// <summary>
        /// 基本信息
        /// </summary>
        public HttpBaseInfo base_info { get; set; }
        /// <summary>
        /// 当前阶段
        /// </summary>
        public List<HttpStageInfo> stage_info { get; set; }
        /// <summary>
        /// Per-well data: each HttpWells holds its tasks, and each task holds one HttpPoints.
        /// </summary>
        public List<HttpWells> wells { get; set; }
    }
}
