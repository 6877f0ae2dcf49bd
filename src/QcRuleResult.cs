/*
 * Links a QC rule id and an assay to the list of well numbers the result concerns.
 */
namespace Qualero.LineGene.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// 质控结果
    /// </summary>
    public class QcRuleResult
    {
        /// <summary>
        /// 井位
        /// </summary>
        private List<int> _wells;

        /// <summary>
        /// 获取或设置规则Id
        /// </summary>
        public string RuleId { get; set; }

        /// <summary>
        /// 获取或设置质控的Assay
        /// </summary>
        public Assay Assay { get; set; }

        /// <summary>
        /// 获取或设置质控的井
        /// </summary>
        public List<int> Wells
        {
            get
            {
                // The list is created on first read, so Wells never returns null; assigning null
                // only makes the next read create a fresh empty list.
                if (_wells == null)
                {
                    _wells = new List<int>();
                }

                return _wells;
            }

            set { _wells = value; }
        }
    }
}
