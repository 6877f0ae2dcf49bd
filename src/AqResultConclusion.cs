/*
 * Result conclusion values: unknown is zero, negative is one, positive is two.
 */
namespace Qualero.LineGene.Models
{
    public enum AqResultConclusion
    {
        Unknown = 0,
        Negative = 1,
        Positive = 2,
    };
}
