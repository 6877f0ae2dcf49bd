/*
 * Ordered list of the DetectorTask items assigned to a well. DeepClone creates an empty collection
 * and fills it through the base InternalClone. Equality and serialization are likewise handled
 * entirely by the CesCollection base class.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 孔的检测任务集合
    /// </summary>
    [Serializable]
    public class DetectorTaskCollection : CesCollection<DetectorTask>, ICesModel<DetectorTaskCollection>, ISerializable
    {
        public DetectorTaskCollection()
        {
        }

        public DetectorTaskCollection DeepClone()
        {
            var clone = new DetectorTaskCollection();
            this.InternalClone(clone);
            return clone;
        }

        public bool AreEqual(DetectorTaskCollection other)
        {
            return this.InternalEquals(other);
        }

        #region ISerializable

        protected DetectorTaskCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
