/*
 * Checks column definitions: the shared static column setting in ColumnHelper, custom columns
 * stored under Item00, Item01 and so on, per-category column name lists, parsing and formatting of
 * values by data type, and sample column values. CreateCurrentSetting builds three built-in
 * columns with English and Chinese names and installs them as the current static setting.
 * Custom-column changes made through ColumnHelper then act on that same object, which the tests
 * inspect afterwards. UiLanguage.Run runs a delegate under a given UI culture, and that culture
 * decides localized names, error messages and value formats.
 */
using System;
using System.Drawing;
using System.Linq;
using Qualero.LineGene.Models;
using Xunit;

namespace Qualero.LineGene.Models.Tests
{
    /// <summary>
    /// 列设置、自定义列、列值的解析与格式化、样品的列值。
    /// 所有用到静态 ColumnHelper.ColumnSetting 的测试都在本类中（xunit 并行运行不同的类）。
    /// </summary>
    public class ColumnTests
    {
        private static readonly string SampleCategory = ColumnHelper.Categoies.Sample;

        /// <summary>
        /// 三个内置列（英文名 "Xxx (en)"，中文名 "Xxx（中）"）的列设置，同时设为 ColumnHelper 的当前设置。
        /// </summary>
        private static ColumnSetting CreateCurrentSetting()
        {
            var setting = new ColumnSetting();
            foreach (var name in new[] { KnownColumns.SampleId, KnownColumns.SampleName, KnownColumns.ReferenceConcentration })
            {
                var def = new ColumnDef { Name = name };
                def.SetLocalizedName(name + " (en)", I18nHelper.EN);
                def.SetLocalizedName(name + "（中）", I18nHelper.ZH);
                // Built-in columns are marked Required for the sample category, while custom
                // columns come out Optional.
                def.Properties.Set(SampleCategory, ColumnHelper.ColumnFlags.Required);
                setting.Columns.Add(def);
            }
            // Later SetCustomColumns calls act on whichever setting is current, so the returned
            // object is the one they change.
            ColumnHelper.ColumnSetting = setting;
            return setting;
        }

        [Fact]
        public void CustomColumnsReplaceTheOldOnesInEveryCategory()
        {
            UiLanguage.Run("en-US", () =>
            {
                var setting = CreateCurrentSetting();
                // The three custom names are stored as Item00, Item01 and Item02, in that order.
                ColumnHelper.SetCustomColumns(new[] { "Ward", "Bed", "Doctor" });
                setting.SetColumnNames(SampleCategory, new[] { "SampleId", "Item02", "Item00" });
                setting.SetColumnNames(ColumnHelper.Categoies.Query, new[] { "Item02" });
                setting.SetColumnNames(ColumnHelper.Categoies.HRMReport, new[] { "SampleId", "Item02" });

                // Shrinking the list to two names removes Item02 from every category list and
                // keeps the remaining order: the sample list keeps SampleId and Item00, the query
                // list becomes empty, and the HRM report list keeps SampleId.
                ColumnHelper.SetCustomColumns(new[] { "Ward", "Bed" });

                Assert.Equal(new[] { "SampleId", "SampleName", "ReferenceConcentration", "Item00", "Item01" },
                    ColumnHelper.AllColumns.Select(c => c.Name));
                Assert.Equal(new[] { "SampleId", "Item00" }, setting.SampleColumnNames());
                Assert.Empty(setting.QueryColumnNames());
                Assert.Equal(new[] { "SampleId" }, setting.GetColumnNames(ColumnHelper.Categoies.HRMReport));
                var ward = setting.GetSampleColumns().Last();
                // A custom column's localized name is the name that was given, whatever the
                // language.
                Assert.Equal("Ward", ward.GetLocalizedName());
                Assert.True(ward.IsCustom() && ward.IsOptional(SampleCategory) && !ward.IsRequired(SampleCategory));
                var id = setting.GetSampleColumns().First();
                Assert.True(!id.IsCustom() && id.IsRequired(SampleCategory) && !id.IsOptional(SampleCategory));
            });
        }

