/*
 * SNP genotype calls, where Undetermined comes first and is the default.
 */
namespace Qualero.LineGene.Models
{
    public enum SnpGenotype
    {
        Undetermined, Homozygote1, Homozygote2, Heterozygote, NTC
    }
}
