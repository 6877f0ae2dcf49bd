using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Serializable collection of StudyExperiment. Serialization, cloning and equality are
    /// delegated to the CesCollection base.
    /// </summary>
    [Serializable]
    public class StudyExperimentCollection : CesCollection<StudyExperiment>,
        ICesModel<StudyExperimentCollection>,
        ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public StudyExperimentCollection()
        {
        }

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected StudyExperimentCollection(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        #endregion

        #region ICesModel<StudyExperimentCollection> implementation

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public StudyExperimentCollection DeepClone()
        {
            // The clone is created as this derived type and filled by the base, so DeepClone
            // returns a StudyExperimentCollection.
            var clone = new StudyExperimentCollection();
            InternalClone(clone);
            return clone;
        }

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(StudyExperimentCollection other)
        {
            // Equality is decided entirely by the base InternalEquals, with null as its second
            // argument.
            return InternalEquals(other, null);
        }

        #endregion

    }
}
