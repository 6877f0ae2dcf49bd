/*
 * Selects which measure, if any, decides a negative call: concentration or Ct.
 */
namespace Qualero.LineGene.Models
{
    public enum NegativeJudgementTargets
    {
        None,
        Concentration,
        Ct
    }
}
