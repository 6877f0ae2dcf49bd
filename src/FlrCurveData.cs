/*
 * One fluorescence curve point whose Y is read from and written to the channel-by-well slot of a
 * shared array. When a fixed input value was given, reads return that value instead, but writes
 * still go to the array.
 */
namespace Qualero.LineGene.Models
{
    public class FlrCurveData : IFlrCurveData
    {
        private readonly double[][] _values;
        private readonly int _channel;
        private readonly int _well;
        private readonly double? _inValue;

        public FlrCurveData(int channel, int well, double[][] values, double? inValue)
        {
            _values = values;
            _channel = channel;
            _well = well;
            _inValue = inValue;
        }

        public double Y
        {
            get { return _inValue ?? _values[_channel][_well]; }
            set { _values[_channel][_well] = value; }
        }
    }
}
