/*
 * Plain record of one reading from a run: stage, cycle, channel, temperatures and fluorescence
 * values.
 */
namespace Qualero.LineGene.Models
{
    public class RunChannelFlr
    {
        public byte Stage { get; set; }

        public int Cycle { get; set; }

        public byte Channel { get; set; }

        public double Temp { get; set; }

        public double[] Flrs { get; set; }

        public double ChannelTemp { get; set; }
    }
}
