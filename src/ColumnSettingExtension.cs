/*
 * Named shortcuts over ColumnSetting that pass a fixed key from ColumnHelper.Categoies to
 * GetColumns, GetMeltColumns or GetColumnNames, so callers need not repeat the category strings.
 * The first group returns column definitions and the second returns stored name arrays.
 */
using System.Collections.Generic;
using Qualero.LineGene.Models;

namespace Qualero.LineGene.Models
{
    public static class ColumnSettingExtension
    {
        public static IEnumerable<ColumnDef> GetSampleColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.Sample);
        }
        /// <summary>
        /// Uses the key "Report", which is the value of Categoies.AbsoluteReport.
        /// </summary>
        public static IEnumerable<ColumnDef> GetAbsoluteReportColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.AbsoluteReport);
        }
        public static IEnumerable<ColumnDef> GetHRMReportColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.HRMReport);
        }
        public static IEnumerable<ColumnDef> GetSnpReportColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.SnpReport);
        }
        public static IEnumerable<ColumnDef> GetQueryColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.Query);
        }
        public static IEnumerable<ColumnDef> GetQueryCondColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.QueryCond);
        }
        public static IEnumerable<ColumnDef> GetAbsoluteReportSettingColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.AbsoluteReportSetting);
        }
        /// <summary>
        /// Uses the same AbsoluteReportSetting key as GetAbsoluteReportSettingColumns but calls
        /// GetMeltColumns instead of GetColumns. Melt and absolute report setting columns therefore
        /// come from one category entry.
        /// </summary>
        public static IEnumerable<ColumnDef> GetMeltReportSettingColumns(this ColumnSetting setting)
        {
            return setting.GetMeltColumns(ColumnHelper.Categoies.AbsoluteReportSetting);
        }
        public static IEnumerable<ColumnDef> GetSnpReportSettingColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.SnpReportSetting);
        }
        public static string[] SampleColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.Sample);
        }
        /// <summary>
        /// Reads the AbsoluteReport ("Report") list. No name-array shortcut exists here for the HRM
        /// or SNP categories, so their lists are reached by passing the key to GetColumnNames
        /// directly.
        /// </summary>
        public static string[] ReportColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.AbsoluteReport);
        }
        public static string[] QueryColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.Query);
        }
        public static string[] QueryCondColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.QueryCond);
        }
        /// <summary>
        /// Reads the "ReportSetting" key, the same one the absolute and melt report setting column
        /// shortcuts use.
        /// </summary>
        public static string[] ReportSettingColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.AbsoluteReportSetting);
        }
    }
}
