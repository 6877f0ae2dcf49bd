/*
 * Checks text that the user sees: task names and formatted concentrations in chosen UI languages,
 * the clamping and rounding of concentrations, and the localized message when a model file fails
 * to load. Every check runs inside UiLanguage.Run, which switches both the UI culture and the
 * formatting culture and then restores them, so the expected strings do not depend on the
 * machine's own settings.
 */
using System;
using System.Globalization;
using System.IO;
using Qualero.LineGene.Models;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 浓度的格式化与规整、任务名称和模型文件加载异常的本地化文本。
    /// </summary>
    public class TextTests
    {
        [Fact]
        public void TaskNamesAndConcentrationsReadAsTheUserSeesThem()
        {
            var exp = TestExperiments.Create();
            // Well 2, channel 0 holds Create's standard task for A1 at 1e3, and its detector task
            // is the well's only task.
            var standard = exp.GetAssayTask(2, 0);
            var detectorTask = exp.Plate.Wells[2].Tasks[0];

            UiLanguage.Run("zh-CN", () =>
            {
                Assert.Equal("标准品", standard.TaskName);
                Assert.Equal("标准品", detectorTask.TaskName);
                Assert.Equal("阴性", DetectorHelper.GetTaskName(AssayTaskType.Negative));
            });
            UiLanguage.Run("ja-JP", () => Assert.Equal("標準", detectorTask.TaskName));
            UiLanguage.Run("en-US", () =>
            {
                Assert.Equal("Standard", standard.TaskName);
                Assert.Equal("1.00e+03", ConcentrationHelper.Format(standard.KnownConcentration));
                // 123456.7 is rounded to three significant digits, giving 1.23e5, the same
                // precision as the "1.00e+03" format.
                Assert.Equal(1.23e5, ConcentrationHelper.NormalizeConcentration(123456.7));
            });
        }

        [Fact]
        public void EveryTaskTypeHasATextInEachLanguage()
        {
            // The test only requires that no name contains the enum type name. This catches any
            // task type that has no text in a language, without fixing every translation.
            foreach (var culture in new[] { "en-US", "zh-CN", "ja-JP", "fr-FR" })
            {
                UiLanguage.Run(culture, () =>
                {
                    foreach (AssayTaskType type in Enum.GetValues(typeof(AssayTaskType)))
                    {
                        Assert.DoesNotContain("AssayTaskType", DetectorHelper.GetTaskName(type));
                    }
                });
            }
            UiLanguage.Run("fr-FR", () => Assert.Equal("Positive A12", DetectorHelper.GetTaskName(AssayTaskType.PositiveA12)));
        }

        [Fact]
        public void ConcentrationIsClampedToItsBoundsAndZeroFormatsPlain()
        {
            UiLanguage.Run("en-US", () =>
            {
                // Zero formats as plain "0", while other values use a two-decimal exponent form,
                // so -0.0025 becomes "-2.50e-03".
                Assert.Equal("0", ConcentrationHelper.Format(0));
                Assert.Equal("-2.50e-03", ConcentrationHelper.Format(-0.0025));
                // Zero and negative values are raised to MinConcentration and 1e20 is lowered to
                // MaxConcentration. 9.994e12 is rounded to three significant digits, 9.99e12.
                Assert.Equal(ConcentrationHelper.MinConcentration, ConcentrationHelper.NormalizeConcentration(0));
                Assert.Equal(ConcentrationHelper.MinConcentration, ConcentrationHelper.NormalizeConcentration(-5));
                Assert.Equal(ConcentrationHelper.MaxConcentration, ConcentrationHelper.NormalizeConcentration(1e20));
                Assert.Equal(9.99e12, ConcentrationHelper.NormalizeConcentration(9.994e12));
            });
        }

        [Fact]
        public void LoadFailureMessageNamesTheFileInTheUiLanguage()
        {
            // The file holds text that is not a model, so each Load is expected to throw
            // ModelFileLoadException with the path in its localized message.
            var path = TestExperiments.TempPath("broken.pcr");
            File.WriteAllText(path, "not a model file");
            var file = ModelFileHelper.CreateModelFile<Experiment>(path);

            UiLanguage.Run("zh-CN", () =>
                Assert.Equal("加载模型文件“" + path + "”失败。", Assert.Throws<ModelFileLoadException>(() => file.Load()).Message));
            UiLanguage.Run("ja-JP", () =>
                Assert.Equal("モデルファイル「" + path + "」を読み込めませんでした。", Assert.Throws<ModelFileLoadException>(() => file.Load()).Message));
        }
    }

    /// <summary>
    /// 在指定的UI语言（及同名的区域格式）下执行测试代码，之后恢复原来的语言。
    /// </summary>
    internal static class UiLanguage
    {
        /// <summary>
        /// Both cultures are saved before the switch and restored in finally, so an assertion that
        /// throws does not leave its culture on the thread for later tests.
        /// </summary>
        public static void Run(string cultureName, Action action)
        {
            var ui = CultureInfo.CurrentUICulture;
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo(cultureName);
                CultureInfo.CurrentCulture = new CultureInfo(cultureName);
                action();
            }
            finally
            {
                CultureInfo.CurrentUICulture = ui;
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
