/*
 * Collection of RqSdResult items. It supplies the typed DeepClone and AreEqual for ICesModel and a
 * serialization constructor, and all three pass their work to the CesCollection base.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class RqSdResultCollection : CesCollection<RqSdResult>, ICesModel<RqSdResultCollection>, ISerializable
    {
        public RqSdResultCollection()
        {
        }

        #region ICesModel<RqSdResultCollection> Members

        public RqSdResultCollection DeepClone()
        {
            // Created empty so the base InternalClone fills an instance of this derived type.
            var clone = new RqSdResultCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(RqSdResultCollection other)
        {
            return InternalEquals(other);
        }

        #endregion

        #region ISerializable Members

        protected RqSdResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
