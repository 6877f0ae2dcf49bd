/*
 * Captures a reduced, serializable copy of a relative-quantification experiment: its used wells
 * with Unknown tasks, the plate's used detectors and their dyes, the matching samples, the run
 * program, Ct and Rq settings and well results. The public constructor builds it from an
 * Experiment and the serialization constructor rebuilds it from stored values. DeepClone copies
 * each part. The last two then call AssociateRelatedObjects to restore the dye and assay links
 * that assays and tasks hold by name. Name, path and run date live in Properties under string keys
 * and are exposed through read-only getters.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// A smaller subset of experiment.
    /// </summary>
    [Serializable]
    public class StudyExperiment : ICesModel<StudyExperiment>, ISerializable
    {

        #region Fields

        /// <summary>
        /// Written with every serialization; the deserializing constructor reads it but never
        /// branches on it.
        /// </summary>
        private const int schema = 1;

        #endregion

        #region Properties

        /// <summary>
        /// Backing store for ExperimentName, FilePath and RunDate, filled only by the constructors
        /// and DeepClone.
        /// </summary>
        public StringProperties Properties { get; private set; }

        /// <summary>
        /// Experiment name.
        /// </summary>
        public string ExperimentName { get { return Properties.Get("ExperimentName"); } }
        /// <summary>
        /// Full file path name.
        /// </summary>
        public string FilePath { get { return Properties.Get("FilePath"); } }
        /// <summary>
        /// Run date.
        /// </summary>
        public string RunDate { get { return Properties.Get("RunDate"); } }
        /// <summary>
        /// Detectors (with H0 data) number.
        /// </summary>
        public int DetectorCount
        {
            // Set when the object is built. After deserialization DetectorCount is the detector
            // list's count, and SampleCount is the number of distinct non-null sample IDs in the
            // wells.
            get;
            private set;
        }
        /// <summary>
        /// Samples number.
        /// </summary>
        public int SampleCount
        {
            get;
            private set;
        }
        /// <summary>
        /// Dyes of experiment.
        /// </summary>
        public DyeCollection Dyes { get; private set; }
        /// <summary>
        /// Detectors (with H0 data).
        /// </summary>
        public DetectorCollection Detectors { get; private set; }
        public SampleCollection Samples { get; private set; }
        public WellCollection Wells { get; private set; }
        public RunProgram Program { get; private set; }
        public CtAnalysisSetting CtSetting { get; private set; }
        public RqAnalysisSetting RqSetting { get; private set; }
        public CtWcResultCollection WcResults { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public StudyExperiment(Experiment exper, string filePath)
        {
            // Only relative-quantification experiments with quantification results and an Rq
            // analysis setting are accepted. Any other input throws a general Exception before any
            // state is set.
            if (exper.Properties.ExperimentType != ExperimentType.Relative ||
                !exper.HasQuanResult() ||
                exper.Analysis == null ||
                exper.Analysis.Setting == null ||
                exper.Analysis.Setting.RqSetting == null)
            {
                throw new Exception("Invalid experiment.");
            }
            this.Properties = new StringProperties();
            this.Properties.Set("ExperimentName", exper.Properties.Name);
            this.Properties.Set("FilePath", filePath);
            // A start time with a year of 2000 or earlier counts as unset and stores the text
            // unknown. Later times are stored as year/month/day hour:minute.
            if (exper.RunInfo.StartTime.Year > 2000)
            {
                this.Properties.Set("RunDate", exper.RunInfo.StartTime.ToString("yyyy/MM/dd HH:mm"));
            }
            else
            {
                this.Properties.Set("RunDate", "unknown");
            }
            this.Wells = new WellCollection();
            foreach (var x in exper.Plate.Wells)
            {
                // Keeps a well only if it has a sample ID, is in use and holds at least one task
                // of Unknown type. Wells with only other task types are dropped.
                if (!string.IsNullOrEmpty(x.SampleId) && x.IsUsed())
                {
                    if (x.Tasks.Any(y => y.TaskType == AssayTaskType.Unknown))
                    {
                        this.Wells.Add(x);
                    }
                }
            }
            // Detectors come from all used detectors on the plate, not only those of the kept
            // wells.
            var wellDets = exper.Plate.GetUsedDetectors();
            this.Detectors = new DetectorCollection();
            foreach (var det in wellDets)
            {
                this.Detectors.Add(det);
            }
            this.Dyes = new DyeCollection();
            // One dye per detector, taken from its first assay, with duplicates removed and
            // ordered by channel. Assays[0] requires each detector to have at least one assay.
            foreach (var dye in this.Detectors.Select(x => x.Assays[0].Dye).Distinct().OrderBy(x => x.Channel).ToArray())
            {
                this.Dyes.Add(dye);
            }
            this.Samples = new SampleCollection();
            // Only samples whose ID appears in a kept well are copied.
            var samples = (from x in exper.Samples where this.Wells.Any(y => y.SampleId == x.SampleId) select x).ToArray();
            foreach (var x in samples)
            {
                this.Samples.Add(x);
            }
            this.Program = exper.RunInfo.Program;
            // CtSetting is cloned before WellSettings is cleared on each assay setting, so the
            // clearing acts on the copy.
            this.CtSetting = exper.Analysis.Setting.CtSetting.DeepClone();
            foreach (var x in this.CtSetting.AssaySettings)
            {
                x.WellSettings = null;
            }
            // RqSetting and WcResults are assigned by reference, not cloned like CtSetting.
            this.RqSetting = exper.Analysis.Setting.RqSetting;
            this.WcResults = exper.Analysis.Result.WcResults;
            this.DetectorCount = wellDets.Count();
            this.SampleCount = samples.Count();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Used by DeepClone, which fills every property through an object initializer.
        /// </summary>
        private StudyExperiment() { }

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(StudyExperiment other)
        {
            // Compares the parts one by one and stops at the first difference. The two counts are
            // not compared.
            if (other == null)
            {
                return false;
            }
            if (!this.Properties.AreEqual(other.Properties))
            {
                return false;
            }
            if (!Dyes.AreEqual(other.Dyes))
            {
                return false;
            }
            if (!Detectors.AreEqual(other.Detectors))
            {
                return false;
            }
            if (!Samples.AreEqual(other.Samples))
            {
                return false;
            }
            if (!Wells.AreEqual(other.Wells))
            {
                return false;
            }
            if (!this.Program.AreEqual(other.Program))
            {
                return false;
            }
            if (!this.CtSetting.AreEqual(other.CtSetting))
            {
                return false;
            }
            if (!this.WcResults.AreEqual(other.WcResults))
            {
                return false;
            }
            if (!this.RqSetting.AreEqual(other.RqSetting))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public StudyExperiment DeepClone()
        {
            // Each part is deep cloned. AssociateRelatedObjects then sets the dye and assay
            // references inside the cloned detectors and wells from the cloned collections.
            var clone = new StudyExperiment()
            {
                Properties = this.Properties.DeepClone(),
                Dyes = this.Dyes.DeepClone(),
                DetectorCount = this.DetectorCount,
                SampleCount = this.SampleCount,
                Detectors = this.Detectors.DeepClone(),
                Samples = this.Samples.DeepClone(),
                Program = this.Program.DeepClone(),
                CtSetting = this.CtSetting.DeepClone(),
                Wells = this.Wells.DeepClone(),
                WcResults = this.WcResults.DeepClone(),
                RqSetting = this.RqSetting.DeepClone(),
            };
            AssociateRelatedObjects(clone);
            return clone;
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected StudyExperiment(SerializationInfo info, StreamingContext context)
        {
            // The schema value is read and discarded; every field is read by key whatever its
            // value.
            info.GetInt32("schema");
            Properties = info.GetValue<StringProperties>("Properties");
            Dyes = info.GetValue<DyeCollection>("Dyes");
            Wells = info.GetValue<WellCollection>("Wells");
            Detectors = info.GetValue<DetectorCollection>("Detectors");
            Samples = info.GetValue<SampleCollection>("Samples");
            Program = info.GetValue<RunProgram>("Program");
            this.CtSetting = info.GetValue<CtAnalysisSetting>("CtSetting");
            this.WcResults = info.GetValue<CtWcResultCollection>("WcResults");
            this.RqSetting = info.GetValue<RqAnalysisSetting>("RqSetting");
            // Links are restored first, then the counts are derived. SampleCount comes from the
            // wells: wells with IDs A, A, B and one null give 2.
            AssociateRelatedObjects(this);
            this.DetectorCount = Detectors.Count;
            this.SampleCount = Wells.Where(x => x.SampleId != null).Select(x => x.SampleId).Distinct().Count();
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys must match those read in the deserializing constructor. The counts are not
            // written; they are recomputed on load.
            info.AddValue("schema", schema);
            info.AddValue("Properties", Properties);
            info.AddValue("Dyes", Dyes);
            info.AddValue("Detectors", Detectors);
            info.AddValue("Samples", Samples);
            info.AddValue("Wells", Wells);
            info.AddValue("Program", Program);
            info.AddValue("CtSetting", this.CtSetting);
            info.AddValue("WcResults", this.WcResults);
            info.AddValue("RqSetting", this.RqSetting);
        }

        /// <summary>
        /// Relinks by name. An assay's dye is the first dye with a matching name, or null. Each
        /// task needs a detector with its name, and each assay task needs an assay on its channel
        /// (and with its name, when set); otherwise First throws.
        /// </summary>
        private static void AssociateRelatedObjects(StudyExperiment exper)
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
                    // A single assay task on channel 99 binds to the detector's first assay.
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

        #endregion
    }
}
