/*
 * Typed collection of ScanedIntensitiesInfo, with cloning and comparison delegated to the
 * CesCollection helpers, plus a public lock object for callers.
 */
using System;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class ScanedIntensitiesInfoCollection : CesCollection<ScanedIntensitiesInfo>, ICesModel<ScanedIntensitiesInfoCollection>
    {
        #region ctor
        /// <summary>
        /// Every instance gets its own lock object from this initializer, including clones and
        /// deserialized copies, so locking a clone does not block its source.
        /// </summary>
        public readonly object SyncObj = new object();
        public ScanedIntensitiesInfoCollection()
        {

        }
        #endregion
        protected ScanedIntensitiesInfoCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }


        #region ICesModel<ScanedIntensitiesInfoCollection> 成员

        public ScanedIntensitiesInfoCollection DeepClone()
        {
            var c = new ScanedIntensitiesInfoCollection();
            InternalClone(c);
            return c;
        }

        public bool AreEqual(ScanedIntensitiesInfoCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion
    }
}
