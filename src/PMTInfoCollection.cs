/*
 * Typed collection of PMTInfo on CesCollection; cloning and comparison are delegated to the base
 * InternalClone and InternalEquals.
 */
using System;


namespace Qualero.LineGene.Models
{
    [Serializable ]
    public class PMTInfoCollection : CesCollection<PMTInfo>, ICesModel<PMTInfoCollection>
    {
        #region ctor
        public PMTInfoCollection()
        {

        }
        #endregion
        /// <summary>
        /// This constructor adds nothing, so deserialization is left entirely to the base
        /// constructor.
        /// </summary>
        protected PMTInfoCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }


        #region ICesModel<PMTInfoCollection> 成员

        /// <summary>
        /// Builds an instance of this type first, so the clone is a PMTInfoCollection rather than a
        /// plain CesCollection.
        /// </summary>
        public PMTInfoCollection DeepClone()
        {
            var c = new PMTInfoCollection();
            base.InternalClone(c);
            return c;
        }

        public bool AreEqual(PMTInfoCollection other)
        {
            return base.InternalEquals(other, null);
        }

        #endregion
    }
}
