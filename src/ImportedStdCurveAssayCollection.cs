/*
 * Collection of ImportedStdCurveAssay items. It adds only the typed ICesModel members and the
 * serialization constructor, each of which passes its work to the CesCollection base.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;
namespace Qualero.LineGene.Models
{
    [Serializable]
    public class ImportedStdCurveAssayCollection : CesCollection<ImportedStdCurveAssay>, ICesModel<ImportedStdCurveAssayCollection>, ISerializable
    {
        public ImportedStdCurveAssayCollection()
        {
        }

        /// <summary>
        /// The serialization runtime calls this when reading; the base constructor restores the
        /// items.
        /// </summary>
        protected ImportedStdCurveAssayCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #region ICesModel<ImportedStdCurveAssayCollection> Members

        public ImportedStdCurveAssayCollection DeepClone()
        {
            // Created empty so the base InternalClone copies the items into an object of this
            // derived type.
            var clone = new ImportedStdCurveAssayCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(ImportedStdCurveAssayCollection other)
        {
            return InternalEquals(other);
        }

        #endregion

    }
}
