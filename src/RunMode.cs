/*
 * Enumerates run modes, the kinds of stage within a run, and a run's progress status.
 */
namespace Qualero.LineGene.Models
{
    public enum RunMode
    {
        /// <summary>
        /// Unknown comes first, so it is the default value zero.
        /// </summary>
        Unknown, Pcr, Melting, Infinite, BackgroundMeasurement, CrasstalkGainMeasurement
    }

    public enum RunStageType
    {
        None, Cycle, Holding, Melting, Infinite
    }

    public enum RunStatus
    {
        NotRun,

        Running,

        Completed
    }
}
