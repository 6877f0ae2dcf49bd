/*
 * Tests that the run state and the raw data kept for each stage decide which results an experiment
 * reports as available. They also check that experiments made for measurement need an exact raw
 * point count, and that a fluorescence curve limited to chosen stages reads and writes the
 * experiment's raw points. Each test starts from a new TestExperiments.Create experiment and fills
 * RawData with TestExperiments.AddRawData, so every point value follows that helper's pattern.
 */
using System.Collections.Generic;
using System.Linq;
using Qualero.LineGene.Commons;
using Qualero.LineGene.Models;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 运行状态与结果可用性。
    /// </summary>
    public class RunStateTests
    {
        [Fact]
        public void RawDataPerStageDecidesWhichResultsCanBeAnalysed()
        {
            // Stage 0 gets 40 points, stage 1 gets one point fewer than
            // AppConsts.MinSamplingPointCount and stage 2 gets exactly that minimum, which puts
            // stage 1 just below the threshold and stage 2 just on it.
            var exp = TestExperiments.Create();
            TestExperiments.AddRawData(exp, 0, 40);
            TestExperiments.AddRawData(exp, 1, AppConsts.MinSamplingPointCount - 1);
            TestExperiments.AddRawData(exp, 2, AppConsts.MinSamplingPointCount);

            // Stage 2 already has enough points, but while the run is not completed the test
            // expects no result and no analysable melt stage.
            Assert.False(exp.HasResult());
            Assert.Empty(exp.GetCanAnalyzedMeltStageIndexes());

            // Once the run is marked completed, stage 2 at the minimum yields a melt result. Stage
            // 1, one point short, still yields no quantification result.
            exp.RunState = RunStatus.Completed;
            Assert.False(exp.HasQuanResult());
            Assert.True(exp.HasMeltResult());
            Assert.Equal(new short[] { 2 }, exp.GetCanAnalyzedMeltStageIndexes());
            Assert.True(exp.HasResult());
            Assert.True(exp.CanAnalyze());

            // One more point lifts stage 1 to exactly MinSamplingPointCount, which is enough for a
            // quantification result.
            TestExperiments.AddRawData(exp, 1, 1);
            Assert.True(exp.HasQuanResult());

            // A setting is assigned first, so the later null check shows that ClearRunAndResult
            // removes it rather than it never having been set.
            exp.Analysis.Setting = new AnalysisSetting();
            exp.ClearRunAndResult();
            Assert.Equal(RunStatus.NotRun, exp.RunState);
            Assert.Empty(exp.RawData);
            Assert.Null(exp.Analysis.Setting);
            Assert.False(exp.CanAnalyze());
        }

        [Fact]
        public void MeasurementExperimentsNeedTheirPointCounts()
        {
            // Each measurement purpose is paired with the number of stage 1 raw points that it
            // needs before a result exists.
            var counts = new Dictionary<string, int>
            {
                { ExperimentPurpose.ReferenceGainMeasurement, 21 },
                { ExperimentPurpose.BaselineMeasurement, 78 },
                { ExperimentPurpose.CrosstalkCorrectionParameterMeasurement, 63 },
                { ExperimentPurpose.CrosstalkGainParameterMeasurement, 60 },
            };
            foreach (var purpose in counts)
            {
                var exp = TestExperiments.Create();
                exp.Properties.Purpose = purpose.Key;
                Assert.False(exp.IsNormalExperiment());
                // Adding the count minus one and then one more point tests the exact boundary. For
                // example, reference gain gives no result at 20 points and a result at 21.
                TestExperiments.AddRawData(exp, 1, purpose.Value - 1);
                Assert.False(exp.HasResult());
                TestExperiments.AddRawData(exp, 1, 1);
                Assert.True(exp.HasResult(), purpose.Key);
            }
            var crosstalk = TestExperiments.Create();
            crosstalk.Properties.Purpose = ExperimentPurpose.CrosstalkGainParameterMeasurement;
            Assert.True(crosstalk.IsCrosstalkMeasurement());
        }

        [Fact]
        public void FlrCurveOfACallersSubclassReadsTheRawDataOfItsStages()
        {
            // Stage 1 gets 5 points and stage 2 gets 3. The curve uses stage 1 only, for channel 0
            // and well 1.
            var exp = TestExperiments.Create();
            TestExperiments.AddRawData(exp, 1, 5);
            TestExperiments.AddRawData(exp, 2, 3);
            var curve = new RawCurve(exp, new[] { 1 }) { Channel = 0, Well = 1 };

            Assert.Equal(5, curve.Count());
            var points = curve.Points();
            // For point i, AddRawData puts i + 1 at Intensities[0][1], so the five stage 1 points
            // read 1 to 5.
            Assert.Equal(new double[] { 1, 2, 3, 4, 5 }, points.Select(x => x.Y));
            // The test expects that writing Y on the fifth point changes the stored raw intensity,
            // so the points write through to RawData.
            points[4].Y = 9;
            Assert.Equal(9, exp.RawData[4].Intensities[0][1]);
            // With no stage list, the curve covers the points of both stages: 5 + 3 = 8.
            Assert.Equal(8, new RawCurve(exp, null).Count());
        }

        /// <summary>
        /// Test-only subclass that passes the caller's stage list to GenericFlrCurve with the raw
        /// fluorescence target.
        /// </summary>
        private class RawCurve : GenericFlrCurve
        {
            public RawCurve(Experiment experiment, int[] usedStages)
                : base(experiment, usedStages, FlrCurveInOutTarget.RawFlr)
            {
            }
        }
    }
}
