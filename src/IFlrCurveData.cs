/*
 * One curve point, carrying only a settable y value.
 */
namespace Qualero.LineGene.Models
{
    public interface IFlrCurveData
    {
        double Y { get; set; }
    }
}
