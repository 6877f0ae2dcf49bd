/*
 * Checks that an experiment built by TestExperiments answers its queries about plate, channels,
 * assays and tasks, and how its properties and calibration hold settings. Sampling channels grow
 * with a passive reference dye or a crosstalk purpose. The reference sample id moves into the RQ
 * analysis setting once an analysis exists. AssociateRelatedObjects re-links a deep copy to its
 * own objects. DetectorTask keeps its assay tasks in channel order and within one detector. Each
 * test builds its own experiment, so no state is shared between tests.
 */
using System.Linq;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 建立实验及其查询。
    /// </summary>
    public class ExperimentSetupTests
    {
        [Fact]
        public void SetUpExperimentAnswersItsQueries()
        {
            // The fixture has detector D1 with two assays and detector D2 with one, so a1, a2 and
            // b1 are every assay on the plate.
            var exp = TestExperiments.Create();
            var a1 = exp.Detectors[0].Assays[0];
            var a2 = exp.Detectors[0].Assays[1];
            var b1 = exp.Detectors[1].Assays[0];

            Assert.Equal(96, exp.GetWellCount());
            Assert.Equal(4, exp.GetValidChannelCount());
            // Used assays come back in detector order, then assay order within each detector.
            Assert.Equal(new[] { a1, a2, b1 }, exp.GetPlateUsedAssays());
            Assert.Equal(new[] { exp.Dyes[0], exp.Dyes[1] }, exp.GetPlateUsedDyes());
            Assert.Equal(new byte[] { 1, 2 }, exp.GetPlateUsedChannels());
            // With no passive reference dye and the default purpose, the sampling channels equal
            // the plate's used channels.
            Assert.Equal(new byte[] { 1, 2 }, exp.GetSamplingChannels());
            // GetAssay takes a well index and a channel index: well 0 holds A2 in channel 1, and
            // well 3 holds B1 in channel 0.
            Assert.Same(a2, exp.GetAssay(0, 1));
            Assert.Same(b1, exp.GetAssay(3, 0));
            // A well with no task in that channel gives null, not an exception.
            Assert.Null(exp.GetAssay(5, 0));
            // Well 2 is a standard at 1e3 in channel 0, and it has no task in channel 1.
            Assert.Equal(AssayTaskType.Standard, exp.GetAssayTask(2, 0).TaskType);
            Assert.Equal(1e3, exp.GetAssayTask(2, 0).KnownConcentration);
            Assert.Null(exp.GetAssayTask(2, 1));
            // Well tasks point at the experiment's own Detector instance, not at an equal copy.
            Assert.Same(exp.Detectors[0], exp.Plate.Wells[0].Tasks[0].Detector);
            Assert.Equal(16, new Experiment(ExperimentType.Absolute, 2, PlateType.Pt16).GetWellCount());
        }

        [Fact]
        public void SamplingChannelsAddPassiveReferenceOrAllChannelsForCrosstalkMeasurement()
        {
            var exp = TestExperiments.Create();
            exp.Properties.PassiveReferenceDyeName = "ROX";
            // Naming a passive reference dye adds its channel: the sampling channels go from {1,
            // 2} to {1, 2, 4}.
            Assert.Equal(new byte[] { 1, 2, 4 }, exp.GetSamplingChannels());

            exp.Properties.Purpose = ExperimentPurpose.CrosstalkCorrectionParameterMeasurement;
            // The crosstalk measurement purpose samples all four channels, whatever the plate
            // uses.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, exp.GetSamplingChannels());
        }

        [Fact]
        public void ReferenceSampleIsKeptInPropertiesUntilTheRqAnalysisHasIt()
        {
            // A relative experiment without an analysis has nowhere else to keep the id, so it
            // lives in the property bag under "ReferenceSampleId".
            var exp = TestExperiments.Create(ExperimentType.Relative);
            exp.SetReferenceSampleId("S2");
            Assert.Equal("S2", exp.GetReferenceSampleId());
            Assert.Equal("S2", exp.Properties.Properties.Get("ReferenceSampleId"));

            var analysed = TestExperiments.CreateAnalysed(ExperimentType.Relative);
            // Once an analysis exists, the id goes to RqSetting and the property key stays unset.
            analysed.SetReferenceSampleId("S2");
            Assert.Equal("S2", analysed.Analysis.Setting.RqSetting.ReferenceSampleId);
            Assert.Null(analysed.Properties.Properties.Get("ReferenceSampleId"));
        }

        [Fact]
        public void ArchivedFlagAndAutoGainLiveInPropertiesAndCalibration()
        {
            var exp = TestExperiments.Create();
            Assert.False(exp.IsArchivedExperiment());
            // The flag is read from the property text, so it is stored as true.ToString().
            exp.Properties.Properties.Set("IsArchived", true.ToString());
            Assert.True(exp.IsArchivedExperiment());

            exp.AutoGainTargetIntensities = new double[] { 1000, 2000 };
            exp.AutoGainWellIndexes = new short[] { 0, 3 };
            // Assert.Same shows that the setter stores the caller's array in Calibration.Gain
            // itself.
            Assert.Same(exp.AutoGainTargetIntensities, exp.Calibration.Gain.AutoGainTargetIntensities);
            Assert.Equal(new short[] { 0, 3 }, exp.Calibration.Gain.AutoGainWellIndexes);
        }

        [Fact]
        public void AssociateRelatedObjectsLinksACopyToItsOwnDetectorsAndDyes()
        {
            var exp = TestExperiments.Create();
            var copy = exp.DeepClone();

            // Without this call, the clone's tasks and assays could still point at the source
            // experiment's objects; the last assert checks that none of them do.
            Experiment.AssociateRelatedObjects(copy);

            var copyAssays = copy.Detectors.SelectMany(x => x.Assays).ToList();
            Assert.All(copy.Plate.Wells.SelectMany(w => w.FindAssayTasks(t => true)), t => Assert.Contains(t.Assay, copyAssays));
            Assert.All(copyAssays, a => Assert.Contains(a.Dye, copy.Dyes));
            Assert.DoesNotContain(exp.Detectors[0].Assays[0], copyAssays);
        }

        [Fact]
        public void AssayTasksOfADetectorTaskStayInChannelOrderAndOneDetector()
        {
            var exp = TestExperiments.Create();
            var d1 = exp.Detectors[0];
            var task = new DetectorTask();
            task.AddAssayTask(d1.Assays[1], AssayTaskType.Unknown);
            task.AddAssayTask(d1.Assays[0], AssayTaskType.Unknown);

            // A2 is added before A1, yet UsedChannels comes out as [0, 1], sorted by channel and
            // not by insertion order.
            Assert.Equal(new byte[] { 0, 1 }, task.UsedChannels);
            // An assay from another detector is refused with an exception.
            Assert.Throws<System.Exception>(() => task.AddAssayTask(exp.Detectors[1].Assays[0], AssayTaskType.Unknown));

            // 读回而尚未关联体系的任务，以及尚未选定染料的体系，都可再加入有染料的体系
            var vicOnly = new DetectorTask();
            vicOnly.AddAssayTask(d1.Assays[1], AssayTaskType.Unknown);
            // The task goes through a serialization round trip, then takes another D1 assay.
            var loaded = SerializationHelper.DeepClone(vicOnly);
            loaded.AddAssayTask(d1.Assays[0], AssayTaskType.Unknown);
            Assert.Equal(2, loaded.AssayTasks.Count);
            // The draft detector mixes an assay with no dye and one with a dye; adding the whole
            // detector creates one task per assay.
            var draft = new Detector { Name = "D3" };
            draft.Assays.Add(new Assay { Name = "C1" });
            draft.Assays.Add(new Assay { Name = "C2", Dye = exp.Dyes[0] });
            var draftTask = new DetectorTask();
            draftTask.AddAssayTask(draft, AssayTaskType.Unknown);
            Assert.Equal(2, draftTask.AssayTasks.Count);
        }
    }
}
