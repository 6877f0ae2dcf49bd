namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// 基本信息
    /// </summary>
    public class HttpBaseInfo
    {
        /// <summary>
        /// 温度
        /// </summary>
        public string temperature { get; set; }
        /// <summary>
        /// 分度1-100，0未知
        /// </summary>
        public int segmental_state { get; set; }
        /// <summary>
        /// 孔板升温1-100，0未知
        /// </summary>
        public int loop_state { get; set; }
        /// <summary>
        /// 阶段状态,0-进行中、1-完成
        /// </summary>
        public int stage_status { get; set; }
        /// <summary>
        /// 散热器温度
        /// </summary>
        public string radiator_temperature { get; set; }
        /// <summary>
        /// 上盖温度
        /// </summary>
        public string cover_temperature { get; set; }
    }
}
