/*
 * Ordered list of Well items for a plate. Cloning fills a new empty collection through
 * InternalClone, and equality and serialization are left to the CesCollection base class.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 孔集合
    /// </summary>
    [Serializable]
    public class WellCollection : CesCollection<Well>, ICesModel<WellCollection>, ISerializable
    {
        public WellCollection()
        {
        }

        public WellCollection DeepClone()
        {
            var clone = new WellCollection();
            this.InternalClone(clone);
            return clone;
        }

        public bool AreEqual(WellCollection other)
        {
            return this.InternalEquals(other);
        }

        #region ISerializable

        protected WellCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
