using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// A collection of experiment report items.
    /// </summary>
    [Serializable]
    public class ExperReportItemCollection : CesCollection<ExperReportItem>,
        ICesModel<ExperReportItemCollection>, ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public ExperReportItemCollection() { }

        /// <summary>
        /// Finds item by its sample ID and detector name.
        /// </summary>
        /// <param name="sampleId">Sample ID.</param>
        /// <param name="detectorName">Detector name.</param>
        /// <param name="wellIndex">Well Index.</param>
        /// <returns>An item if found.</returns>
        public ExperReportItem Find(string sampleId, string detectorName, int wellIndex = 0)
        {
            // All three keys must match, and string == compares ordinally, so a null sampleId
            // matches only items whose SampleId is null. Callers that omit wellIndex match only
            // well 0. Returns null when nothing matches, and the first match in collection order
            // when several do.
            return this.Where(x => x.SampleId == sampleId && x.DetectorName == detectorName && x.WellIndex == wellIndex).FirstOrDefault();
        }

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected ExperReportItemCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion

        #region ICesModel<ExperReportItemCollection> implementation

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public ExperReportItemCollection DeepClone()
        {
            // A new empty collection is created first and passed to InternalClone, so the result
            // is never this instance.
            var clone = new ExperReportItemCollection();
            InternalClone(clone);
            return clone;
        }

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(ExperReportItemCollection other)
        {
            return base.InternalEquals(other, null);
        }

        #endregion

    }
}