        [Fact]
        public void DuplicateOrClashingCustomNamesAreRefusedInTheUiLanguage()
        {
            var setting = CreateCurrentSetting();
            UiLanguage.Run("zh-CN", () =>
            {
                // A duplicate inside the list, or a name equal to a built-in name in the current
                // UI language, raises ApplicationException with a message in that language.
                var ex = Assert.Throws<ApplicationException>(() => ColumnHelper.SetCustomColumns(new[] { "床号", "病区", "床号" }));
                Assert.Equal("列名“床号”已存在。", ex.Message);
                ex = Assert.Throws<ApplicationException>(() => ColumnHelper.SetCustomColumns(new[] { "SampleName（中）" }));
                Assert.Equal("列名“SampleName（中）”已存在。", ex.Message);

                // 只与当前语言的内置列名比较；已有的自定义列名可以再用
                ColumnHelper.SetCustomColumns(new[] { "SampleName (en)" });
                ColumnHelper.SetCustomColumns(new[] { "SampleName (en)" });
                // The count is three built-in columns plus one custom column; calling twice did
                // not add a second custom column.
                Assert.Equal(4, setting.Columns.Count);
            });
            // Under en-US the same name now clashes with the English built-in name.
            UiLanguage.Run("en-US", () =>
                Assert.Equal("Column name 'SampleName (en)' already exists.",
                    Assert.Throws<ApplicationException>(() => ColumnHelper.SetCustomColumns(new[] { "SampleName (en)" })).Message));
        }

        [Fact]
        public void CategoriesListOnlyDefinedColumnsRefuseCommasAndFreeze()
        {
            var setting = CreateCurrentSetting();
            var report = ColumnHelper.Categoies.AbsoluteReportSetting;
            // An unknown name such as "Gone" is kept in the stored list but skipped when the list
            // is resolved to columns.
            setting.SetColumnNames(report, new[] { "SampleName", "Gone", "ReferenceConcentration" });

            Assert.Equal(new[] { "SampleName", "ReferenceConcentration" }, setting.GetAbsoluteReportSettingColumns().Select(c => c.Name));
            Assert.Equal(new[] { "SampleName" }, setting.GetMeltReportSettingColumns().Select(c => c.Name));
            // A name containing a comma is refused, and the failed call leaves the earlier
            // three-name list as it was.
            Assert.Throws<ArgumentException>(() => setting.SetColumnNames(report, new[] { "SampleId", "A,B" }));
            Assert.Equal(3, setting.ReportSettingColumnNames().Length);
            // A clone keeps the raw stored list, including the unknown name.
            Assert.Equal(new[] { "SampleName", "Gone", "ReferenceConcentration" }, setting.DeepClone().ReportSettingColumnNames());

            // Once frozen, the setting, its column collection and custom-column changes through
            // ColumnHelper all throw; after Unfreeze they work again.
            setting.Freeze();
            Assert.Throws<Exception>(() => setting.SetColumnNames(report, new[] { "SampleId" }));
            Assert.Throws<Exception>(() => setting.Columns.Add(new ColumnDef()));
            Assert.Throws<Exception>(() => setting.Columns = new ColumnDefCollection());
            Assert.Throws<Exception>(() => ColumnHelper.SetCustomColumns(new[] { "Ward" }));
            setting.Unfreeze();
            ColumnHelper.SetCustomColumns(new[] { "Ward" });
            Assert.Equal(4, setting.Columns.Count);
        }

