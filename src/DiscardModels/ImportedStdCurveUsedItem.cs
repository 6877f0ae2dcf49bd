/*
 * Links a detector on a channel, plus an assay name, to an imported curve by index, with value
 * comparison, copying and versioned serialization that writes schema 2. MySerializationBinder
 * registers it as aa2.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models.DiscardModels
{
    [Serializable]
    internal class ImportedStdCurveUsedItem : ICesModel<ImportedStdCurveUsedItem>, ISerializable
    {
        public string DetectorName { get; set; }
        public byte ChannelIndex { get; set; } // 第几通道。
        public string AssayName { get; set; }
        public short ImportedCurveIndex { get; set; } // 对应的导入曲线的索引号。

        public ImportedStdCurveUsedItem()
        {
            // New items start with index -1; the deserialization constructor takes the stored
            // index instead.
            ImportedCurveIndex = -1;
        }

        public bool AreEqual(ImportedStdCurveUsedItem other)
        {
            // Compares each field exactly; a null other throws NullReferenceException.
            if (DetectorName != other.DetectorName
                || ChannelIndex != other.ChannelIndex
                || AssayName != other.AssayName
                || ImportedCurveIndex != other.ImportedCurveIndex)
            {
                return false;
            }
            return true;
        }

        // 深拷贝。
        public ImportedStdCurveUsedItem DeepClone()
        {
            // A shallow copy is enough here because every field is either a string or a value
            // type.
            return (ImportedStdCurveUsedItem)MemberwiseClone();
        }

        private const int schema = 2; // 序列化格式版本号。

        // 反序列化构造函数。
        protected ImportedStdCurveUsedItem(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ImportedStdCurveUsedItem diserialize.");
            var schema = info.GetInt32("schema");
            DetectorName = info.GetString("DetectorName");
            ChannelIndex = info.GetByte("ChannelIndex");
            ImportedCurveIndex = info.GetInt16("ImportedCurveIndex");
            // Schema 1 data carries no AssayName, so for such items the field stays null.
            if (schema > 1)
            {
                AssayName = info.GetString("AssayName");
            }
        }

        // 序列化。
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // All four fields are written under schema 2, so AssayName is read back when the item
            // is loaded.
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("ImportedCurveIndex", ImportedCurveIndex);
            info.AddValue("AssayName", AssayName);
        }
    }
}
