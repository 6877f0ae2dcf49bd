/*
 * Describes a curve as a starting x index plus its list of points.
 */
using System.Collections.Generic;

namespace Qualero.LineGene.Models
{
    public interface IFlrCurve
    {
        int BeginX { get; }
        int Count();
        IList<IFlrCurveData> Points();
    }
}
