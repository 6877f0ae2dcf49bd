/*
 * Maps model types to short registered names for binary serialization, and back again. BindToName
 * writes a registered type as assembly "PCR" with a type name made of "bm." plus its entry from
 * the ModelTypes table. BindToType strips that prefix and resolves the name through
 * FindTypeByName, so both directions share one table and each type must stay paired with its name
 * across saved data. Names in the discard list resolve to DiscardModel, and System.Double types
 * from mscorlib go straight to Type.GetType. RegistryType can extend the table at run time;
 * lookups scan it in order and throw on anything unregistered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models.Serialization
{
    /// <summary>
    /// In the ModelTypes table, the short name, not the .NET type name, is what goes into a stream,
    /// so renaming or reusing an entry makes earlier streams resolve to another type or fail. Gaps
    /// such as a11 and a12 have no entry and throw in FindTypeByName.
    /// DiscardModels.ImportedStdCurveItem (a99) and the ImportedStdCurveItem in this namespace
    /// (aa6) are separate types with separate names.
    /// </summary>
    public class MySerializationBinder : SerializationBinder
    {
        // 所有模型类型。
        private readonly IList<KeyValuePair<Type, String>> ModelTypes = new List<KeyValuePair<Type, String>>
        {
            new KeyValuePair<Type, String>(typeof(Object), "_01"),
            new KeyValuePair<Type, String>(typeof(String), "_02"),
            new KeyValuePair<Type, String>(typeof(Color), "_03"),

            new KeyValuePair<Type, String>(typeof(ChannelItemSetting), "s02"),
            new KeyValuePair<Type, String>(typeof(ChannelSetting), "s03"),
            new KeyValuePair<Type, String>(typeof(SystemSetting), "s04"),

            new KeyValuePair<Type, String>(typeof(Assay), "a01"),
            new KeyValuePair<Type, String>(typeof(AnalysisSetting), "a02"),
            new KeyValuePair<Type, String>(typeof(AnalysisResult), "a03"),
            new KeyValuePair<Type, String>(typeof(CtAnalysisSetting), "a04"),
            new KeyValuePair<Type, String>(typeof(Calibration), "a05"),
            new KeyValuePair<Type, String>(typeof(CaliBackground), "a06"),
            new KeyValuePair<Type, String>(typeof(CaliFlrProportion), "a07"),
            new KeyValuePair<Type, String>(typeof(CaliGain), "a08"),
            new KeyValuePair<Type, String>(typeof(Detector), "a09"),
            new KeyValuePair<Type, String>(typeof(DetectorTask), "a10"),

            new KeyValuePair<Type, String>(typeof(DetectorCollection), "a13"),
            new KeyValuePair<Type, String>(typeof(DetectorTaskCollection), "a14"),
            new KeyValuePair<Type, String>(typeof(DyeReferenceGain), "a15"),
            new KeyValuePair<Type, String>(typeof(Experiment), "a16"),
            new KeyValuePair<Type, String>(typeof(ExperimentProperty), "a17"),
            new KeyValuePair<Type, String>(typeof(Dye), "a18"),
            new KeyValuePair<Type, String>(typeof(DyeCollection), "a19"),
            new KeyValuePair<Type, String>(typeof(MeasuredReferenceGain), "a20"),
            new KeyValuePair<Type, String>(typeof(Plate), "a21"),
            new KeyValuePair<Type, String>(typeof(PlateType), "a22"),
            new KeyValuePair<Type, String>(typeof(RunStep), "a23"),
            new KeyValuePair<Type, String>(typeof(RunStepCollection), "a24"),
            new KeyValuePair<Type, String>(typeof(RunStage), "a25"),
            new KeyValuePair<Type, String>(typeof(RunStageCollection), "a26"),
            new KeyValuePair<Type, String>(typeof(RunProgram), "a27"),
            new KeyValuePair<Type, String>(typeof(RawFlrData), "a28"),
            new KeyValuePair<Type, String>(typeof(RawFlrDataCollection), "a29"),
            new KeyValuePair<Type, String>(typeof(RunInfo), "a30"),
            new KeyValuePair<Type, String>(typeof(RunTemp), "a31"),
            new KeyValuePair<Type, String>(typeof(RunTempCollection), "a32"),
            new KeyValuePair<Type, String>(typeof(Sample), "a33"),
            new KeyValuePair<Type, String>(typeof(SampleCollection), "a34"),
            new KeyValuePair<Type, String>(typeof(StringProperties), "a35"),
            new KeyValuePair<Type, String>(typeof(CtAssayAnalysisSetting), "a36"),
            new KeyValuePair<Type, String>(typeof(CtAssayAnalysisSettingCollection), "a37"),
            new KeyValuePair<Type, String>(typeof(StandardCurveResult), "a38"),
            new KeyValuePair<Type, String>(typeof(StandardCurveResultCollection), "a39"),
            new KeyValuePair<Type, String>(typeof(Well), "a40"),
            new KeyValuePair<Type, String>(typeof(WellCollection), "a41"),
            new KeyValuePair<Type, String>(typeof(WellBaselineSetting), "a42"),
            new KeyValuePair<Type, String>(typeof(WellBaselineSettingCollection), "a43"),
            new KeyValuePair<Type, String>(typeof(CtWcResult), "a44"),
            new KeyValuePair<Type, String>(typeof(CtWcResultCollection), "a45"),
            new KeyValuePair<Type, String>(typeof(ChannelGain), "a46"),
            new KeyValuePair<Type, String>(typeof(ChannelGainCollection), "a47"),
            new KeyValuePair<Type, String>(typeof(CaliCrosstalk), "a48"),
            new KeyValuePair<Type, String>(typeof(DyeCoe), "a49"),
            new KeyValuePair<Type, String>(typeof(DyeCoeCollection), "a50"),
            new KeyValuePair<Type, String>(typeof(RenderSetting), "a51"),
            new KeyValuePair<Type, String>(typeof(ScanMethod), "a55"),
            new KeyValuePair<Type, String>(typeof(PMTInfo), "a56"),
            new KeyValuePair<Type, String>(typeof(PMTInfoCollection), "a57"),
            new KeyValuePair<Type, String>(typeof(AnalysisData), "a61"),
            new KeyValuePair<Type, String>(typeof(AnalysisInfo), "a62"),
            new KeyValuePair<Type, String>(typeof(FittedCurve), "a63"),
            new KeyValuePair<Type, String>(typeof(MeltResult), "a64"),
            new KeyValuePair<Type, String>(typeof(MeltAnalysisSetting), "a65"),
            new KeyValuePair<Type, String>(typeof(MeltWcResult), "a66"),
            new KeyValuePair<Type, String>(typeof(MeltWcResultCollection), "a67"),
            new KeyValuePair<Type, String>(typeof(ExperReportItem), "a68"),
            new KeyValuePair<Type, String>(typeof(ExperReportItemCollection), "a69"),
            new KeyValuePair<Type, String>(typeof(AssayCollection), "a70"),
            new KeyValuePair<Type, String>(typeof(ColumnDef), "a71"),
            new KeyValuePair<Type, String>(typeof(ColumnDefCollection), "a72"),
            new KeyValuePair<Type, String>(typeof(ColumnSetting), "a73"),
            new KeyValuePair<Type, String>(typeof(SnpAnalysisSetting), "a74"),
            new KeyValuePair<Type, String>(typeof(SnpDetectorAnalysisSetting), "a75"),
            new KeyValuePair<Type, String>(typeof(SnpDetectorAnalysisSettingCollection), "a76"),
            new KeyValuePair<Type, String>(typeof(SnpResult), "a77"),
            new KeyValuePair<Type, String>(typeof(SnpWdResult), "a78"),
            new KeyValuePair<Type, String>(typeof(SnpWdResultCollection), "a79"),
            new KeyValuePair<Type, String>(typeof(CtScResult), "a80"),
            new KeyValuePair<Type, String>(typeof(CtScResultCollection), "a81"),
            new KeyValuePair<Type, String>(typeof(RqResult), "a82"),
            new KeyValuePair<Type, String>(typeof(RqSdResult), "a83"),
            new KeyValuePair<Type, String>(typeof(RqSdResultCollection), "a84"),
            new KeyValuePair<Type, String>(typeof(RqAnalysisSetting), "a85"),
            new KeyValuePair<Type, String>(typeof(ViewState), "a86"),
            new KeyValuePair<Type, String>(typeof(AqReportAssayCollection), "a87"),
            new KeyValuePair<Type, String>(typeof(AqReportAssayItem), "a88"),
            new KeyValuePair<Type, String>(typeof(ExperReportInfo), "a89"),
            new KeyValuePair<Type, String>(typeof(ReportPrintSetting), "a90"),
            new KeyValuePair<Type, String>(typeof(MeltPeakInfo), "a91"),
            new KeyValuePair<Type, String>(typeof(MeltAssayResult), "a92"),
            new KeyValuePair<Type, String>(typeof(MeltAssayResultCollection), "a93"),
            new KeyValuePair<Type, String>(typeof(AssayTask), "a94"),
            new KeyValuePair<Type, String>(typeof(AssayTaskCollection), "a95"),
            new KeyValuePair<Type, String>(typeof(StandardCurveSetting), "a96"),
            new KeyValuePair<Type, String>(typeof(ImportedStdCurveSetting), "a97"),
            new KeyValuePair<Type, String>(typeof(DiscardModels.ImportedStdCurveCollection), "a98"),
            new KeyValuePair<Type, String>(typeof(DiscardModels.ImportedStdCurveItem), "a99"),
            new KeyValuePair<Type, String>(typeof(DiscardModels.ImportedStdCurveUsedCollection), "aa1"),
            new KeyValuePair<Type, String>(typeof(DiscardModels.ImportedStdCurveUsedItem), "aa2"),
            new KeyValuePair<Type, String>(typeof(QcRule), "aa3"),
            new KeyValuePair<Type, String>(typeof(QcRuleCollection), "aa4"),
            new KeyValuePair<Type, String>(typeof(QcSetting), "aa5"),
            new KeyValuePair<Type, String>(typeof(ImportedStdCurveItem), "aa6"),
            new KeyValuePair<Type, String>(typeof(ImportedStdCurveCollection), "aa7"),
            new KeyValuePair<Type, String>(typeof(ImportedStdCurveAssay), "aa8"),
            new KeyValuePair<Type, String>(typeof(ImportedStdCurveAssayCollection), "aa9"),
            new KeyValuePair<Type, String>(typeof(ImportedStdCurveUsedAssay), "ab1"),
            new KeyValuePair<Type, String>(typeof(ImportedStdCurveUsedAssayCollection), "ab2"),
            new KeyValuePair<Type, String>(typeof(GeneStudyInfo), "ab3"),
            new KeyValuePair<Type, String>(typeof(StudyExperiment), "ab4"),
            new KeyValuePair<Type, String>(typeof(StudyExperimentCollection), "ab5"),
            new KeyValuePair<Type, String>(typeof(MeltAssayAnalysisSetting), "ab6"),
            new KeyValuePair<Type, String>(typeof(MeltAssayAnalysisSettingCollection), "ab7"),
            new KeyValuePair<Type, String>(typeof(NegativeJudgementSetting), "ab8"),
            new KeyValuePair<Type, String>(typeof(AnalysisSetting2), "ab9"),
            new KeyValuePair<Type, String>(typeof(RuntimeInfo), "ac1"),
            new KeyValuePair<Type, String>(typeof(CoverState), "ac2"),

            new KeyValuePair<Type, String>(typeof(HRMAnalysisSetting), "ad1"),
            new KeyValuePair<Type, String>(typeof(HRMAssayAnalysisSettingCollection), "ad2"),
            new KeyValuePair<Type, String>(typeof(HRMAssayAnalysisSetting), "ad3"),
            new KeyValuePair<Type, String>(typeof(HRMAssayResult), "ad4"),
            new KeyValuePair<Type, String>(typeof(HRMAssayResultCollection), "ad5"),
            new KeyValuePair<Type, String>(typeof(HRMResult), "ad6"),
            new KeyValuePair<Type, String>(typeof(HRMWcResult), "ad7"),
            new KeyValuePair<Type, String>(typeof(HRMWcResultCollection), "ad8"),
            new KeyValuePair<Type, String>(typeof(ScanedIntensitiesInfo), "ae1"),
            new KeyValuePair<Type, String>(typeof(ScanedIntensitiesInfoCollection), "ae2"),
            new KeyValuePair<Type, String>(typeof(GainSetting), "ae3")
        };

        // 已丢弃不要的模型类型名称。
        private readonly IList<String> _discardModelTypeNames = new List<String>();

        public MySerializationBinder()
        {
            // The name a58 has no entry in ModelTypes; FindTypeByName maps it to the empty
            // DiscardModel, so binding that name succeeds instead of throwing. A name in this list
            // can only be read, never written, because BindToName looks only at ModelTypes.
            _discardModelTypeNames.Add("a58");
        }

        // 登记类型。
        public void RegistryType(Type type, String name)
        {
            // The check uses IsAssignableFrom on the Type itself, so a type passes if it or any
            // base type implements ISerializable.
            if (!typeof(ISerializable).IsAssignableFrom(type))
            {
                throw new Exception(String.Format("类型（{0}）没有实现ISerializable接口。", type));
            }
            // A single pass over the table rejects a clash on either the type or the name, so
            // entries added here keep the mapping one-to-one in both directions.
            foreach (var k in ModelTypes)
            {
                if (k.Key == type)
                {
                    throw new Exception(String.Format("类型（{0}）已存在。", type));
                }
                if (k.Value == name)
                {
                    throw new Exception(String.Format("类型名称（{0}）已存在。", name));
                }
            }
            // The entry goes at the end of this instance's table only, so it is found after all
            // the built-in entries, and other MySerializationBinder instances keep just the
            // built-in list.
            ModelTypes.Add(new KeyValuePair<Type, String>(type, name));
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Doubles and double arrays from mscorlib skip the table: a type name such as
            // System.Double[] starts with System.Double and is resolved by Type.GetType. Any other
            // mscorlib type falls through to the assembly check below and throws.
            if (assemblyName.StartsWith("mscorlib") && typeName.StartsWith("System.Double"))
            {
                return Type.GetType(typeName);
            }
            // Every other type must carry the assembly name and prefix that BindToName writes; a
            // stream written without this binder, using real assembly names, is rejected here.
            if (assemblyName != "PCR")
            {
                throw new Exception("invalid assemblyName : " + assemblyName);
            }
            if (!typeName.StartsWith("bm."))
            {
                throw new Exception("invalid type : " + typeName);
            }
            // Strips the three-character prefix; for example, bm.a16 becomes a16, which
            // FindTypeByName resolves to Experiment.
            return FindTypeByName(typeName.Substring(3));
        }

        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            // Runs for each type being serialized; for Experiment it gives assembly PCR and type
            // name bm.a16. FindNameByType throws for an unregistered type, so no name is written
            // that BindToType could not resolve.
            assemblyName = "PCR";
            typeName = "bm." + FindNameByType(serializedType);
        }

        // 根据名称查找类型。由MySerializationBinder::BindToType调用。
        public Type FindTypeByName(String name)
        {
            // Registered names are searched first, in table order, so a name found both here and
            // in the discard list resolves to its registered type.
            foreach (var k in ModelTypes)
            {
                if (k.Value == name)
                {
                    return k.Key;
                }
            }
            if (_discardModelTypeNames.Contains(name))
            {
                // Every discarded name maps to this one empty DiscardModel type.
                return typeof(DiscardModel);
            }
            // A name that is neither registered nor discarded, such as a11, ends up here and the
            // exception propagates out of BindToType.
            throw new Exception(String.Format("类型名称（{0}）没有注册。", name));
        }

        // FindTypeByName的反方法。
        public String FindNameByType(Type type)
        {
            foreach (var k in ModelTypes)
            {
                // Types are compared for equality, so only the exact type matches; a subclass of a
                // registered type is not found and throws below.
                if (k.Key == type)
                {
                    return k.Value;
                }
            }
            throw new Exception(String.Format("类型（{0}）没有注册。", type));
        }

        // 检查该类型是否已经登记，供序列化时调用。
        public bool ContainType(Type type)
        {
            // Uses the same exact-type comparison as FindNameByType, but returns false instead of
            // throwing for an unregistered type.
            return ModelTypes.Any(x => x.Key == type);
        }

        // 检查
        [Conditional("DEBUG")]
        private void CheckModelTypes()
        {
            // Each pair of entries is compared once, since j starts after i, so a duplicate type
            // or name anywhere in the table throws. Calls to this method are compiled only when
            // DEBUG is defined, because of the Conditional attribute.
            for (var i = 0; i < ModelTypes.Count; ++i)
            {
                var a = ModelTypes[i];
                for (var j = i + 1; j < ModelTypes.Count; ++j)
                {
                    var b = ModelTypes[j];
#pragma warning disable 252,253
                    if (b.Key == a.Key)
                    {
                        throw new Exception(String.Format("类型（{0}）已存在。", a.Key));
                    }
                    if (b.Value == a.Value)
                    {
                        throw new Exception(String.Format("类型名称（{0}）已存在。", a.Value));
                    }
#pragma warning restore 252,253
                }
                // Types whose full name starts with System are exempt from the interface check;
                // this covers the Object, String and Color entries at the top of the table.
                if ((a.Key.FullName.StartsWith("System") == false) && (a.Key is ISerializable == false))
                {
                    throw new Exception(String.Format("类型（{0}）没有实现ISerializable接口。", a.Key));
                }
            }
        }
    }
}
