/*
 * Collection of SnpWdResult items. It supplies the typed DeepClone and AreEqual for ICesModel and
 * a serialization constructor, and all three pass their work to the CesCollection base.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class SnpWdResultCollection : CesCollection<SnpWdResult>, ICesModel<SnpWdResultCollection>, ISerializable
    {
        public SnpWdResultCollection()
        {
        }

        #region ICesModel<SnpWdResultCollection> Members

        public SnpWdResultCollection DeepClone()
        {
            // A new empty instance is created so the base InternalClone fills an object of this
            // derived type.
            var clone = new SnpWdResultCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(SnpWdResultCollection other)
        {
            return InternalEquals(other);
        }

        #endregion

        #region ISerializable Members

        protected SnpWdResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
