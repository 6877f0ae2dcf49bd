/*
 * Abstracts a fitted curve as a function that returns y for any x.
 */
namespace Qualero.LineGene.Models
{
    public interface IFittedCurveFunction
    {
        double GetY(double x);
    }
}
