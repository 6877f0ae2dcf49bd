/*
 * Typed collection of DyeReferenceGain entries. Cloning creates an empty MeasuredReferenceGain and
 * fills it through the base InternalClone; equality is the base InternalEquals; the serialization
 * constructor only forwards to CesCollection.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class MeasuredReferenceGain : CesCollection<DyeReferenceGain>, ICesModel<MeasuredReferenceGain>
    {
        public MeasuredReferenceGain()
            : base()
        { }

        #region ISerializable 成员

        protected MeasuredReferenceGain(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        #endregion

        public MeasuredReferenceGain DeepClone()
        {
            MeasuredReferenceGain clone = new MeasuredReferenceGain();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(MeasuredReferenceGain other)
        {
            return InternalEquals(other);
        }
    }
}
