/*
 * Holds Ct results and finds one by sample, task type, detector name and channel. A lookup by
 * assay task sends Unknown tasks to the assay overload and matches Standard tasks on their
 * formatted known concentration. Cloning and equality are passed to the CesCollection base
 * helpers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class CtScResultCollection : CesCollection<CtScResult>, ICesModel<CtScResultCollection>, ISerializable
    {
        public CtScResultCollection()
        {
        }

        /// <summary>
        /// Returns the first result whose sample id, task type, detector name and channel all
        /// match, or null when none do. Only the Unknown task type is handled; any other value
        /// throws NotSupportedException.
        /// </summary>
        public CtScResult Find(string sampleId, Assay assay, AssayTaskType taskType = AssayTaskType.Unknown)
        {
            if (taskType == AssayTaskType.Unknown)
            {
                return this.FirstOrDefault(x => x.SampleId == sampleId && x.TaskType == taskType
                                               && x.DetectorName == assay.Detector.Name
                                               && x.ChannelIndex == assay.ChannelIndex);
            }
            throw new NotSupportedException("CtScResultCollection.Find " + taskType.ToString());
        }

        public CtScResult Find(string sampleId, AssayTask aTask)
        {
            if (aTask.TaskType == AssayTaskType.Unknown)
            {
                return Find(sampleId, aTask.Assay, aTask.TaskType);
            }
            if (aTask.TaskType == AssayTaskType.Standard)
            {
                // For standards the sampleId argument is ignored. The result's sample id must
                // equal the text ConcentrationHelper.Format gives for the task's known
                // concentration.
                return this.FirstOrDefault(x => x.SampleId == ConcentrationHelper.Format(aTask.KnownConcentration)
                                               && x.TaskType == aTask.TaskType
                                               && x.DetectorName == aTask.Detector.Name
                                               && x.ChannelIndex == aTask.ChannelIndex);
            }
            // Task types other than Unknown and Standard have no lookup here and yield null
            // instead of throwing.
            return null;
        }

        protected CtScResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region ICesModel<CtScResultCollection> Members

        public CtScResultCollection DeepClone()
        {
            // Starting from a new empty instance lets the base InternalClone fill an object of
            // this derived type.
            var clone = new CtScResultCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(CtScResultCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
    }
}
