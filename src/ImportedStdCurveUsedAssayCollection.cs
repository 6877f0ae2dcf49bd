/*
 * Collection of ImportedStdCurveUsedAssay entries that finds an entry by detector name and channel
 * index. The key can be given as two plain values or taken from an Assay. Cloning, equality and
 * serialization pass their work to the CesCollection base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
namespace Qualero.LineGene.Models
{
    [Serializable]
    public class ImportedStdCurveUsedAssayCollection : CesCollection<ImportedStdCurveUsedAssay>, ICesModel<ImportedStdCurveUsedAssayCollection>, ISerializable
    {
        public ImportedStdCurveUsedAssayCollection()
        {
        }

        /// <summary>
        /// Returns the first entry whose detector name and channel both match, or the default when
        /// none does; duplicates after the first are never returned.
        /// </summary>
        public ImportedStdCurveUsedAssay Find(string detectorName, int channelIndex)
        {
            return this.FirstOrDefault(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
        }

        public ImportedStdCurveUsedAssay Find(Assay assay)
        {
            // Same match as the other overload, with the key read from the assay's detector name
            // and channel index.
            return this.FirstOrDefault(x => x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex);
        }

        protected ImportedStdCurveUsedAssayCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #region ICesModel<ImportedStdCurveUsedAssayCollection> Members

        public ImportedStdCurveUsedAssayCollection DeepClone()
        {
            var clone = new ImportedStdCurveUsedAssayCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(ImportedStdCurveUsedAssayCollection other)
        {
            return InternalEquals(other);
        }

        #endregion

    }
}
