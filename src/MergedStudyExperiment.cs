/*
 * Holds the dyes, detectors, samples, wells and Ct result collections of a merged experiment, each
 * created empty by the constructor. AssociateRelatedObjects links the objects inside them by name:
 * each assay gets its dye and each well task's assay tasks get their assay. It must run after the
 * collections are filled.
 */
using System.Linq;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// A merged study experiment.
    /// </summary>
    public class MergedStudyExperiment
    {

        #region Properties

        public DyeCollection Dyes { get; private set; }
        public DetectorCollection Detectors { get; private set; }
        public SampleCollection Samples { get; private set; }
        public WellCollection Wells { get; private set; }
        public CtWcResultCollection WcResults { get; private set; }
        public CtScResultCollection ScResults { get; private set; }

        #endregion

        public MergedStudyExperiment()
        {
            this.Dyes = new DyeCollection();
            this.Detectors = new DetectorCollection();
            this.Wells = new WellCollection();
            this.Samples = new SampleCollection();
            this.WcResults = new CtWcResultCollection();
            this.ScResults = new CtScResultCollection();
        }

        /// <summary>
        /// Links are found by name, not stored. A dye with no matching name leaves the assay's Dye
        /// null. A task naming no detector makes First throw, and so does an assay task whose
        /// channel (and name, when set) matches no assay.
        /// </summary>
        static public void AssociateRelatedObjects(MergedStudyExperiment exper)
        {
            foreach (var det in exper.Detectors)
            {
                foreach (var assay in det.Assays)
                {
                    assay.Dye = exper.Dyes.Where(x => x.Name == assay.DyeName).FirstOrDefault();
                }
            }
            foreach (var well in exper.Wells)
            {
                foreach (var task in well.Tasks)
                {
                    Detector det = exper.Detectors.Where(x => x.Name == task.DetectorName).First();
                    // A lone assay task on channel 99 takes the detector's first assay without any
                    // channel match. For example, one assay task at channel 99 gets det.Assays[0].
                    if (task.AssayTasks.Count == 1 && task.AssayTasks.First().ChannelIndex == 99)
                    {
                        task.AssayTasks.First().Assay = det.Assays[0];
                    }
                    else
                    {
                        foreach (var assayTask in task.AssayTasks)
                        {
                            if (assayTask.AssayName == null)
                            {
                                assayTask.Assay = det.Assays.Where(x => x.ChannelIndex == assayTask.ChannelIndex).First();
                            }
                            else
                            {
                                assayTask.Assay = det.Assays.Where(x => x.ChannelIndex == assayTask.ChannelIndex && x.Name == assayTask.AssayName).First();
                            }
                        }
                    }
                }
            }
        }
    }
}
