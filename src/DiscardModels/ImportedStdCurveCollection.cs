/*
 * Collection of imported standard-curve items that can return every item sharing another item's
 * detector and dye; cloning and equality hand off to the base collection's InternalClone and
 * InternalEquals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models.DiscardModels
{
    [Serializable]
    internal class ImportedStdCurveCollection : CesCollection<ImportedStdCurveItem>, ICesModel<ImportedStdCurveCollection>, ISerializable
    {
        public ImportedStdCurveCollection()
        { }

        public ImportedStdCurveItem[] GetWithSameAssay(ImportedStdCurveItem oneItem)
        {
            // Both DetectorName and DyeName must match, so oneItem itself is in the result when it
            // belongs to this collection; if nothing matches, the result is an empty array.
            return this.Where(x => x.DetectorName == oneItem.DetectorName && x.DyeName == oneItem.DyeName).ToArray();
        }

        #region serialization

        protected ImportedStdCurveCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Method

        public ImportedStdCurveCollection DeepClone()
        {
            ImportedStdCurveCollection newColl = new ImportedStdCurveCollection();

            this.InternalClone(newColl);

            return newColl;
        }

        public bool AreEqual(ImportedStdCurveCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion
    }
}
