/*
 * A serializable collection of ImportedStdCurveUsedItem entries, with lookup by detector name and
 * channel, and with deep copy and content comparison handed to the CesCollection helpers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models.DiscardModels
{
    [Serializable]
    internal class ImportedStdCurveUsedCollection : CesCollection<ImportedStdCurveUsedItem>, ICesModel<ImportedStdCurveUsedCollection>, ISerializable
    {
        public ImportedStdCurveUsedCollection()
        {
        }

        // 按名字查找。
        public ImportedStdCurveUsedItem Find(string detectorName, int channelIndex)
        {
            // Returns the first item that matches both the detector name and the channel index, or
            // null when none matches.
            return this.FirstOrDefault(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
        }

        // 反序列化构造函数。
        protected ImportedStdCurveUsedCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // 深拷贝。
        public ImportedStdCurveUsedCollection DeepClone()
        {
            // The copy is built by InternalClone into a new, empty collection.
            var clone = new ImportedStdCurveUsedCollection();
            this.InternalClone(clone);
            return clone;
        }

        // 是否内容相同。
        public bool AreEqual(ImportedStdCurveUsedCollection other)
        {
            return this.InternalEquals(other, null);
        }
    }
}
