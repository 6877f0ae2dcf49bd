/*
 * Holds one imported curve entry: a detector, dye and assay name, a concentration, an intensity
 * series and baseline settings. It supports value comparison, deep copying and versioned binary
 * serialization. It always writes schema 3, and it still reads schema 1 and 2 data by giving the
 * fields those versions lack default values. MySerializationBinder registers this type under the
 * name a99.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models.DiscardModels
{
    [Serializable]
    internal class ImportedStdCurveItem : ICesModel<ImportedStdCurveItem>, ISerializable
    {
        public short Index { get; set; }
        public string DetectorName { get; set; }
        public string DyeName { get; set; }
        public double Concentration { get; set; }
        public string AssayName { get; set; }
        public double[] Intensities { get; set; }
        public short BaselineStart { get; set; }
        public short BaselineEnd { get; set; }
        public double BaselineGradient { get; set; }

        public ImportedStdCurveItem(short index)
        {
            Index = index;
            // The default baseline window runs from 3 to 15 with zero gradient; the
            // deserialization constructor gives schema 1 data the same 3 and 15.
            BaselineStart = 3;
            BaselineEnd = 15;
            BaselineGradient = 0;
        }

        public bool AreEqual(ImportedStdCurveItem other)
        {
            // Strings are compared by value and doubles exactly, so 0.1+0.2 and 0.3 count as
            // different; a null other throws NullReferenceException.
            if (DetectorName != other.DetectorName
                || DyeName != other.DyeName
                || AssayName != other.AssayName
                || Concentration != other.Concentration
                || Index != other.Index
                || BaselineStart != other.BaselineStart
                || BaselineEnd != other.BaselineEnd
                || BaselineGradient != other.BaselineGradient)
            {
                return false;
            }
            // The array is compared through ArrayHelper, and only after all the scalar checks have
            // passed.
            if (!ArrayHelper.AreEqual(Intensities, other.Intensities))
            {
                return false;
            }
            return true;
        }

        // 深拷贝。
        public ImportedStdCurveItem DeepClone()
        {
            // MemberwiseClone copies the scalars and string references but leaves the clone
            // pointing at the same Intensities array, so that array is replaced with ArrayHelper's
            // copy before returning.
            var clone = (ImportedStdCurveItem)MemberwiseClone();
            clone.Intensities = ArrayHelper.DeepClone(Intensities);
            return clone;
        }

        private const int schema = 3; // 序列化格式版本号。

        // 反序列化构造函数。
        protected ImportedStdCurveItem(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ImportedStandardCurveItem diserialize.");
            // This local schema hides the constant and holds the version that wrote the data; for
            // example, schema 2 data has its baseline bounds read but leaves BaselineGradient at
            // 0.
            var schema = info.GetInt32("schema");
            DetectorName = info.GetString("DetectorName");
            DyeName = info.GetString("DyeName");
            AssayName = info.GetString("AssayName");
            Index = info.GetInt16("Index");
            Concentration = info.GetDouble("Concentration");
            Intensities = info.GetValue<double[]>("Intensities");
            if (schema > 1)
            {
                BaselineStart = info.GetInt16("BaselineStart");
                BaselineEnd = info.GetInt16("BaselineEnd");
            }
            else
            {
                BaselineStart = 3;
                BaselineEnd = 15;
            }
            if (schema > 2)
            {
                BaselineGradient = info.GetDouble("BaselineGradient");
            }
        }

        // 序列化。
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Every field is written under the current schema 3, so on reading, both schema checks
            // pass and all fields are restored.
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("DyeName", DyeName);
            info.AddValue("AssayName", AssayName);
            info.AddValue("Index", Index);
            info.AddValue("Concentration", Concentration);
            info.AddValue("Intensities", Intensities);
            info.AddValue("BaselineStart", BaselineStart);
            info.AddValue("BaselineEnd", BaselineEnd);
            info.AddValue("BaselineGradient", BaselineGradient);
        }
    }
}
