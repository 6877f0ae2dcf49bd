/*
 * Builds the experiments that the model tests share. Create lays out three dyes, two detectors,
 * two samples, tasks in wells 0 to 3 and a program of holding, cycling and melting stages.
 * AddRawData appends synthetic raw points for one stage. CreateAnalysed builds on Create with run
 * info, raw data, analysis settings, results, a report and view state. CreateAnalysedRelative
 * trims that down to one assay per detector. TempPath gives each caller a fresh directory for file
 * round trips.
 */
using System;
using System.IO;
using System.Linq;
using Qualero.LineGene.Models;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 测试用的实验：染料、检测器、样品、孔任务，以及可选的运行数据和分析结果。
    /// </summary>
    internal static class TestExperiments
    {
        /// <summary>
        /// FAM(1)、VIC(2)、ROX(4) 三种染料；检测器 D1（A1:FAM, A2:VIC）与 D2（B1:FAM）；
        /// 孔0、1为样品S1的未知品（D1），孔2为标准品（D1/A1, 1e3），孔3为样品S2的未知品（D2）。
        /// </summary>
        public static Experiment Create(ExperimentType type = ExperimentType.Absolute)
        {
            var exp = new Experiment(type, 4);
            exp.Properties.Name = "Test";
            exp.Dyes.Add(new Dye("FAM", 1, false));
            exp.Dyes.Add(new Dye("VIC", 2, false));
            exp.Dyes.Add(new Dye("ROX", 4, false));

            var d1 = new Detector { Name = "D1" };
            // A1 in D1 and B1 in D2 use the same FAM dye object, so two detectors share one dye.
            d1.Assays.Add(new Assay { Name = "A1", Dye = exp.Dyes[0] });
            d1.Assays.Add(new Assay { Name = "A2", Dye = exp.Dyes[1] });
            var d2 = new Detector { Name = "D2" };
            d2.Assays.Add(new Assay { Name = "B1", Dye = exp.Dyes[0] });
            exp.Detectors.Add(d1);
            exp.Detectors.Add(d2);

            exp.Samples.Add(new Sample("S1") { SampleName = "first" });
            exp.Samples.Add(new Sample("S2"));
            AddTask(exp, 0, "S1", d1, AssayTaskType.Unknown);
            AddTask(exp, 1, "S1", d1, AssayTaskType.Unknown);
            // The standard well is built by hand because AddTask gives every assay in a detector
            // the same task type. Here only A1 becomes a standard at 1e3. The well's sample id is
            // the formatted concentration, which matches the key of the standard result in
            // CreateAnalysed.
            var std = new DetectorTask();
            std.AddAssayTask(d1.Assays[0], AssayTaskType.Standard, 1e3);
            exp.Plate.Wells[2].SampleId = ConcentrationHelper.Format(1e3);
            exp.Plate.Wells[2].Tasks.Add(std);
            AddTask(exp, 3, "S2", d2, AssayTaskType.Unknown);

            // Stages are added as holding, cycling and melting. The tests put cycling data on
            // stage index 1 and melting data on stage index 2, and RunStateTests expects 2 as the
            // analysable melt stage.
            var hold = new RunStage(RunStageType.Holding);
            hold.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 300, RampRate = 4 });
            var cycle = new RunStage(RunStageType.Cycle) { CycleCount = 40 };
            cycle.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 10, RampRate = 4 });
            // In the cycling stage only the 60 degree step scans. In the melting stage only the
            // slow ramp to 95 scans.
            cycle.Steps.Add(new RunStep { TargetTemp = 60, HoldingSeconds = 30, RampRate = 4, IsScan = true });
            var melt = new RunStage(RunStageType.Melting);
            melt.Steps.Add(new RunStep { TargetTemp = 60, HoldingSeconds = 30, RampRate = 4 });
            melt.Steps.Add(new RunStep { TargetTemp = 95, RampRate = 0.1, IsScan = true });
            exp.Program.Stages.Add(hold);
            exp.Program.Stages.Add(cycle);
            exp.Program.Stages.Add(melt);
            return exp;
        }

        /// <summary>
        /// Adds one detector task of the given type to the well and gives the well the sample id.
        /// The task is built from the whole detector, so for D1 it holds both A1 and A2, which
        /// CreateAnalysedRelative later relies on.
        /// </summary>
        private static void AddTask(Experiment exp, int wellIndex, string sampleId, Detector detector, AssayTaskType taskType)
        {
            var task = new DetectorTask();
            task.AddAssayTask(detector, taskType);
            exp.Plate.Wells[wellIndex].SampleId = sampleId;
            exp.Plate.Wells[wellIndex].Tasks.Add(task);
        }

        /// <summary>
        /// 加入一个阶段的原始荧光数据（每点4个通道，2个扫描步）。
        /// </summary>
        public static void AddRawData(Experiment exp, byte stageIndex, int count)
        {
            // A count of zero or less adds nothing, and points are appended after any existing
            // ones. CycleIndex restarts at 0 on every call, so the stage index is what tells two
            // calls apart.
            for (int i = 0; i < count; i++)
            {
                // Point i gets the rows {i, i+1, i+2, i+3} and {2i, 1, 2, 3}. For example, i = 4
                // gives {4, 5, 6, 7} and {8, 1, 2, 3}, and Temp = 60 + 4 * 0.5 = 62.
                var flr = new[] { new double[] { i, i + 1, i + 2, i + 3 }, new double[] { 2 * i, 1, 2, 3 } };
                exp.RawData.Add(new RawFlrData
                {
                    StageIndex = stageIndex,
                    CycleIndex = i,
                    Temp = 60 + i * 0.5,
                    Intensities = flr,
                    RawIntensities = flr.Select(x => x.ToArray()).ToArray(),
                    IsCalibrated = new[] { true, true, false, false },
                    ChannelTemp = new double[] { 60, 60, 60, 60 },
                });
            }
        }

        /// <summary>
        /// 已运行并分析的实验：运行信息、扩增和熔解数据、Ct/熔解/HRM设置与结果、报告、视图状态。
        /// </summary>
        public static Experiment CreateAnalysed(ExperimentType type = ExperimentType.Absolute)
        {
            var exp = Create(type);
            // Marking the run completed lets the result checks report the raw data as results.
            exp.RunState = RunStatus.Completed;
            exp.RunInfo.SerialNo = "SN-001";
            exp.RunInfo.StartTime = new DateTime(2026, 1, 2, 3, 4, 5);
            exp.RunInfo.EndTime = new DateTime(2026, 1, 2, 4, 4, 5);
            exp.RunInfo.Program = exp.Program.DeepClone();
            exp.RunInfo.Temps.Add(new RunTemp { TargetTemp = 95, RealTemp = 94, CoverTemp = 105, Seconds = 1 });
            exp.RuntimeInfo.RunCycle = 40;
            // Stage 1 gets 40 points, matching the cycle count of 40 and RunCycle. Stage 2 gets 20
            // melting points.
            AddRawData(exp, 1, 40);
            AddRawData(exp, 2, 20);

            var setting = new AnalysisSetting();
            exp.Analysis.Setting = setting;
            setting.MeltSetting.AssaySettings = new MeltAssayAnalysisSettingCollection();
            // One Ct, melt and HRM setting is added per assay, in the order A1, A2, B1.
            // CreateAnalysedRelative removes the entry at index 1, which is A2, from each.
            foreach (var assay in exp.Detectors.SelectMany(x => x.Assays))
            {
                setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting
                {
                    Assay = assay,
                    WellSettings = new WellBaselineSettingCollection { new WellBaselineSetting { WellIndex = 0, BaselineEnd = 12 } },
                });
                setting.MeltSetting.AssaySettings.Add(new MeltAssayAnalysisSetting(assay) { Used = true });
                setting.HRMSetting.HRMAssaySettings.Add(new HRMAssayAnalysisSetting(assay));
            }
            setting.CtSetting.UsedStages = new[] { 1 };
            setting.CtSetting.AlgorithmName = "SecondDerivative";
            setting.RqSetting.ReferenceSampleId = "S1";
            setting.RqSetting.EndogenousControlDetectors = new[] { "D2" };
            setting.SnpSetting.DetectorSettings.Add(new SnpDetectorAnalysisSetting { DetectorName = "D1", XCtThreshold = 0.2 });

            var result = exp.Analysis.Result;
            // Every assay task in a used well gets Ct = 20 + well index, so well 3 gets 23, plus a
            // fitted curve and four CtData intensities on that task's channel.
            foreach (var well in exp.Plate.Wells.Where(x => x.IsUsed()))
            {
                foreach (var task in well.FindAssayTasks(x => true))
                {
                    var wc = result.GetWcResult(well.WellIndex, task.ChannelIndex);
                    wc.Ct = 20 + well.WellIndex;
                    wc.FittedCurve = new FittedCurve { CurveType = 1, Coefficients = new[] { 1.0, 2.0, 0.5 } };
                    exp.Analysis.CtData.SetIntensities(task.ChannelIndex, well.WellIndex, new double[] { 1, 2, 4, 8 });
                }
            }
            var a1 = exp.Detectors[0].Assays[0];
            result.ScResults.Add(new CtScResult("S1", a1, AssayTaskType.Unknown) { CtMean = 20.5, WellCount = 2 });
            // The standard result is keyed by the formatted concentration, the same string Create
            // stored as well 2's sample id.
            result.ScResults.Add(new CtScResult(ConcentrationHelper.Format(1e3), a1, AssayTaskType.Standard) { CtMean = 22 });
            result.StandardResults.Add(new StandardCurveResult(a1) { Slop = -3.3, Intercept = 38 });
            var melt = new MeltAssayResult("D1", 0);
            melt.WcResults.Add(new MeltWcResult(0, 0) { Intensities = new double[] { 9, 5, 1 }, Derivatives = new double[] { 2, 4, 2 }, Peaks = new[] { new MeltPeakInfo { Temp = 82.5, Derivative = 1.2 } }, ValidPeakCount = 1 });
            result.MeltResult.AssayResults.Add(melt);
            var hrm = new HRMAssayResult("D1", 0, 0.1);
            hrm.HRMWcResults.Add(new HRMWcResult(0, "D1", 0) { AlignedData = new double[] { 1, 0.5 }, Genotype = SnpGenotype.Heterozygote });
            result.HRMResult.AssayResults.Add(hrm);
            result.SnpResult.WdResults.Add(new SnpWdResult("D1", 0) { Data = new double[] { 0.1, 0.9 }, Genotype = SnpGenotype.Homozygote1 });
            result.RqResult.SdResults.Add(new RqSdResult("S1", "D1") { Avg = 1.5, Min = 1, Max = 2 });

            var item = new ExperReportItem { SampleId = "S1", DetectorName = "D1", WellIndex = 0, IsPrinted = true };
            item.AqAssays.Add(new AqReportAssayItem { ChannelIndex = 0, DetectResult = 1e4, Conclusion = AqResultConclusion.Positive });
            exp.Report.Items.Add(item);
            exp.Report.Setting = new ReportPrintSetting { PrinterName = "P1" };
            exp.ViewState.Settings["Chart"] = "Log";
            exp.GainSetting.MaxGainNum = 25;
            Experiment.AssociateRelatedObjects(exp);
            return exp;
        }

        /// <summary>
        /// 已分析的相对定量实验；相对定量中一个检测器只有一个体系（D1:A1, D2:B1）。
        /// </summary>
        public static Experiment CreateAnalysedRelative()
        {
            // Index 1 of the assay tasks in wells 0 and 1, of the three assay setting lists and of
            // D1's assays is A2, so removing it leaves D1 with A1 and D2 with B1. Well 2 only ever
            // had A1, and well 3 only had B1.
            var exp = CreateAnalysed(ExperimentType.Relative);
            exp.Plate.Wells[0].Tasks[0].AssayTasks.RemoveAt(1);
            exp.Plate.Wells[1].Tasks[0].AssayTasks.RemoveAt(1);
            exp.Analysis.Setting.CtSetting.AssaySettings.RemoveAt(1);
            exp.Analysis.Setting.MeltSetting.AssaySettings.RemoveAt(1);
            exp.Analysis.Setting.HRMSetting.HRMAssaySettings.RemoveAt(1);
            exp.Detectors[0].Assays.RemoveAt(1);
            return exp;
        }

        /// <summary>
        /// 临时目录下的文件路径
        /// </summary>
        public static string TempPath(string name)
        {
            // The "N" format gives 32 hex digits without hyphens. A new directory per call keeps
            // files with the same name apart, and CreateDirectory also creates the missing parent
            // folders.
            var dir = Path.Combine(Path.GetTempPath(), "linegene-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }
    }
}
