/*
 * Describes one CT analysis algorithm: a name fixed at construction, a display name that starts as
 * that name until overwritten, and two flags, false by default, saying whether threshold and
 * baseline may be edited.
 */
namespace Qualero.LineGene.Models
{
    public class CtAnalysisAlgInfo
    {
        public CtAnalysisAlgInfo(string name)
        {
            this.Name = name;
            this.LocalizedName = this.Name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// 获取本地化的名称
        /// </summary>
        public string LocalizedName { get; set; }

        /// <summary>
        /// 是否支持修改阈值
        /// </summary>
        public bool CanEditThreshold { get; set; }

        /// <summary>
        /// 是否支持修改基线
        /// </summary>
        public bool CanEditBaseline { get; set; }
    }
}
