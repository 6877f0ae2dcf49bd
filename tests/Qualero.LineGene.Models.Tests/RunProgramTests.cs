/*
 * Checks the run program built by TestExperiments: scan counts, step rate limits, which step is a
 * melt scan step, and the per-step ladder temperatures. UpdateFrom and serialization copy every
 * step setting and restore each step's link to its stage. AreEqual notices a change in continuous
 * scan or in a ladder temperature. The last two tests check how runs of equal temperature records
 * are merged, and how RuntimeInfo copies its values and prints them.
 */
using System.Linq;
using Qualero.LineGene.Models;
using Qualero.LineGene.Models.Serialization;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 运行程序（阶段、步骤、反射温度）、温度记录的合并和运行时信息。
    /// </summary>
    public class RunProgramTests
    {
        [Fact]
        public void ProgramWithHoldCycleAndMeltStagesAnswersItsQueries()
        {
            // 保温（95℃）、40个循环（95℃、60℃扫描）、熔解（60℃、95℃扫描）三个阶段
            var program = TestExperiments.Create().Program;
            var cycle = program.Stages[1];
            var meltScan = program.Stages[2].Steps[1];

            // Only the cycling and melt stages scan, once each.
            Assert.Equal(new[] { 0, 1, 1 }, program.Stages.Select(s => s.ScanCount));
            Assert.Equal(new[] { 0, 1 }, new[] { 0, 1 }.Select(cycle.GetScanIndex));
            // Ordinary steps allow rates from 0.1 to 4, while the melt scan step allows only 0.02
            // to 0.2.
            Assert.Equal(new[] { 4, 4, 0.2 }, new[] { program.Stages[0].Steps[0], cycle.Steps[1], meltScan }.Select(s => s.MaxRate));
            Assert.Equal(new[] { 0.1, 0.1, 0.02 }, new[] { program.Stages[0].Steps[0], cycle.Steps[1], meltScan }.Select(s => s.MinRate));
            // Only the scanning step of the melt stage counts as a melt scan step; its 60 ℃ hold
            // step does not.
            Assert.Equal(new[] { false, false, false, true }, new[] { program.Stages[0].Steps[0], cycle.Steps[1], program.Stages[2].Steps[0], meltScan }.Select(s => s.IsMeltScanStep));

            Assert.Null(meltScan.GetLadderTemp(2));
            // SetLadderTemp rounds 61.26 to 61.3 and returns true only when the stored value
            // changes. Setting 61.3 again returns false, clearing returns true, and clearing the
            // empty slot 3 returns false.
            Assert.True(meltScan.SetLadderTemp(2, 61.26));
            Assert.Equal(61.3, meltScan.GetLadderTemp(2));
            Assert.False(meltScan.SetLadderTemp(2, 61.3));
            Assert.True(meltScan.SetLadderTemp(2, null));
            Assert.Null(meltScan.GetLadderTemp(2));
            Assert.False(meltScan.SetLadderTemp(3, null));
            meltScan.SetLadderTemp(0, 58);

            var target = new RunProgram();
            // UpdateFrom copies into an empty program and sets the target's step-to-stage links.
            target.UpdateFrom(program);
            Assert.True(target.AreEqual(program));
            Assert.Equal(58, target.Stages[2].Steps[1].GetLadderTemp(0));
            Assert.Same(target.Stages[2], target.Stages[2].Steps[1].Stage);
            Assert.Equal(0.2, target.Stages[2].Steps[1].MaxRate);
            // Changing the source afterwards leaves the target at 58, so ladder values are copied
            // and not shared.
            meltScan.SetLadderTemp(0, 59);
            Assert.Equal(58, target.Stages[2].Steps[1].GetLadderTemp(0));
        }

        [Fact]
        public void CopiedAndLoadedProgramsKeepEveryStepSettingAndStageLink()
        {
            var program = TestExperiments.Create().Program;
            program.IsTubeMode = true;
            program.Stages[2].Steps[1].IsContinueScan = true;
            var loaded = SerializationHelper.DeepClone(program);

            Assert.True(loaded.AreEqual(program));
            Assert.True(loaded.IsTubeMode);
            Assert.True(loaded.Stages[2].Steps[1].IsContinueScan);
            Assert.True(program.DeepClone().Stages[2].Steps[1].IsContinueScan);
            Assert.Equal(40, loaded.Stages[1].CycleCount);
            // Deserialization must restore each step's Stage link to its own stage.
            Assert.All(loaded.Stages, s => Assert.All(s.Steps, step => Assert.Same(s, step.Stage)));
            Assert.Equal(0.02, loaded.Stages[2].Steps[1].MinRate);

            var changed = program.DeepClone();
            changed.Stages[2].Steps[1].IsContinueScan = false;
            Assert.False(changed.AreEqual(program));
            changed = program.DeepClone();
            // A changed ladder temperature on a cycling step is enough for AreEqual to report a
            // difference.
            changed.Stages[1].Steps[1].SetLadderTemp(4, 62);
            Assert.False(changed.AreEqual(program));
        }

        [Fact]
        public void MergeSameTempKeepsTheFirstAndLastOfEachRun()
        {
            var temps = new RunTempCollection();
            // Seconds equals the insertion index, so the kept records show which positions
            // survive.
            foreach (var t in new short[] { 95, 95, 95, 95, 60, 60, 72, 72, 72 })
            {
                temps.Add(new RunTemp { TargetTemp = t, RealTemp = t, CoverTemp = 105, Seconds = temps.Count });
            }

            temps.MergeSameTemp();

            // Runs of 95 (seconds 0–3), 60 (4–5) and 72 (6–8) each keep their first and last
            // record: 0, 3, 4, 5, 6, 8.
            Assert.Equal(new[] { 0, 3, 4, 5, 6, 8 }, temps.Select(t => t.Seconds));

            // A run of only two records already is its first and last, so nothing is removed.
            var two = new RunTempCollection { new RunTemp { TargetTemp = 60 }, new RunTemp { TargetTemp = 60 } };
            two.MergeSameTemp();
            Assert.Equal(2, two.Count);
        }

        [Fact]
        public void RuntimeInfoCopiesEveryValueAndListsThemSeparated()
        {
            var info = new RuntimeInfo
            {
                RunStage = 2, RunStep = 1, RunCycle = 7, CycleCount = 40, TargetTemp = 60, CoverTemp = 105,
                LeftTemp = 59, MiddleTemp = 58, RightTemp = 57, CoverState = CoverState.Closed, RunSeconds = 600,
                LeaveRunSeconds = 1200, RunStepLeaveSeconds = 12, IsAutoGaining = true, Temp4 = 41, Temp5 = 42, Temp6 = 43
            };
            var copy = new RuntimeInfo();

            copy.UpdateFrom(info);

            Assert.True(copy.AreEqual(info));
            // RealTemp is never set; the test expects it to read 59, the LeftTemp value.
            Assert.Equal(59, copy.RealTemp);
            // ToString lists RunCycle and CycleCount before RunStep and prints RealTemp instead of
            // the left, middle and right temperatures, joined by commas.
            UiLanguage.Run("en-US", () => Assert.Equal(
                "RunStage=2,RunCycle=7,CycleCount=40,RunStep=1,TargetTemp=60,CoverTemp=105,RealTemp=59,CoverState=Closed," +
                "RunSeconds=600,LeaveRunSeconds=1200,RunStepLeaveSeconds=12,IsAutoGaining=True,Temp4=41,Temp5=42,Temp6=43",
                info.ToString()));
        }
    }
}
