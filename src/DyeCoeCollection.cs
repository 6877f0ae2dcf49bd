/*
 * Typed collection of DyeCoe entries. DeepClone fills a new empty collection through the base
 * InternalClone, AreEqual returns the base InternalEquals, and the serialization constructor
 * forwards straight to CesCollection.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class DyeCoeCollection : CesCollection<DyeCoe>, ICesModel<DyeCoeCollection>
    {
        public DyeCoeCollection()
            : base()
        { }

        #region ISerializable 成员

        protected DyeCoeCollection(SerializationInfo info, StreamingContext context) :
            base(info, context)
        { }

        #endregion

        public DyeCoeCollection DeepClone()
        {
            DyeCoeCollection clone = new DyeCoeCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(DyeCoeCollection other)
        {
            return InternalEquals(other);
        }
    }
}
