/*
 * Base for the fluorescence curve of one channel and well, built from an experiment's raw readings
 * filtered by stage. Only raw fluorescence input is handled. Count and Points read
 * Experiment.RawData under its SyncObj lock and keep the entries whose StageIndex is in
 * UsedStages, or all entries when UsedStages is null. Points then wraps each entry as an
 * FlrCurveData for the current Channel and Well. Any other input or output target throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Qualero.LineGene.Models
{
    public abstract class GenericFlrCurve : IFlrCurve
    {
        protected readonly Experiment Experiment;
        protected readonly int[] UsedStages;
        protected readonly FlrCurveInOutTarget InTarget;
        protected readonly FlrCurveInOutTarget OutTarget;

        public int Channel { get; set; }
        public int Well { get; set; }

        public GenericFlrCurve(Experiment experiment, int[] usedStages,
            FlrCurveInOutTarget inTarget, FlrCurveInOutTarget outTarget)
        {
            Experiment = experiment;
            UsedStages = usedStages;
            InTarget = inTarget;
            OutTarget = outTarget;
        }

        /// <summary>
        /// The single-target constructor uses the same target for input and output.
        /// </summary>
        public GenericFlrCurve(Experiment experiment, int[] usedStages, FlrCurveInOutTarget inOutTarget)
        {
            Experiment = experiment;
            UsedStages = usedStages;
            InTarget = inOutTarget;
            OutTarget = inOutTarget;
        }

        public virtual int BeginX { get { return 0; } }

        public int Count()
        {
            int r;
            if (InTarget == FlrCurveInOutTarget.RawFlr)
            {
                lock (Experiment.RawData.SyncObj)
                {
                    r = Experiment.RawData
                        .Where(x => UsedStages == null || UsedStages.Contains(x.StageIndex))
                        .Count();
                }
            }
            else
            {
                throw new NotImplementedException();
            }

            return r;
        }

        public IList<IFlrCurveData> Points()
        {
            if (InTarget == FlrCurveInOutTarget.RawFlr)
            {
                IList<RawFlrData> flts = null;
                // The filtered list is materialized inside the lock, so the wrapping below works
                // on a snapshot of the collection, not the live one.
                lock (Experiment.RawData.SyncObj)
                {
                    flts = Experiment.RawData
                            .Where(x => UsedStages == null || UsedStages.Contains(x.StageIndex))
                            .ToList();
                }

                if (OutTarget == FlrCurveInOutTarget.RawFlr)
                {
                    // Channel and Well are passed by value now, so changing them later leaves
                    // existing points unchanged. Each point still references that reading's
                    // Intensities array, so setting Y writes into the raw data.
                    return flts.Select(x => new FlrCurveData(Channel, Well, x.Intensities, null)).ToList<IFlrCurveData>();
                }
            }

            throw new NotImplementedException();
        }

    }
}
