/*
 * Ordered list of Sample items. Cloning fills a new empty collection through InternalClone, and
 * equality and serialization are left entirely to the CesCollection base class.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 样品集合
    /// </summary>
    [Serializable]
    public class SampleCollection : CesCollection<Sample>, ICesModel<SampleCollection>, ISerializable
    {
        public SampleCollection()
        {
        }

        public SampleCollection DeepClone()
        {
            var clone = new SampleCollection();
            this.InternalClone(clone);
            return clone;
        }

        public bool AreEqual(SampleCollection other)
        {
            return this.InternalEquals(other);
        }

        #region ISerializable

        protected SampleCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
