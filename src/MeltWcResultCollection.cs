/*
 * Collection of MeltWcResult items. It supplies the typed DeepClone and AreEqual for ICesModel and
 * a serialization constructor, and all three pass their work to the CesCollection base.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class MeltWcResultCollection : CesCollection<MeltWcResult>, ICesModel<MeltWcResultCollection>, ISerializable
    {
        public MeltWcResultCollection()
        {
        }

        #region ICesModel<MeltWcResultCollection> Members

        public MeltWcResultCollection DeepClone()
        {
            // A new empty instance is created so the base InternalClone fills an object of this
            // derived type.
            var clone = new MeltWcResultCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(MeltWcResultCollection other)
        {
            return InternalEquals(other);
        }

        #endregion

        #region ISerializable Members

        protected MeltWcResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
