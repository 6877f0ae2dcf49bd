/*
 * Pairs a task name with the points collected for it in a well.
 */
namespace Qualero.LineGene.Models.Http
{
    public class HttpTasks
    {
        /// <summary>
        /// 检测项目通道名或UI显示名
        /// </summary>
        public string name { get; set; }
        public HttpPoints points { get; set; }
    }
}
