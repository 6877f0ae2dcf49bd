/*
 * A named run stage with its list of steps, each step holding a temperature and a time.
 */
using System.Collections.Generic;

namespace Qualero.LineGene.Models.Http
{
    public class HttpStageInfo
    {
        /// <summary>
        /// 阶段名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 当前阶段的任务
        /// </summary>
        public List<HttpStep> steps { get; set; }
    }
}
