/*
 * Typed collection of ChannelGain entries whose cloning and equality are handed to the
 * CesCollection base: DeepClone creates an empty collection and lets InternalClone fill it, and
 * AreEqual returns InternalEquals. The serialization constructor only forwards to the base.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class ChannelGainCollection : CesCollection<ChannelGain>, ICesModel<ChannelGainCollection>
    {
        public ChannelGainCollection()
        { }

        #region ISerializable 成员

        protected ChannelGainCollection(SerializationInfo info, StreamingContext context) :
                base(info, context)
        {
        }

        #endregion
        #region ICesModel 成员

        public ChannelGainCollection DeepClone()
        {
            ChannelGainCollection clone = new ChannelGainCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(ChannelGainCollection other)
        {
            return InternalEquals(other);
        }
        #endregion
    }
}
