/*
 * Gives an object a file name that can be read and set.
 */
namespace Qualero.LineGene.Models
{
    public interface IWithFileName
    {
        string FileName { get; set; }
    }
}
