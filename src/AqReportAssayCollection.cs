using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// A collection of assays report items.
    /// </summary>
    [Serializable]
    public class AqReportAssayCollection : CesCollection<AqReportAssayItem>,
        ICesModel<AqReportAssayCollection>, ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public AqReportAssayCollection()
        {
        }

        /// <summary>
        /// Finds item by its channel index.
        /// </summary>
        public AqReportAssayItem Find(int channelIndex)
        {
            // Returns the first item with that channel index, or null when none matches. Later
            // duplicates are never returned.
            return this.Where(x => x.ChannelIndex == channelIndex).FirstOrDefault();
        }

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected AqReportAssayCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion

        #region ICesModel<AqReportAssayCollection> implementation

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public AqReportAssayCollection DeepClone()
        {
            // A new instance of this exact type is created here and filled by InternalClone, so
            // the clone is an AqReportAssayCollection with its own copied items.
            var clone = new AqReportAssayCollection();
            InternalClone(clone);
            return clone;
        }

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(AqReportAssayCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion

    }    
}
