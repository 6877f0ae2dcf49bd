/*
 * Holds one experiment as a single object graph: its properties, run program, samples, dyes,
 * detectors, plate, calibration and settings, plus run output (run info, raw fluorescence data,
 * runtime info) and analysis output (analysis info, report). Several optional parts live in
 * backing fields that are created on first read. Equality, deep cloning and serialization handle
 * run output only when RunState is not NotRun, and analysis output only when HasResult is true.
 * HasResult depends on RunState, the raw data and the program stages, so those must be loaded
 * before any gated step runs. After deserialization or cloning, AssociateRelatedObjects rebinds
 * assays to dyes, and tasks and settings to assays, by name and channel index; the lookup helpers
 * near the end rely on those links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.Serialization;

using Qualero.LineGene.Commons;
using System.Runtime.CompilerServices;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Saving goes through GetObjectData and the protected SerializationInfo constructor, not
    /// through field-by-field serialization, so every member that must survive a save needs its own
    /// key in both places.
    /// </summary>
    [Serializable]
    public class Experiment : ICesModel<Experiment>, ISerializable, IWithFileName
    {
        #region Fields
        /// <summary>
        /// Created on first read of AnalysisSetting2. AreEqual, DeepClone and GetObjectData use the
        /// field directly, so a setting that was never read stays null.
        /// </summary>
        private AnalysisSetting2 _analysisSetting2;
        /// <summary>
        /// Run output. It is read, written, cloned and compared only when RunState is not NotRun.
        /// </summary>
        private RunInfo _runInfo;
        /// <summary>
        /// HasQuanResult and GetCanAnalyzedMeltStageIndexes test this field for null, so checking
        /// for results never creates an empty collection through the RawData getter.
        /// </summary>
        private RawFlrDataCollection _rawData;
        /// <summary>
        /// Analysis output. It is serialized, cloned and compared only while HasResult is true, and
        /// ClearRunAndResult resets it to null.
        /// </summary>
        private AnalysisInfo _analysis;
        private ScanMethod _scanMethod;
        /// <summary>
        /// Report output, gated by HasResult like _analysis. ClearRunAndResult does not reset it.
        /// </summary>
        private ExperReportInfo _report;
        /// <summary>
        /// Lazily created with default gains. From schema 5 on it is serialized, and it is always
        /// cloned.
        /// </summary>
        private GainSetting _gainSetting;
        /// <summary>
        /// Written on every save, even when null. It is read back only from files whose schema is
        /// above 1.
        /// </summary>
        private ViewState _viewState;
        /// <summary>
        /// Written under the key "schema". The reader compares the stored value against 1 through 6
        /// to decide which later keys exist.
        /// </summary>
        private const int schema = 7;
        /// <summary>
        /// Run-time data for a run experiment. It is read back only from files whose schema is
        /// above 3.
        /// </summary>
        private RuntimeInfo _runtimeInfo;
        #endregion // Fields
        #region Properties and Indexers
        #region No modification
        /// <summary>
        ///获取实验的属性。
        /// </summary>
        /// <value>属性。</value>
        public ExperimentProperty Properties { get; private set; }
        /// <summary>
        ///获取运行程序。
        /// </summary>
        /// <value>运行程序。</value>
        public RunProgram Program { get; private set; }        
        /// <summary>
        /// 样品集。
        /// </summary>
        public SampleCollection Samples { get; private set; }
        /// <summary>
        /// 获取或设置检测器集。
        /// </summary>
        /// <value>检测器集。</value>
        public DetectorCollection Detectors { get; set; }
        /// <summary>
        /// 获取染料集。
        /// </summary>
        /// <value>染料集。</value>
        public DyeCollection Dyes { get; private set; }
        /// <summary>
        /// 获取加样板。
        /// </summary>
        /// <value>加样板。</value>
        public Plate Plate { get; private set; }
        /// <summary>
        /// 获取或设置浓度校正设置。
        /// </summary>
        /// <value>浓度校正设置。</value>
        public ColumnSetting ColumnSetting { get; set; }
        /// <summary>
        /// 获取分析设置。
        /// </summary>
        /// <value>分析设置。</value>
        public AnalysisSetting2 AnalysisSetting2
        {
            get
            {
                // Merely reading the property creates a default instance. Code that must not
                // create one reads _analysisSetting2 directly instead.
                if (_analysisSetting2 == null)
                {
                    _analysisSetting2 = new AnalysisSetting2();
                }
                return _analysisSetting2;
            }
        }
        /// <summary>
        /// 获取或设置实验运行状态。
        /// </summary>
        /// <value>运行状态。</value>
        public RunStatus RunState { get; set; }
        #endregion No modification

        /// <summary>
        /// 获取运行信息。
        /// </summary>
        /// <value>运行信息。只有当RunState为Completed、Aborted时其值才有效。</value>
        public RunInfo RunInfo
        {
            get
            {
                if (_runInfo == null)
                {
                    _runInfo = new RunInfo();
                }
                return _runInfo;
            }
        }
        /// <summary>
        /// 获取或设置原始数据。
        /// </summary>
        /// <value>原始数据。只有当RunState为Completed、Aborted时其值才有效。</value>
        public RawFlrDataCollection RawData
        {
            get
            {
                // A null field turns into an empty collection here. Assigning null through the
                // setter puts the field back into that state.
                if (_rawData == null)
                {
                    _rawData = new RawFlrDataCollection();
                }
                return _rawData;
            }
            set
            {
                _rawData = value;
            }
        }
        /// <summary>
        /// 校正方案。
        /// </summary>
        public Calibration Calibration { get; private set; }
        /// <summary>
        /// 获取或设置试验结果分析信息。
        /// </summary>
        /// <value>结果分析信息。</value>
        public AnalysisInfo Analysis
        {
            get
            {
                if (_analysis == null)
                {
                    _analysis = new AnalysisInfo();
                }
                return _analysis;
            }
            set
            {
                _analysis = value;
            }
        }
        /// <summary>
        /// 获取或设置扫描方案。
        /// </summary>
        /// <value>扫描方案。</value>
        public ScanMethod ScanMethod
        {
            get
            {
                if (_scanMethod == null)
                {
                    _scanMethod = new ScanMethod();
                }
                return _scanMethod;
            }
            set
            {
                _scanMethod = value;
            }
        }
        /// <summary>
        ///获取报告信息。
        /// </summary>
        /// <value>报告信息。</value>
        public ExperReportInfo Report
        {
            get
            {
                if (_report == null)
                {
                    _report = new ExperReportInfo();
                }
                return _report;
            }
        }
        /// <summary>
        /// 获取或设置增益设置。
        /// </summary>
        /// <value>增益设置。</value>
        public GainSetting GainSetting
        {
            get
            {
                if (_gainSetting == null)
                {
                    _gainSetting = new GainSetting();
                    // Only a freshly created setting gets default gains. A deserialized or
                    // assigned one keeps its own values.
                    _gainSetting.SetDefaultGain();
                }
                return _gainSetting;
            }
            set
            {
                _gainSetting = value;
            }
        }
        /// <summary>
        /// 指示是否使用原始荧光强度数据参与分析
        /// </summary>
        public bool IsUseRawData { get; set; }
        /// <summary>
        /// 获取Analysis viewer界面相关状态信息。
        /// </summary>
        /// <value>状态信息。</value>
        public ViewState ViewState
        {
            get
            {
                if (_viewState == null)
                {
                    _viewState = new ViewState();
                }
                return _viewState;
            }
        }
        #endregion // Properties and Indexers
        #region Constructors and Destructors
        /// <summary>
        /// Builds a new experiment that has not been run. It chains to the private constructor,
        /// then creates every non-lazy part: the property set from experimentType and
        /// validChannelCount, and the plate from plateType. IsUseRawData starts true here, while
        /// the deserializer leaves it false for files older than schema 7.
        /// </summary>
        public Experiment(ExperimentType experimentType, byte validChannelCount, PlateType plateType)
            : this()
        {
            Properties = new ExperimentProperty(experimentType, validChannelCount);
            Program = new RunProgram();
            Samples = new SampleCollection();
            Dyes = new DyeCollection();
            Detectors = new DetectorCollection();
            Plate = new Plate(plateType);
            Calibration = new Calibration();
            IsUseRawData = true;
        }
        /// <summary>
        /// Defaults the plate type to PlateType.Pt96.
        /// </summary>
        public Experiment(ExperimentType experimentType, byte validChannelCount) : this(experimentType, validChannelCount, PlateType.Pt96) { }
        /// <summary>
        /// Per-instance scratch storage. GetObjectData does not write it and DeepClone does not
        /// copy it, so a loaded or cloned experiment starts with an empty dictionary.
        /// </summary>
        public readonly Dictionary<string, object> TempCaches = new Dictionary<string, object>();
        /// <summary>
        /// Leaves every part unset. DeepClone's object initializer uses it, and the public
        /// constructor calls it first.
        /// </summary>
        private Experiment() { }
        #endregion // Constructors and Destructors
        #region Methods
        #region No modification
        #region ModelHelper
        /// <summary>
        /// Compares part by part in a fixed order and returns false at the first difference. It
        /// logs each part's name before checking it, so debug output shows where a mismatch
        /// stopped. ScanMethod, RunInfo and RawData are read through their getters, which create
        /// empty instances on either side if they are missing.
        /// </summary>
        public bool AreEqual(Experiment other)
        {
            AppDebuger.Debug.Out("Experiment.AreEqual.Properties");
            if (!Properties.AreEqual(other.Properties))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.Program");
            if (!Program.AreEqual(other.Program))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.Samples");
            if (!Samples.AreEqual(other.Samples))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.Plate");
            if (!Plate.AreEqual(other.Plate))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.Dyes");
            if (!Dyes.AreEqual(other.Dyes))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.Detectors");
            if (!Detectors.AreEqual(other.Detectors))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.ColumnSetting");
            if (!CesModelHelper.AreEqual(ColumnSetting, other.ColumnSetting))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.RunState");
            if (RunState != other.RunState)
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.ScanMethod");
            if (!ScanMethod.AreEqual(other.ScanMethod))
            {
                return false;
            }
            AppDebuger.Debug.Out("Experiment.AreEqual.Calibration");
            if (!Calibration.AreEqual(other.Calibration))
            {
                return false;
            }
            // RunState has already been matched, so gating on this side alone applies to both
            // experiments.
            if (RunState != RunStatus.NotRun)
            {
                AppDebuger.Debug.Out("Experiment.AreEqual.RunInfo");
                if (!RunInfo.AreEqual(other.RunInfo))
                {
                    return false;
                }
                AppDebuger.Debug.Out("Experiment.AreEqual.RawData");
                if (!RawData.AreEqual(other.RawData))
                {
                    return false;
                }
            }
            // Analysis and report are compared by field, so the comparison does not give either
            // side a default instance.
            if (HasResult())
            {
                AppDebuger.Debug.Out("Experiment.AreEqual.Analysis");
                if (!CesModelHelper.AreEqual(_analysis, other._analysis))
                {
                    return false;
                }
                AppDebuger.Debug.Out("Experiment.AreEqual.Report");
                if (!CesModelHelper.AreEqual(_report, other._report))
                {
                    return false;
                }
            }
            // View state is compared whatever the run state.
            if (!CesModelHelper.AreEqual(_viewState, other._viewState))
            {
                return false;
            }
            // AnalysisSetting2 counts only for experiments without results. Once HasResult is
            // true, it is left out.
            if (!HasResult() && !CesModelHelper.AreEqual(_analysisSetting2, other._analysisSetting2))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the serialized parts into an instance built by the private constructor. It uses
        /// the same RunState and HasResult gates as serialization, so a clone of an experiment that
        /// has not been run carries no run output. TempCaches, CaliIntensities,
        /// ReferenceDyeDetector, TemplateSetting, FileName and AutoGainDefaultTargetIntensities are
        /// not copied.
        /// </summary>
        public Experiment DeepClone()
        {
            Experiment newExp = new Experiment
            {
                Properties = Properties.DeepClone(),
                Program = Program.DeepClone(),
                Samples = Samples.DeepClone(),
                Dyes = Dyes.DeepClone(),
                Detectors = Detectors.DeepClone(),
                Plate = Plate.DeepClone(),
                RunState = RunState,
                Calibration = Calibration.DeepClone(),
                ScanMethod = ScanMethod.DeepClone(),
                ColumnSetting = CesModelHelper.DeepClone(ColumnSetting),
                _analysisSetting2 = CesModelHelper.DeepClone(_analysisSetting2),
            };
            newExp._viewState = CesModelHelper.DeepClone(_viewState);

            // The RuntimeInfo getter creates an instance on the source if it had none, so a run
            // clone always gets one.
            if (RunState != RunStatus.NotRun)
            {
                newExp._runInfo = RunInfo.DeepClone();
                newExp._rawData = RawData.DeepClone();
                newExp._runtimeInfo = RuntimeInfo.DeepClone();
            }
            // HasResult reads the source's RunState, raw data and program, and those match what
            // was copied into the clone above.
            if (HasResult())
            {
                newExp._analysis = CesModelHelper.DeepClone(_analysis);
                newExp._report = CesModelHelper.DeepClone(_report);
            }
            // Baseline and gain settings are copied whatever the run state.
            newExp.Baseline = CesModelHelper.DeepClone(Baseline);

            newExp._gainSetting = CesModelHelper.DeepClone(_gainSetting);

            newExp.RunFlrIntensityVersion = RunFlrIntensityVersion;
            newExp.IsUseRawData = IsUseRawData;
            // Must run last, because it looks up dyes, detectors and analysis settings on the
            // clone, and all of them are assigned above.
            AssociateRelatedObjects(newExp);
            return newExp;
        }
        #endregion Cloning

        #region Serialization
        /// <summary>
        /// 反序列化实验对象。
        /// </summary>
        protected Experiment(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("Experiment diserialize.");
            // The stored schema gates every later key. For example, a schema 4 file of a run
            // experiment yields RuntimeInfo but no Baseline or GainSetting, so Baseline stays null
            // and GainSetting gets defaults on first read.
            int dSchema = info.GetInt32("schema");
            Properties = info.GetValue<ExperimentProperty>("Properties");
            Program = info.GetValue<RunProgram>("Program");
            Samples = info.GetValue<SampleCollection>("Samples");
            Dyes = info.GetValue<DyeCollection>("Dyes");
            Detectors = info.GetValue<DetectorCollection>("Detectors");
            Plate = info.GetValue<Plate>("Plate");
            ColumnSetting = info.GetValue<ColumnSetting>("ColumnSetting");
            // RunState is stored as a byte. It must be read before the blocks below, because both
            // gates depend on it.
            RunState = (RunStatus)info.GetByte("RunState");
            Calibration = info.GetValue<Calibration>("Calibration");
            ScanMethod = info.GetValue<ScanMethod>("ScanMethod");
            // Uses the same condition as the writer; reader and writer must change together.
            if (RunState != RunStatus.NotRun)
            {
                _runInfo = info.GetValue<RunInfo>("RunInfo");
                _rawData = info.GetValue<RawFlrDataCollection>("RawData");
                if (dSchema > 3)
                {
                    _runtimeInfo = info.GetValue<RuntimeInfo>("RuntimeInfo");
                }
            }
            // HasResult depends on the program and raw data loaded above, which is why this block
            // follows the run-output block.
            if (HasResult())
            {
                _analysis = info.GetValue<AnalysisInfo>("Analysis");
                if (dSchema > 1)
                {
                    _report = info.GetValue<ExperReportInfo>("Report");
                }
            }
            if (dSchema > 1)
            {
                _viewState = info.GetValue<ViewState>("ViewState");
            }
            if (dSchema > 2)
            {
                _analysisSetting2 = info.GetValue<AnalysisSetting2>("AnalysisSetting2");
            }
            if (dSchema > 4)
            {
                Baseline = info.GetValue<CaliBackground>("Baseline");
                _gainSetting = info.GetValue<GainSetting>("GainSetting");
            }
            if (dSchema > 5)
            {
                RunFlrIntensityVersion = info.GetInt32("RunFlrIntensityVersion");
            }
            if (dSchema > 6)
            {
                // Stored under the key IsUseCaliIntensities. Files older than schema 7 leave
                // IsUseRawData false.
                IsUseRawData = info.GetBoolean("IsUseCaliIntensities");
            }
            // Rebinds the loaded assays, tasks and analysis settings, because the stored data
            // keeps those links only as names and channel indexes.
            AssociateRelatedObjects(this);
        }
        /// <summary>
        /// 序列化实验对象。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes the current schema, 7. When adding a key, raise schema and gate its
            // read in the deserialization constructor on the previous value.
            info.AddValue("schema", schema);
            info.AddValue("Properties", Properties);
            info.AddValue("Program", Program);
            info.AddValue("Samples", Samples);
            info.AddValue("Dyes", Dyes);
            info.AddValue("Detectors", Detectors);
            info.AddValue("Plate", Plate);
            info.AddValue("RunState", (byte)RunState);
            info.AddValue("Calibration", Calibration);
            info.AddValue("ScanMethod", ScanMethod);
            info.AddValue("ColumnSetting", ColumnSetting);
            // RuntimeInfo is read through its getter here, so a run experiment always writes a
            // RuntimeInfo value.
            if (RunState != RunStatus.NotRun)
            {
                info.AddValue("RunInfo", RunInfo);
                info.AddValue("RawData", RawData);
                info.AddValue("RuntimeInfo", RuntimeInfo);
            }
            if (HasResult())
            {
                info.AddValue("Analysis", _analysis);
                info.AddValue("Report", _report);
            }
            // Written whatever the state, possibly as null when the field was never created.
            info.AddValue("ViewState", _viewState);
            info.AddValue("Baseline", Baseline);
            info.AddValue("GainSetting", _gainSetting);
            info.AddValue("RunFlrIntensityVersion", RunFlrIntensityVersion);
            info.AddValue("AnalysisSetting2", _analysisSetting2);
            // The key name must stay IsUseCaliIntensities to match the reader.
            info.AddValue("IsUseCaliIntensities", IsUseRawData);
        }
        #endregion Serialization

        /// <summary>
        /// Stores the value in the analysis RQ setting when the run is Completed and that setting
        /// exists; otherwise it goes into the property bag. GetReferenceSampleId reads from the
        /// same place under the same condition. Checking Analysis creates an empty AnalysisInfo if
        /// none exists.
        /// </summary>
        public void SetReferenceSampleId(string sampleId)
        {
            if (RunState == RunStatus.Completed && Analysis.Setting != null && Analysis.Setting.RqSetting != null)
            {
                Analysis.Setting.RqSetting.ReferenceSampleId = sampleId;
            }
            else
            {
                Properties.Properties.Set("ReferenceSampleId", sampleId);
            }
        }
        /// <summary>
        /// 获取参考样品编号。
        /// </summary>
        public string GetReferenceSampleId()
        {
            // Mirrors the condition in SetReferenceSampleId, so a value set in one state is read
            // back from the same store.
            if (RunState == RunStatus.Completed && Analysis.Setting != null && Analysis.Setting.RqSetting != null)
            {
                return Analysis.Setting.RqSetting.ReferenceSampleId;
            }
            return Properties.Properties.Get("ReferenceSampleId");
        }

        /// <summary>
        /// Restores links that are stored only as names and channel indexes. Each assay gets the
        /// dye whose name equals its DyeName, or null if none matches. Each assay task in each well
        /// gets the matching assay of its detector. When quantitative or melt results exist, each
        /// Ct, melt and HRM assay setting gets its assay the same way. Detector and assay lookups
        /// use First, which throws when nothing matches, so every stored detector name, channel
        /// index and assay name must point to an existing detector and assay.
        /// </summary>
        public static void AssociateRelatedObjects(Experiment exper)
        {
            foreach (Detector detector in exper.Detectors)
            {
                foreach (Assay assay in detector.Assays)
                {
                    assay.Dye = exper.Dyes.Where(x => x.Name == assay.DyeName).FirstOrDefault();
                }
            }
            foreach (Well well in exper.Plate.Wells)
            {
                foreach (DetectorTask task in well.Tasks)
                {
                    Detector detector = exper.Detectors.Where(x => x.Name == task.DetectorName).First();
                    // A lone assay task whose channel index is 99 is bound to the detector's first
                    // assay, with no channel match.
                    if (task.AssayTasks.Count == 1 && task.AssayTasks.First().ChannelIndex == 99)
                    {
                        task.AssayTasks.First().Assay = detector.Assays[0];
                        continue;
                    }
                    foreach (AssayTask assayTask in task.AssayTasks)
                    {
                        // Without an assay name, the first assay on the channel wins. With a name,
                        // both the channel index and the name must match.
                        if (assayTask.AssayName == null)
                        {
                            assayTask.Assay = detector.Assays.Where(x => x.ChannelIndex == assayTask.ChannelIndex).First();
                        }
                        else
                        {
                            assayTask.Assay = detector.Assays.Where(x => x.ChannelIndex == assayTask.ChannelIndex && x.Name == assayTask.AssayName).First();
                        }
                    }
                }
            }
            // The _analysis?.Setting check skips experiments that have results but no stored
            // analysis, without creating an AnalysisInfo.
            if (exper.HasQuanResult() && exper._analysis?.Setting != null)
            {
                foreach (CtAssayAnalysisSetting ctAssaySetting in exper.Analysis.Setting.CtSetting.AssaySettings)
                {
                    Detector detector = exper.Detectors.Where(x => x.Name == ctAssaySetting.DetectorName).First();
                    if (ctAssaySetting.AssayName == null)
                    {
                        ctAssaySetting.Assay = detector.Assays.Where(x => x.ChannelIndex == ctAssaySetting.ChannelIndex).First();
                    }
                    else
                    {
                        ctAssaySetting.Assay = detector.Assays.Where(x => x.ChannelIndex == ctAssaySetting.ChannelIndex && x.Name == ctAssaySetting.AssayName).First();
                    }
                }
            }
            // Melt settings also require a non-null AssaySettings list. HRM settings below are
            // bound under the same melt-result condition.
            if (exper.HasMeltResult() && exper._analysis?.Setting != null && exper.Analysis.Setting.MeltSetting.AssaySettings != null)
            {
                foreach (MeltAssayAnalysisSetting assaySetting in exper.Analysis.Setting.MeltSetting.AssaySettings)
                {
                    Detector detector = exper.Detectors.Where(x => x.Name == assaySetting.DetectorName).First();
                    if (assaySetting.AssayName == null)
                    {
                        assaySetting.Assay = detector.Assays.Where(x => x.ChannelIndex == assaySetting.ChannelIndex).First();
                    }
                    else
                    {
                        assaySetting.Assay = detector.Assays.Where(x => x.ChannelIndex == assaySetting.ChannelIndex && x.Name == assaySetting.AssayName).First();
                    }
                }
            }
            if (exper.HasMeltResult() && exper._analysis?.Setting != null && exper.Analysis.Setting.HRMSetting.HRMAssaySettings != null)
            {
                foreach (HRMAssayAnalysisSetting assaySetting in exper.Analysis.Setting.HRMSetting.HRMAssaySettings)
                {
                    Detector detector = exper.Detectors.Where(x => x.Name == assaySetting.DetectorName).First();
                    if (assaySetting.AssayName == null)
                    {
                        assaySetting.Assay = detector.Assays.Where(x => x.ChannelIndex == assaySetting.ChannelIndex).First();
                    }
                    else
                    {
                        assaySetting.Assay = detector.Assays.Where(x => x.ChannelIndex == assaySetting.ChannelIndex && x.Name == assaySetting.AssayName).First();
                    }
                }
            }
        }

        #endregion No modification

        /// <summary>
        /// 检查实验是否可分析
        /// </summary>
        public bool CanAnalyze()
        {
            // An experiment can be analyzed exactly when HasResult reports a result.
            return HasResult();
        }
        /// <summary>
        /// 检查实验是否分析过
        /// </summary>
        public bool HasResult()
        {
            // For normal experiments, a result means enough raw data in a cycling or melting
            // stage. Other experiment purposes decide through
            // ExperimentPurpose.HasMeasurementResult.
            if (ExperimentPurpose.IsNormalExperiment(this))
            {
                return HasQuanResult() || HasMeltResult();
            }
            else
            {
                return ExperimentPurpose.HasMeasurementResult(this);
            }
        }
        /// <summary>
        /// 检查定量是否分析过
        /// </summary>
        public bool HasQuanResult()
        {
            // Example: with stages [Hold, Cycle, Melting], only stage index 1 is checked. It
            // counts as a result once RawData holds at least AppConsts.MinSamplingPointCount
            // entries whose StageIndex is 1.
            if (RunState != RunStatus.Completed || _rawData == null)
            {
                return false;
            }
            for (int iStage = 0; iStage < Program.Stages.Count; iStage++)
            {
                if (Program.Stages[iStage].StageType == RunStageType.Cycle)
                {
                    if (RawData.Where(x => x.StageIndex == iStage).Count() >= AppConsts.MinSamplingPointCount)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 检查溶解曲线是否分析过。
        /// </summary>
        public bool HasMeltResult()
        {
            return GetCanAnalyzedMeltStageIndexes().Length > 0;
        }
        /// <summary>
        /// 获取可分析的溶解曲线Stage的Index集合
        /// </summary>
        public short[] GetCanAnalyzedMeltStageIndexes()
        {
            // Returns an empty array when the run is not Completed or no raw data exists.
            // Otherwise it returns each melting stage with enough raw points, in stage order. For
            // example, stages [Cycle, Melting, Melting] where only stage 2 has enough points give
            // {2}.
            if (RunState != RunStatus.Completed || _rawData == null)
            {
                return new short[0];
            }
            List<short> indexes = new List<short>();
            for (short iStage = 0; iStage < Program.Stages.Count; iStage++)
            {
                if (Program.Stages[iStage].StageType == RunStageType.Melting)
                {
                    if (RawData.Where(x => x.StageIndex == iStage).Count() >= AppConsts.MinSamplingPointCount)
                    {
                        indexes.Add(iStage);
                    }
                }
            }

            return indexes.ToArray();
        }
        public int GetWellCount()
        {
            return Plate.PlateType.WellCount;
        }
        public int GetValidChannelCount()
        {
            return Properties.ValidChannelCount;
        }
        /// <summary>
        /// Report, view state, baseline and gain settings are kept. With RunState set to NotRun,
        /// the gates in serialization, cloning and comparison skip run output, and for normal
        /// experiments HasResult becomes false.
        /// </summary>
        public void ClearRunAndResult()
        {
            RunState = RunStatus.NotRun;
            _runInfo = null;
            _rawData = null;
            _analysis = null;
            _runtimeInfo = null;
        }
        public RuntimeInfo RuntimeInfo
        {
            get
            {
                // Checks again inside the lock, so concurrent first reads create only one
                // RuntimeInfo.
                if (_runtimeInfo == null)
                {
                    lock (this)
                    {
                        if (_runtimeInfo == null)
                        {
                            _runtimeInfo = new RuntimeInfo();
                        }
                    }
                }
                return _runtimeInfo;
            }
        }
        /// <summary>
        /// Serialized from schema 5 on and always cloned. It has no lazy default, so older files
        /// leave it null.
        /// </summary>
        public CaliBackground Baseline { get; set; }

        /// <summary>
        /// Neither serialized nor cloned.
        /// </summary>
        public IEnumerable<RawFlrData> CaliIntensities;

        /// <summary>
        /// Stores nothing in this class; it reads and writes Calibration.Gain.
        /// </summary>
        public double[] AutoGainTargetIntensities 
        {
            get
            {
                return Calibration.Gain.AutoGainTargetIntensities;
            }
            set
            {
                Calibration.Gain.AutoGainTargetIntensities = value;
            }
        }
        public short[] AutoGainWellIndexes 
        {
            get
            {
                return Calibration.Gain.AutoGainWellIndexes;
            }
            set
            {
                Calibration.Gain.AutoGainWellIndexes = value;
            }
        }
        /// <summary>
        /// Neither serialized nor cloned.
        /// </summary>
        public double[] AutoGainDefaultTargetIntensities { get; set; }
        /// <summary>
        /// Serialized from schema 6 on. Older files leave it 0.
        /// </summary>
        public int RunFlrIntensityVersion { get; set; }
        /// <summary>
        /// Converts zero-based channel indexes to one-based numbers in first-seen order. For
        /// example, used assays on channel indexes 2, 0, 2 give {3, 1}.
        /// </summary>
        public byte[] GetPlateUsedChannels()
        {
            return Plate.GetUsedAssays().Select(x => (byte)(x.ChannelIndex + 1)).Distinct().ToArray();
        }
        /// <summary>
        /// An assay whose dye was not found by AssociateRelatedObjects contributes null to the
        /// result.
        /// </summary>
        public Dye[] GetPlateUsedDyes()
        {
            return Plate.GetUsedAssays().Select(x => x.Dye).Distinct().ToArray();
        }
        public Assay[] GetPlateUsedAssays()
        {
            return Plate.GetUsedAssays();
        }
        /// <summary>
        /// Collects well results for the assay's channel in plate order, then, when imported
        /// standard-curve settings are in use, appends the extra results whose assay resolves to
        /// the same instance.
        /// </summary>
        public IEnumerable<CtWcResult> GetCtWcResults(Assay assay)
        {
            List<CtWcResult> results = new List<CtWcResult>();
            
            var caResults = Analysis.Result.WcResults.Where(x => x.ChannelIndex == assay.ChannelIndex).ToArray();
            foreach (var well in Plate.Wells)
            {
                if (well.Tasks.FirstOrDefault(x => x.Assays.Any(y => y == assay)) != null)
                {
                    // First throws if a well that uses the assay has no result on that channel.
                    results.Add(caResults.First(x => x.WellIndex == well.WellIndex));
                }
            }

            if (!Analysis.Setting.StdCurveSetting.IsUsedImportedSetting)
            {
                return results;
            }

            // Extra results may carry well indexes beyond the plate, which GetAssay resolves
            // through the imported setting.
            caResults = Analysis.Result.ExWcResults.Where(x => GetAssay(x.WellIndex, x.ChannelIndex) == assay).ToArray();
            foreach(var caResult in caResults)
            {
                results.Add(caResult);
            }
            return results;
        }
        /// <summary>
        /// An index at or past the plate's well count selects an imported assay. For example, on a
        /// 96-well plate, wellIndex 98 gives imported index 2. In that case the assay is matched by
        /// the imported detector, channel and assay name, and channelIndex is not used.
        /// </summary>
        public Assay GetAssay(int wellIndex, int channelIndex)
        {
            if (wellIndex >= Plate.PlateType.WellCount)
            {
                int i = wellIndex - Plate.PlateType.WellCount;
                var useAssay = Analysis.Setting.StdCurveSetting.ImportedSetting.GetUsedAssay(i);
                var detector = Detectors.FirstOrDefault(x => x.Name == useAssay.DetectorName);
                if (detector == null)
                {
                    return null;
                }
                return detector.Assays.FirstOrDefault(x => x.ChannelIndex == useAssay.ChannelIndex &&
                    x.Name == useAssay.AssayName);
            }
            // Returns the first assay on the channel, searching task by task. It returns null when
            // the well has none.
            foreach (DetectorTask detectorTask in Plate.Wells[wellIndex].Tasks)
            {
                foreach (Assay assay in detectorTask.Assays)
                {
                    if (assay.ChannelIndex == channelIndex)
                    {
                        return assay;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first assay task on the channel across the well's detector tasks, or null
        /// when there is none.
        /// </summary>
        public AssayTask GetAssayTask(int wellIndex, int channelIndex)
        {
            foreach (DetectorTask detectorTask in Plate.Wells[wellIndex].Tasks)
            {
                AssayTask assayTask = detectorTask.AssayTasks.FirstOrDefault(x => x.ChannelIndex == channelIndex);
                if (assayTask != null)
                {
                    return assayTask;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns null when the well has no assay task on the result's channel. Otherwise it looks
        /// up the sample result by the well's sample ID and that task.
        /// </summary>
        public CtScResult GetCtScResult(CtWcResult wcr)
        {
            Well well = Plate.Wells[wcr.WellIndex];
            AssayTask assayTask = GetAssayTask(wcr.WellIndex, wcr.ChannelIndex);
            if (assayTask == null)
            {
                return null;
            }
            return Analysis.Result.ScResults.Find(well.SampleId, assayTask);
        }
        public CtScResult GetStandardCtScResult(Assay assay, double concentration)
        {
            // The concentration is formatted into sample ID form, so a standard is found only if
            // its SampleId uses the same formatting. The method returns null when no standard
            // matches.
            string sampleId = ConcentrationHelper.Format(concentration);
            return Analysis.Result.ScResults.FirstOrDefault(x =>
                x.DetectorName == assay.Detector.Name &&
                x.ChannelIndex == assay.ChannelIndex &&
                x.TaskType == AssayTaskType.Standard &&
                x.SampleId == sampleId
                );
        }
        public bool IsArchivedExperiment()
        {
            // The stored flag must equal bool.TrueString, "True", exactly; any other value or a
            // missing key counts as not archived.
            return Properties.Properties.Get("IsArchived") == true.ToString();
        }
        /// <summary>
        /// Neither serialized nor cloned.
        /// </summary>
        Detector _referenceDyeDetector;
        public Detector ReferenceDyeDetector
        {
            get
            {
                return _referenceDyeDetector;
            }
            set
            {
                _referenceDyeDetector = value;
            }
        }
        /// <summary>
        /// Neither serialized nor cloned.
        /// </summary>
        public ExperTemplateSettingContent TemplateSetting { get; set; }
        public string FileName
        {
            get;
            set;
        }
        /// <summary>
        /// Returns null, not an empty sequence, when there is no calibration or no crosstalk data.
        /// </summary>
        public IEnumerable<ChannelGain> GetCaliChannelGains()
        {
            if (Calibration != null && Calibration.Crosstalk != null)
            {
                return Calibration.Crosstalk.Gains;
            }
            return null;
        }
        public byte[] GetSamplingChannels()
        {
            // A crosstalk correction parameter measurement samples every valid channel. For
            // example, 4 valid channels give {1, 2, 3, 4}.
            if (ExperimentPurpose.IsCrosstalkCorrectionParameterMeasurement(this))
            {
                var chs = new byte[GetValidChannelCount()];
                for (int i = 0; i < chs.Length; i++)
                {
                    chs[i] = (byte)(i + 1);
                }
                return chs;
            }

            // Otherwise the channels come from the dyes used by detector assays, plus the passive
            // reference dye if it is set and not already in the list.
            List<string> dyeNames = Detectors.SelectMany(x => x.Assays.Select(y => y.DyeName)).Distinct().ToList();
            if (string.IsNullOrEmpty(Properties.PassiveReferenceDyeName) == false && dyeNames.Contains(Properties.PassiveReferenceDyeName)==false)
            {
                dyeNames.Add(Properties.PassiveReferenceDyeName);
            }
            // Maps each dye to its channel, then drops duplicates and sorts. For example, two dyes
            // on channel 2 and one on channel 1 give {1, 2}.
            return dyeNames.Select(x => Dyes.GetChannelByDye(x)).Distinct().OrderBy(x => x).ToArray();
        }
        #endregion Methods
    }
}
