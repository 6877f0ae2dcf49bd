/*
 * Tests the imported standard curve setting, its mapping of extra well indexes, and old-format
 * loading. Extra well indexes run through the curves of the used assays in order, and each index
 * resolves to a curve, a used assay and an imported assay. An experiment resolves wells past its
 * plate to imported assays through this mapping, and counts those Ct results only when
 * IsUsedImportedSetting is on. The last test writes a schema-1 binary stream and checks that the
 * current formatter loads it. A binder renames the written type, and a surrogate writes curve
 * items without baseline fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;
using Old = Qualero.LineGene.Models.DiscardModels;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 导入的标准曲线。
    /// </summary>
    public class ImportedStdCurveTests
    {
        /// <summary>
        /// 两个导入体系：1（D1/FAM/A1，3条曲线）与2（D2/FAM/B1，2条曲线），均被使用。
        /// </summary>
        private static ImportedStdCurveSetting CreateSetting()
        {
            // Builds assay 1 (D1/A1, three curves) and assay 2 (D2/B1, two curves), both used on
            // channel 0. Concentrations are 10^(i+2): 100, 1000, 10000 for assay 1, and 100, 1000
            // for assay 2.
            var setting = new ImportedStdCurveSetting { ExperimentName = "std", FileName = "std.pcr" };
            var imported = new[] { new { Id = (short)1, Detector = "D1", Assay = "A1", Curves = 3 }, new { Id = (short)2, Detector = "D2", Assay = "B1", Curves = 2 } };
            foreach (var x in imported)
            {
                var assay = new ImportedStdCurveAssay { AssayId = x.Id, DetectorName = x.Detector, DyeName = "FAM", AssayName = x.Assay };
                for (int i = 0; i < x.Curves; i++)
                {
                    // Every curve has five intensities, so GetSamplingCycleCount later gives 5.
                    assay.Curves.Add(new ImportedStdCurveItem { Concentration = Math.Pow(10, i + 2), Intensities = new double[] { 1, 2, 4, 8, 16 } });
                }
                setting.ImportedAssays.Add(assay);
                setting.UsedAssays.Add(new ImportedStdCurveUsedAssay { DetectorName = x.Detector, ChannelIndex = 0, AssayName = x.Assay, ImportedAssayId = x.Id });
            }
            return setting;
        }

        [Fact]
        public void ExtraWellIndexesMapToImportedCurvesAndAssays()
        {
            var setting = CreateSetting();
            var used2 = setting.UsedAssays[1];
            var assay2 = setting.ImportedAssays[1];

            // Extra indexes 0–2 are assay 1's three curves and 3–4 are assay 2's two. Index 2
            // resolves to the first used assay, index 3 to the second, and index 4 to
            // assay2.Curves[1].
            Assert.Same(setting.UsedAssays[0], setting.GetUsedAssay(2));
            Assert.Same(used2, setting.GetUsedAssay(3));
            Assert.Same(assay2.Curves[1], setting.GetImportedStdCurve(4));
            // Index 5 is past the five curves, so both out values are null.
            setting.GetImportedStdCurveAndUsedAssay(5, out var curve, out var used);
            Assert.Null(curve);
            Assert.Null(used);
            Assert.Same(assay2, setting.GetImportedAssay(used2));
            // A used assay's extra index is that of its first curve (3); with a curve given, it is
            // that curve's index (4).
            Assert.Equal(3, setting.GetExWellIndex(used2));
            Assert.Equal(4, setting.GetExWellIndex(used2, assay2.Curves[1]));
            // A used assay that is not in the setting throws instead of returning a sentinel.
            Assert.Throws<Exception>(() => setting.GetExWellIndex(new ImportedStdCurveUsedAssay()));
            Assert.Equal(5, setting.GetSamplingCycleCount());
            // With no imported assays there are no intensities, and the count is 0.
            Assert.Equal(0, new ImportedStdCurveSetting().GetSamplingCycleCount());
            Assert.Same(used2, setting.UsedAssays.Find("D2", 0));
            // Find matches both the detector name and the channel, so D2 on channel 1 gives null.
            Assert.Null(setting.UsedAssays.Find("D2", 1));
        }

        [Fact]
        public void ExperimentUsesImportedCurvesWhenTheStandardCurveSettingSaysSo()
        {
            var exp = TestExperiments.CreateAnalysed();
            var stdCurve = exp.Analysis.Setting.StdCurveSetting;
            var setting = CreateSetting();
            foreach (var item in setting.ImportedAssays.ToList())
            {
                stdCurve.ImportedSetting.ImportedAssays.Add(item);
            }
            foreach (var item in setting.UsedAssays.ToList())
            {
                stdCurve.ImportedSetting.UsedAssays.Add(item);
            }
            var b1 = exp.Detectors[1].Assays[0];
            // Extra wells are numbered after the 96 plate wells, so well 99 is extra index 3,
            // which resolves to used assay 2 and then to B1.
            exp.Analysis.Result.ExWcResults.Add(new CtWcResult { WellIndex = 96 + 3, ChannelIndex = 0, Ct = 25 });

            Assert.Same(b1, exp.GetAssay(96 + 3, 0));
            // Well 96 is extra index 0, the first curve of used assay 1, which resolves to D1's
            // first assay.
            Assert.Same(exp.Detectors[0].Assays[0], exp.GetAssay(96, 0));
            Assert.Same(stdCurve.ImportedSetting.UsedAssays[1], stdCurve.ImportedSetting.UsedAssays.Find(b1));
            // While the imported setting is off, only the plate well 3 result counts for B1.
            Assert.Equal(new short[] { 3 }, exp.GetCtWcResults(b1).Select(x => x.WellIndex));

            stdCurve.IsUsedImportedSetting = true;
            // With the imported setting on, the extra well 99 result is added after the plate
            // result.
            Assert.Equal(new short[] { 3, 99 }, exp.GetCtWcResults(b1).Select(x => x.WellIndex));

            stdCurve.ImportedSetting.UsedAssays[1].DetectorName = "D9";
            // Renaming the used assay's detector breaks the match to the experiment's detectors,
            // so the extra well resolves to no assay.
            Assert.Null(exp.GetAssay(96 + 3, 0));
        }

        [Fact]
        public void SettingSavedInTheOlderFormStillLoads()
        {
            var oldCurves = new Old.ImportedStdCurveCollection();
            oldCurves.Add(new Old.ImportedStdCurveItem(0) { DetectorName = "D1", DyeName = "FAM", AssayName = "A1", Concentration = 100, Intensities = new double[] { 1, 2, 3 } });
            oldCurves.Add(new Old.ImportedStdCurveItem(1) { DetectorName = "D1", DyeName = "FAM", AssayName = "A1", Concentration = 1000, Intensities = new double[] { 1, 2, 4 } });
            oldCurves.Add(new Old.ImportedStdCurveItem(2) { DetectorName = "D2", DyeName = "FAM", AssayName = "B1", Concentration = 10, Intensities = new double[] { 1, 3, 9 } });
            var oldUsed = new Old.ImportedStdCurveUsedCollection();
            oldUsed.Add(new Old.ImportedStdCurveUsedItem { DetectorName = "D2", ChannelIndex = 0, AssayName = "B1", ImportedCurveIndex = 2 });
            // The old collection groups curves by assay: item 0 shares A1 with item 1.
            Assert.Equal(2, oldCurves.GetWithSameAssay(oldCurves[0]).Length);
            Assert.Same(oldUsed[0], oldUsed.Find("D2", 0));

            var stream = new MemoryStream();
            var schemaOne = new SurrogateSelector();
            schemaOne.AddSurrogate(typeof(Old.ImportedStdCurveItem), new StreamingContext(StreamingContextStates.All), new SchemaOneItem());
            // The binder records OldSetting under the ImportedStdCurveSetting type name, and the
            // surrogate writes each old curve item in schema 1.
            new BinaryFormatter { Binder = new OldBinder(), SurrogateSelector = schemaOne }.Serialize(stream, new OldSetting { Curves = oldCurves, Used = oldUsed });
            stream.Position = 0;
            // The stream is rewound before reading, and it is read by the formatter for the
            // current type.
            var loaded = (ImportedStdCurveSetting)SerializationHelper.CreateFormatter(typeof(ImportedStdCurveSetting)).Deserialize(stream);

            Assert.Equal("old", loaded.ExperimentName);
            // The three old curves become two imported assays with ids 1 and 2 (A1 with two
            // curves, B1 with one), and the used item keeps pointing at B1 through id 2.
            Assert.Equal(new short[] { 1, 2 }, loaded.ImportedAssays.Select(x => x.AssayId));
            Assert.Equal(new[] { 2, 1 }, loaded.ImportedAssays.Select(x => x.Curves.Count));
            Assert.Equal(1000, loaded.ImportedAssays[0].Curves[1].Concentration);
            Assert.Equal((short)2, loaded.UsedAssays.Single().ImportedAssayId);
            // Extra index 0 is B1's first curve, because B1 is the only used assay.
            Assert.Same(loaded.ImportedAssays[1].Curves[0], loaded.GetImportedStdCurve(0));
            // Curves with no stored baseline load with a baseline from 3 to 15.
            Assert.All(loaded.ImportedAssays.SelectMany(x => x.Curves), x => Assert.Equal((3, 15), (x.BaselineStart, x.BaselineEnd)));
        }

        /// <summary>
        /// 把 OldSetting 写作 ImportedStdCurveSetting 的类型名
        /// </summary>
        private class OldBinder : MySerializationBinder
        {
            /// <summary>
            /// Only OldSetting is renamed; every other type keeps the base binder's name.
            /// </summary>
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                base.BindToName(serializedType == typeof(OldSetting) ? typeof(ImportedStdCurveSetting) : serializedType, out assemblyName, out typeName);
            }
        }

        /// <summary>
        /// 以第1版格式（无基线字段）写出旧的 ImportedStdCurveItem
        /// </summary>
        private class SchemaOneItem : ISerializationSurrogate
        {
            /// <summary>
            /// Writes the schema number and the schema-1 fields; there are no baseline fields.
            /// </summary>
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                var item = (Old.ImportedStdCurveItem)obj;
                info.AddValue("schema", 1);
                info.AddValue("DetectorName", item.DetectorName);
                info.AddValue("DyeName", item.DyeName);
                info.AddValue("AssayName", item.AssayName);
                info.AddValue("Index", item.Index);
                info.AddValue("Concentration", item.Concentration);
                info.AddValue("Intensities", item.Intensities);
            }

            /// <summary>
            /// The surrogate only writes, so reading through it throws.
            /// </summary>
            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// 以第1版格式（ImportedStdCurves + UsedStdCurves）写出 ImportedStdCurveSetting
        /// </summary>
        [Serializable]
        private class OldSetting : ISerializable
        {
            public Old.ImportedStdCurveCollection Curves;
            public Old.ImportedStdCurveUsedCollection Used;

            /// <summary>
            /// Writes the schema-1 layout, with the old key names ImportedStdCurves and
            /// UsedStdCurves and fixed names "old" and "old.pcr".
            /// </summary>
            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("schema", 1);
                info.AddValue("ExperimentName", "old");
                info.AddValue("FileName", "old.pcr");
                info.AddValue("ImportedStdCurves", Curves);
                info.AddValue("UsedStdCurves", Used);
            }
        }
    }
}
