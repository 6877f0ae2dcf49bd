/*
 * Typed collection of ColumnDef built on CesCollection, with cloning and comparison handed to the
 * base class helpers.
 */
using System;

namespace Qualero.LineGene.Models
{
    [Serializable ]
    public class ColumnDefCollection : CesCollection<ColumnDef>, ICesModel<ColumnDefCollection>
    {
        #region ctor
        public ColumnDefCollection()
        {

        }
        #endregion
        protected ColumnDefCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }


        #region ICesModel<ColumnDefCollection> 成员

        /// <summary>
        /// Builds an instance of this type first and passes it to InternalClone, so the clone is a
        /// ColumnDefCollection rather than a plain CesCollection.
        /// </summary>
        public ColumnDefCollection DeepClone()
        {
            var c = new ColumnDefCollection();
            base.InternalClone(c);
            return c;
        }

        public bool AreEqual(ColumnDefCollection other)
        {
            return base.InternalEquals(other, null);
        }

        #endregion
    }
}
