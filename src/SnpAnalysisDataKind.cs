/*
 * SnpAnalysis data sources numbered from one, so the default zero matches no named kind.
 */
namespace Qualero.LineGene.Models
{
    public enum SnpAnalysisDataKind
    {
        Fluorescence = 1,
        Ct = 2,
        Derivative = 3
    }
}
