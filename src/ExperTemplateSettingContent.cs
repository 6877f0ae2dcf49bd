/*
 * Plain data holder for assay analysis settings, template category and name, a template-gain flag
 * and X and Y Ct thresholds, with no cloning or serialization.
 */
namespace Qualero.LineGene.Models
{
    public class ExperTemplateSettingContent
    {
        public CtAssayAnalysisSettingCollection AssaySettings { get; set; }
        public string TemplateCategory { get; set; }
        public string TemplateName { get; set; }
        public bool IsUseTemplateGain { get; set; }
        public double XCtThreshold { get; set; }
        public double YCtThreshold { get; set; }
    }
}
