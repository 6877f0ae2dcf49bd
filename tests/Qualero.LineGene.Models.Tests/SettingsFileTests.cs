/*
 * Saves each registered settings and calibration model through a ModelFileHelper model file, loads
 * it back and checks that the loaded copy equals the original. It also checks that reading the
 * file's content detects the same model type. The single test builds one filled-in instance per
 * model, several taken from an analysed relative-quantification experiment, and passes each to the
 * private RoundTrip.
 */
using System.IO;
using System.Runtime.Serialization;
using Qualero.LineGene.Models;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 设置与校正文件（ModelFileHelper 登记的其余12种模型）。
    /// </summary>
    public class SettingsFileTests
    {
        [Fact]
        public void EachRegisteredSettingsModelSavesAndLoadsBackEqual()
        {
            // The analysed relative experiment supplies filled-in detectors, dyes and the
            // relative-quantification setting and result used for the study.
            var exp = TestExperiments.CreateAnalysedRelative();
            RoundTrip(exp.Detectors);
            RoundTrip(exp.Dyes);
            RoundTrip(new CaliFlrProportion { Proportions = new[] { 1.0, 0.93, 0.88 } });
            // One intensity is set in the background so the comparison covers stored data and not
            // only an empty grid.
            var background = new CaliBackground(3, 4, 2);
            background.SetIntensity(2, 3, 1, 512.5);
            RoundTrip(background);
            RoundTrip(new MeasuredReferenceGain { new DyeReferenceGain { DyeName = "ROX", Channel = 4, Gain = 7 } });
            var crosstalk = new CaliCrosstalk();
            // Gains and a melt intensity are filled in so the crosstalk coefficients carry real
            // data through the file.
            var coe = new DyeCoe(30, 5) { DyeName = "FAM", Gains = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 } };
            coe.SetMeltIntensity(1, 33, 0.25);
            crosstalk.DyeCoes.Add(coe);
            crosstalk.Gains.Add(new ChannelGain(1, new[] { 10.0, 20.0, 40.0 }) { MaxGain = 2 });
            RoundTrip(crosstalk);

            var columns = new ColumnSetting();
            var column = new ColumnDef { Name = KnownColumns.SampleName, DataType = ColumnDataType.String };
            column.SetLocalizedName("Sample name", I18nHelper.EN);
            columns.Columns.Add(column);
            columns.SetColumnNames(ColumnHelper.Categoies.Sample, new[] { KnownColumns.SampleName });
            RoundTrip(columns);
            var system = new SystemSetting();
            system.Properties.Set("AppTitle", "LineGene");
            system.Channel.ValidChannelCount = 4;
            system.Channel.Channels.Add(new ChannelItemSetting { Channel = 0, MinWaveLength = 470, MaxWaveLength = 520 });
            system.ColumnSetting.Columns.Add(column.DeepClone());
            // The value is set through Properties with the key "AppTitle", and the test expects it
            // back through the loaded object's AppTitle property.
            Assert.Equal("LineGene", RoundTrip(system).AppTitle);

            RoundTrip(new ReportPrintSetting { PrinterName = "P1", IsDefaultPrinterUsed = true, IsPrintOneAssayPerReport = true });
            var qc = new QcSetting();
            qc.Rules.Add(KnownQcRules.GetDefaultRule(KnownQcRules.NcAmp));
            RoundTrip(qc);
            var study = new GeneStudyInfo { StudyName = "Study", RqSetting = exp.Analysis.Setting.RqSetting, RqResult = exp.Analysis.Result.RqResult };
            study.Experiments.Add(new StudyExperiment(exp, "exp.pcr"));
            RoundTrip(study);
            RoundTrip(new NegativeJudgementSetting(1e3, 35, NegativeJudgementTargets.Ct) { PrintReferenceValue = "<1.00e+03" });
        }

        /// <summary>
        /// ISerializable is required in addition to ICesModel&lt;T&gt;. Each call writes into its
        /// own new temporary directory, so models that share a type name cannot overwrite each
        /// other's files.
        /// </summary>
        private static T RoundTrip<T>(T model) where T : class, ISerializable, ICesModel<T>
        {
            var path = TestExperiments.TempPath(typeof(T).Name);
            var file = ModelFileHelper.CreateModelFile<T>(path);
            file.Save(model);

            var loaded = file.Load();

            Assert.NotSame(model, loaded);
            Assert.True(loaded.AreEqual(model), typeof(T).Name);
            // The file is reopened so the type is detected from its stored content. The using
            // block closes the stream before the method returns.
            using (var stream = File.OpenRead(path))
            {
                Assert.Equal(typeof(T), ModelFileHelper.DetectModelType(stream));
            }
            return loaded;
        }
    }
}
