namespace Qualero.LineGene.Models.Http
{
    /// <summary>
    /// 步骤
    /// </summary>
    public class HttpStep
    {
        /// <summary>
        /// 当前步骤温度
        /// </summary>
        public string temperature { get; set; }
        /// <summary>
        /// 当前时间
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// 稳定状态:0-稳定、1-升温或降温中
        /// </summary>
        public int active { get; set; }
    }
}
