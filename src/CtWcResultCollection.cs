/*
 * Collection of CtWcResult items. It supplies the typed DeepClone and AreEqual that ICesModel
 * requires and a serialization constructor, and all three pass their work to the CesCollection
 * base.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class CtWcResultCollection : CesCollection<CtWcResult>, ICesModel<CtWcResultCollection>, ISerializable
    {
        public CtWcResultCollection()
        {
        }

        #region ICesModel<CtWcResultCollection> Members

        public CtWcResultCollection DeepClone()
        {
            // A new empty collection is created so the base InternalClone fills an instance of
            // this derived type.
            var clone = new CtWcResultCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(CtWcResultCollection other)
        {
            return InternalEquals(other);
        }

        #endregion

        #region ISerializable Members

        protected CtWcResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
