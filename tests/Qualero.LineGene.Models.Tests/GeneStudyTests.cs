/*
 * Builds StudyExperiment summaries from analysed relative experiments and checks what they keep:
 * name, file path, run date text, unknown wells, detectors, dyes and samples. The study's Ct
 * setting drops per-well settings, while the source experiment keeps its own. A study saved in a
 * GeneStudyInfo model file loads back equal, with the same counts and with its tasks linked to the
 * loaded detectors. Any experiment that is not an analysed relative one is rejected, and a merged
 * study re-links its assays, dyes and tasks through AssociateRelatedObjects.
 */
using System;
using System.Linq;
using Qualero.LineGene.Models;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 基因研究（相对定量实验的汇总）。
    /// </summary>
    public class GeneStudyTests
    {
        [Fact]
        public void StudyOfARelativeExperimentKeepsItsUnknownWellsAndSavesWithItsCounts()
        {
            var exp = TestExperiments.CreateAnalysedRelative();

            StudyExperiment study = null;
            // The run date text depends on the UI language, so the study is built under en-US to
            // get a fixed format.
            UiLanguage.Run("en-US", () => study = new StudyExperiment(exp, "/data/exp.pcr"));

            Assert.Equal("Test", study.ExperimentName);
            Assert.Equal("/data/exp.pcr", study.FilePath);
            Assert.Equal("2026/01/02 03:04", study.RunDate);
            // Only wells 0, 1 and 3 are kept; well 2 is left out.
            Assert.Equal(new[] { 0, 1, 3 }, study.Wells.Select(x => x.WellIndex));
            Assert.Equal(new[] { "D1", "D2" }, study.Detectors.Select(x => x.Name));
            Assert.Equal(new[] { "FAM" }, study.Dyes.Select(x => x.Name));
            Assert.Equal(new[] { "S1", "S2" }, study.Samples.Select(x => x.SampleId));
            Assert.Equal(2, study.DetectorCount);
            Assert.Equal(2, study.SampleCount);
            // The study's Ct setting has no WellSettings for any assay, while the source's setting
            // still has them, so the study works on its own copy.
            Assert.All(study.CtSetting.AssaySettings, x => Assert.Null(x.WellSettings));
            Assert.NotNull(exp.Analysis.Setting.CtSetting.AssaySettings[0].WellSettings);
            Assert.True(study.DeepClone().AreEqual(study));

            var info = new GeneStudyInfo { StudyName = "Liver" };
            info.Experiments.Add(study);
            var path = TestExperiments.TempPath("liver.study");
            // Save, then load from a new model file object, so the study is checked after a real
            // round trip through the file.
            ModelFileHelper.CreateModelFile<GeneStudyInfo>(path).Save(info);
            var loaded = ModelFileHelper.CreateModelFile<GeneStudyInfo>(path).Load().Experiments.Single();

            Assert.True(loaded.AreEqual(study));
            Assert.Equal(2, loaded.DetectorCount);
            Assert.Equal(2, loaded.SampleCount);
            // After loading, each task's Detector must be one of the loaded study's detectors, not
            // a detached copy.
            Assert.All(loaded.Wells.SelectMany(w => w.FindAssayTasks(t => true)), t => Assert.Contains(t.Detector, loaded.Detectors));
        }

        [Fact]
        public void OnlyAnAnalysedRelativeExperimentMakesAStudy()
        {
            // An analysed absolute experiment fails with the message "Invalid experiment."; an
            // unanalysed relative one, or one whose Analysis.Setting is null, also throws.
            Assert.Equal("Invalid experiment.", Assert.Throws<Exception>(() => new StudyExperiment(TestExperiments.CreateAnalysed(), "a.pcr")).Message);
            Assert.Throws<Exception>(() => new StudyExperiment(TestExperiments.Create(ExperimentType.Relative), "a.pcr"));
            var unanalysed = TestExperiments.CreateAnalysedRelative();
            unanalysed.Analysis.Setting = null;
            Assert.Throws<Exception>(() => new StudyExperiment(unanalysed, "a.pcr"));

            var notStarted = TestExperiments.CreateAnalysedRelative();
            // A start time of DateTime.MinValue stands for "not started", and the run date becomes
            // "unknown".
            notStarted.RunInfo.StartTime = DateTime.MinValue;
            Assert.Equal("unknown", new StudyExperiment(notStarted, "a.pcr").RunDate);
        }

        [Fact]
        public void MergedStudyLinksAssaysDyesAndTasks()
        {
            // The experiment is cloned so that clearing dyes below leaves the fixture untouched.
            var exp = TestExperiments.CreateAnalysedRelative().DeepClone();
            var merged = new MergedStudyExperiment();
            merged.Dyes.Add(exp.Dyes);
            merged.Detectors.Add(exp.Detectors);
            merged.Wells.Add(exp.Plate.Wells[0].DeepClone());
            merged.Wells.Add(exp.Plate.Wells[3].DeepClone());
            foreach (var assay in merged.Detectors.SelectMany(x => x.Assays))
            {
                // Every assay's dye is cleared, so AssociateRelatedObjects must restore each one
                // from merged.Dyes.
                assay.Dye = null;
            }

            MergedStudyExperiment.AssociateRelatedObjects(merged);

            Assert.All(merged.Detectors.SelectMany(x => x.Assays), a => Assert.Contains(a.Dye, merged.Dyes));
            var tasks = merged.Wells.SelectMany(w => w.FindAssayTasks(t => true)).ToList();
            // The test expects one assay task per merged well: A1 in well 0 and B1 in well 3.
            Assert.Equal(new[] { "A1", "B1" }, tasks.Select(t => t.Assay.Name));
            Assert.All(tasks, t => Assert.Contains(t.Detector, merged.Detectors));
        }
    }
}
