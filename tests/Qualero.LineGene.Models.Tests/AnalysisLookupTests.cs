/*
 * Tests the lookup and clearing helpers on an analysed experiment built by
 * TestExperiments.CreateAnalysed. They cover finding well and sample Ct results by assay, finding
 * analysis settings by assay and experiment type, finding results and report items by their keys,
 * and clearing each kind of result. The last test writes a MeltAssayResult in the first schema
 * through a serialization surrogate and checks that the regular reader loads it with the peak
 * threshold set to -1.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 分析设置与结果的查找和清除。
    /// </summary>
    public class AnalysisLookupTests
    {
        [Fact]
        public void AnalysedExperimentFindsResultsOfItsAssaysAndWells()
        {
            // The assertions expect detector 0's first assay to cover wells 0 to 2 on channel 0,
            // and detector 1's first assay to cover well 3.
            var exp = TestExperiments.CreateAnalysed();
            var a1 = exp.Detectors[0].Assays[0];
            var b1 = exp.Detectors[1].Assays[0];

            var a1Results = exp.GetCtWcResults(a1).ToList();
            Assert.Equal(new short[] { 0, 1, 2 }, a1Results.Select(x => x.WellIndex));
            Assert.All(a1Results, x => Assert.Equal(0, x.ChannelIndex));
            Assert.Equal(new short[] { 3 }, exp.GetCtWcResults(b1).Select(x => x.WellIndex));

            // Wells 1 and 2 resolve to sample results with mean Ct 20.5 and 22. The b1 well and
            // the unknown well 4 have none.
            Assert.Equal(20.5, exp.GetCtScResult(a1Results[1]).CtMean);
            Assert.Equal(22, exp.GetCtScResult(a1Results[2]).CtMean);
            Assert.Null(exp.GetCtScResult(exp.GetCtWcResults(b1).First()));
            Assert.Null(exp.GetCtScResult(new CtWcResult { WellIndex = 4, ChannelIndex = 0 }));
            // Looking up the standard at quantity 1e3 returns the same object as well 2's sample
            // result. No standard exists at 1e4 or for b1.
            Assert.Same(exp.GetCtScResult(a1Results[2]), exp.GetStandardCtScResult(a1, 1e3));
            Assert.Null(exp.GetStandardCtScResult(a1, 1e4));
            Assert.Null(exp.GetStandardCtScResult(b1, 1e3));
        }

        [Fact]
        public void WcResultIsFoundOrCreatedAndCtResultsAreCleared()
        {
            var result = TestExperiments.CreateAnalysed().Analysis.Result;
            // Well index 96 lies beyond a 96-well plate's indexes 0 to 95, and this result is
            // placed in ExWcResults.
            var ex = new CtWcResult { WellIndex = 96, ChannelIndex = 0, Ct = 30 };
            result.ExWcResults.Add(ex);

            // In the fixture, well 0 on channel 0 has a Ct of 20.
            Assert.Equal(20, result.GetWcResult(0, 0).Ct);
            // GetWcResult also searches ExWcResults, and it returns the added instance itself.
            Assert.Same(ex, result.GetWcResult(96, 0));
            var count = result.WcResults.Count;
            // A missing well/channel pair is created and added to WcResults. The next call returns
            // that same object instead of adding another.
            var created = result.GetWcResult(50, 3);
            Assert.Equal(count + 1, result.WcResults.Count);
            Assert.Same(created, result.GetWcResult(50, 3));

            // Expected to empty the four Ct result lists while leaving the melt results in place.
            result.ClearCtResult();

            Assert.Empty(result.WcResults);
            Assert.Empty(result.ExWcResults);
            Assert.Empty(result.ScResults);
            Assert.Empty(result.StandardResults);
            Assert.NotEmpty(result.MeltResult.AssayResults);
        }

        [Fact]
        public void SettingCollectionsFindTheSettingOfAnAssay()
        {
            var exp = TestExperiments.CreateAnalysed();
            var setting = exp.Analysis.Setting;
            var a2 = exp.Detectors[0].Assays[1];
            var b1 = exp.Detectors[1].Assays[0];
            // This detector is not part of the experiment, so none of the setting collections has
            // an entry for its assay.
            var stranger = new Detector { Name = "D9" };
            stranger.Assays.Add(new Assay { Name = "X", Dye = exp.Dyes[0] });

            Assert.Same(a2, setting.CtSetting.AssaySettings.Find(a2, ExperimentType.Absolute).Assay);
            Assert.Same(a2, setting.MeltSetting.AssaySettings.Find(a2, ExperimentType.Absolute).Assay);
            Assert.Same(b1, setting.HRMSetting.HRMAssaySettings.Find(b1).Assay);
            Assert.Null(setting.CtSetting.AssaySettings.Find(stranger.Assays[0], ExperimentType.Absolute));
            Assert.Null(setting.MeltSetting.AssaySettings.Find(stranger.Assays[0], ExperimentType.Snp));
            Assert.Null(setting.HRMSetting.HRMAssaySettings.Find(stranger.Assays[0]));

            // 同一检测器同一通道的两个体系：SNP 按体系名区分，其他实验类型拒绝
            var snpAssay = new Assay { Name = "A2-snp", Dye = exp.Dyes[1] };
            exp.Detectors[0].Assays.Add(snpAssay);
            setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting { Assay = snpAssay });
            setting.MeltSetting.AssaySettings.Add(new MeltAssayAnalysisSetting(snpAssay));
            Assert.Same(snpAssay, setting.CtSetting.AssaySettings.Find(snpAssay, ExperimentType.Snp).Assay);
            Assert.Same(snpAssay, setting.MeltSetting.AssaySettings.Find(snpAssay, ExperimentType.Snp).Assay);
            // Each lookup reports the ambiguity with its own exception type, ApplicationException
            // for Ct and Exception for melt. Assert.Throws requires the exact type.
            Assert.Throws<ApplicationException>(() => setting.CtSetting.AssaySettings.Find(a2, ExperimentType.Relative));
            Assert.Throws<Exception>(() => setting.MeltSetting.AssaySettings.Find(a2, ExperimentType.Absolute));

            // D2 is an endogenous control in the fixture's RqSetting, while a newly built
            // RqAnalysisSetting has none.
            Assert.True(setting.RqSetting.IsEndogenousControl("D2"));
            Assert.False(setting.RqSetting.IsEndogenousControl("D1"));
            Assert.False(new RqAnalysisSetting().IsEndogenousControl("D2"));
            // D1's SNP setting has an X Ct threshold of 0.2. D2 has no SNP setting, and
            // FindSetting is expected to throw for it.
            Assert.Equal(0.2, setting.SnpSetting.FindSetting("D1").XCtThreshold);
            Assert.Throws<InvalidOperationException>(() => setting.SnpSetting.FindSetting("D2"));
        }

        [Fact]
        public void ResultCollectionsFindByTheirKeys()
        {
            var exp = TestExperiments.CreateAnalysed();
            var result = exp.Analysis.Result;
            var a1 = exp.Detectors[0].Assays[0];
            var a2 = exp.Detectors[0].Assays[1];

            // S1 with a1 gives a mean Ct of 20.5, and S2 has no sample result.
            Assert.Equal(20.5, result.ScResults.Find("S1", a1).CtMean);
            Assert.Null(result.ScResults.Find("S2", a1));
            // Passing the task type Standard is rejected with NotSupportedException, and a
            // Negative task finds nothing for S1.
            Assert.Throws<NotSupportedException>(() => result.ScResults.Find("S1", a1, AssayTaskType.Standard));
            Assert.Null(result.ScResults.Find("S1", new AssayTask { TaskType = AssayTaskType.Negative }));
            // a1's standard result has Slop -3.3, and a2 has no standard result.
            Assert.Equal(-3.3, result.StandardResults.Find(a1).Slop);
            Assert.Null(result.StandardResults.Find(a2));
            // Melt and HRM results are keyed by detector name and channel index.
            Assert.NotNull(result.MeltResult.AssayResults.Find("D1", 0));
            Assert.Null(result.MeltResult.AssayResults.Find("D1", 1));
            Assert.NotNull(result.HRMResult.AssayResults.Find("D1", 0));
            Assert.Null(result.HRMResult.AssayResults.Find("D2", 0));

            // The report item for sample S1 and detector D1 is marked printed, and asking for
            // channel 1 finds none.
            var item = exp.Report.Items.Find("S1", "D1");
            Assert.True(item.IsPrinted);
            Assert.Null(exp.Report.Items.Find("S1", "D1", 1));
            // AqAssays are looked up by index. Index 0 holds detect result 1e4, and index 1 is
            // absent.
            Assert.Equal(1e4, item.AqAssays.Find(0).DetectResult);
            Assert.Null(item.AqAssays.Find(1));
        }

        [Fact]
        public void ClearEmptiesEachKindOfResult()
        {
            var exp = TestExperiments.CreateAnalysed();
            var result = exp.Analysis.Result;
            // HasRqResult is true for the fixture's first result and false for a newly built one.
            Assert.True(result.RqResult.SdResults[0].HasRqResult());
            Assert.False(new RqSdResult("S2", "D1").HasRqResult());

            result.MeltResult.Clear();
            result.HRMResult.Clear();
            result.SnpResult.Clear();
            result.RqResult.Clear();

            Assert.Empty(result.MeltResult.AssayResults);
            Assert.Empty(result.HRMResult.AssayResults);
            Assert.Empty(result.SnpResult.WdResults);
            Assert.Empty(result.RqResult.SdResults);

            var stdCurve = exp.Analysis.Setting.StdCurveSetting;
            stdCurve.ImportedSetting.ExperimentName = "old";
            // Clearing the imported setting resets its experiment name to null.
            stdCurve.ClearImportedSetting();
            Assert.Null(stdCurve.ImportedSetting.ExperimentName);
        }

        [Fact]
        public void MeltResultSavedInTheFirstFormLoadsWithTheThresholdUnset()
        {
            var melt = new MeltAssayResult("D1", 0);
            var stream = new MemoryStream();
            var schemaOne = new SurrogateSelector();
            // The surrogate replaces MeltAssayResult's own GetObjectData for this formatter only,
            // so the stream carries just the first-schema fields.
            schemaOne.AddSurrogate(typeof(MeltAssayResult), new StreamingContext(StreamingContextStates.All), new SchemaOneMeltResult());
            // Uses the same binder as the reading side, so the written type names pass it.
            new BinaryFormatter { Binder = SerializationHelper.Binder, SurrogateSelector = schemaOne }.Serialize(stream, melt);
            stream.Position = 0;

            // Read back with the regular formatter and no surrogate, so MeltAssayResult's own
            // deserialization constructor handles the old layout.
            var loaded = (MeltAssayResult)SerializationHelper.CreateFormatter(typeof(MeltAssayResult)).Deserialize(stream);

            Assert.True(loaded.AreEqual(melt));
            // -1 is the value expected for a threshold that schema 1 does not carry.
            Assert.Equal(-1, loaded.PeakThreshold);
        }

        /// <summary>
        /// 以第1版格式（无峰阈值字段）写出 MeltAssayResult
        /// </summary>
        private class SchemaOneMeltResult : ISerializationSurrogate
        {
            /// <summary>
            /// Writes only schema 1, the detector name, the channel index and the well results,
            /// leaving out the peak threshold.
            /// </summary>
            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                var melt = (MeltAssayResult)obj;
                info.AddValue("schema", 1);
                info.AddValue("DetectorName", melt.DetectorName);
                info.AddValue("ChannelIndex", melt.ChannelIndex);
                info.AddValue("WcResults", melt.WcResults);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                // The test only writes through this surrogate, and reading through it is rejected.
                throw new NotSupportedException();
            }
        }
    }
}