        [Fact]
        public void ValuesParseFormatAndPrintByColumnType()
        {
            UiLanguage.Run("en-US", () =>
            {
                var types = new[] { ColumnDataType.String, ColumnDataType.Integer, ColumnDataType.Double, ColumnDataType.DateTime,
                    ColumnDataType.Boolean, ColumnDataType.Color, ColumnDataType.Date };
                // Color maps to System.Drawing.Color, and both Date and DateTime map to DateTime.
                Assert.Equal(new[] { typeof(string), typeof(int), typeof(double), typeof(DateTime), typeof(bool), typeof(Color), typeof(DateTime) },
                    types.Select(t => new ColumnDef { DataType = t }.GetDataType()));

                var integer = new ColumnDef { DataType = ColumnDataType.Integer };
                Assert.Equal(12, integer.Parse("12"));
                // Parse returns null instead of throwing when the text does not fit the type, as
                // with "1.5" for an integer, an empty double or text that is not a date.
                Assert.Null(integer.Parse("1.5"));
                var dbl = new ColumnDef { DataType = ColumnDataType.Double };
                Assert.Equal(1.5, dbl.Parse("1.5"));
                Assert.Null(dbl.Parse(""));
                var date = new ColumnDef { DataType = ColumnDataType.Date };
                var day = new DateTime(2024, 5, 6, 7, 8, 9);
                Assert.Equal(day, date.Parse(date.AsString(day)));
                // The Date type still formats and parses the time of day, so the value round-trips
                // to the second.
                Assert.Equal("2024-05-06 07:08:09", date.AsString(day));
                Assert.Null(date.Parse("not a date"));
                var flag = new ColumnDef { DataType = ColumnDataType.Boolean };
                // "Yes", "是" and "Y" parse as true; "no" and null parse as false.
                Assert.Equal(new object[] { true, true, true, false, false }, new[] { "Yes", "是", "Y", "no", null }.Select(flag.Parse));
                var color = new ColumnDef { DataType = ColumnDataType.Color };
                // A colour written by AsString reads back with alpha 255, and the short form
                // "#f12" doubles each digit into FF, 11 and 22.
                Assert.Equal(Color.FromArgb(255, 0x12, 0xAB, 0x0F), color.Parse(color.AsString(Color.FromArgb(0x12, 0xAB, 0x0F))));
                Assert.Equal(Color.FromArgb(255, 0xFF, 0x11, 0x22), color.Parse("#f12"));
                Assert.Equal(Color.Red.ToArgb(), ((Color)color.Parse("Red")).ToArgb());
                // Colour names and ARGB integers written as text are both accepted, and empty text
                // gives Transparent.
                Assert.Equal(Color.Blue.ToArgb(), ((Color)color.Parse(Color.Blue.ToArgb().ToString())).ToArgb());
                Assert.Equal(Color.Transparent, color.Parse(""));
                Assert.Equal("text", new ColumnDef().Parse("text"));
                Assert.Null(new ColumnDef().AsString(null));

                // Format looks up the "<language>.Format" property for the current UI language, so
                // 1.5 gives "1.50 ng" in English, 1.54 gives "1.5" in Chinese, and empty text
                // stays empty.
                dbl.Properties.Set("en.Format", "{0:0.00} ng");
                dbl.Properties.Set("zh.Format", "{0:0.0}");
                Assert.Equal("1.50 ng", dbl.Format("1.5"));
                Assert.Equal("", dbl.Format(""));
                // A column with no format property returns the text unchanged.
                Assert.Equal("1.5", integer.Format("1.5"));
                UiLanguage.Run("zh-CN", () => Assert.Equal("1.5", dbl.Format("1.54")));
            });
        }

        [Fact]
        public void SampleReadsIdAndColorItselfAndRefusesToSetThem()
        {
            // SampleId and Color are read from the sample's own id and its RenderSetting.BackColor
            // as "#RRGGBB", and Set refuses both. Other names are stored as free values and read
            // back as null when absent, while an empty name throws ArgumentNullException.
            var sample = new Sample("S1");
            sample.RenderSetting.BackColor = Color.FromArgb(0x12, 0x34, 0x56);
            sample.Set("Ward", "3");
            sample.Set(KnownColumns.SampleName, "blood");

            Assert.Equal("S1", sample.Get(KnownColumns.SampleId));
            Assert.Equal("#123456", sample.Get(KnownColumns.Color));
            Assert.Equal("3", sample.Get("Ward"));
            Assert.Equal("blood", sample.SampleName);
            Assert.Null(sample.Get("Bed"));
            Assert.Throws<ArgumentException>(() => sample.Set(KnownColumns.SampleId, "S2"));
            Assert.Throws<ArgumentException>(() => sample.Set(KnownColumns.Color, "#000000"));
            Assert.Throws<ArgumentNullException>(() => sample.Set("", "x"));
            Assert.Equal("S1", sample.SampleId);
        }
    }
}
