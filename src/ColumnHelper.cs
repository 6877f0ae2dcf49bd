/*
 * Global column registry: a static ColumnSetting holds every column definition, and string keys
 * name the categories whose column-name lists live in that setting. SetCustomColumns rebuilds the
 * user-defined columns from localized names. It then prunes each category list of names that no
 * longer match a definition. ColumnSetting must be assigned before AllColumns or SetCustomColumns
 * is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 列帮助类
    /// </summary>
    public static class ColumnHelper
    {
        /// <summary>
        /// 无需本地化的名称集合
        /// </summary>
        public static string[] AllCategoryNames
        {
            // A new array is built on each get, so a caller can modify it without affecting other
            // callers.
            get
            {
                return new string[] {
                    Categoies.Sample,
                    Categoies.AbsoluteReport,
                    Categoies.HRMReport,
                    Categoies.SnpReport,
                    Categoies.Query,
                    Categoies.QueryCond,
                    Categoies.AbsoluteReportSetting,
                    Categoies.SnpReportSetting
                };
            }
        }
        /// <summary>
        /// Some stored key strings differ from their field names: AbsoluteReport is "Report" and
        /// AbsoluteReportSetting is "ReportSetting". Changing a value changes the key that
        /// GetColumnNames and SetColumnNames receive.
        /// </summary>
        public struct Categoies
        {
            public static readonly string Sample = "Sample";
            public static readonly string AbsoluteReport = "Report";
            public static readonly string HRMReport = "HRMReport";
            public static readonly string SnpReport = "SnpReport";
            public static readonly string Query = "Query";
            public static readonly string QueryCond = "QueryCond";
            public static readonly string AbsoluteReportSetting = "ReportSetting";
            public static readonly string SnpReportSetting = "SnpReportSetting";
        }
        public struct ColumnFlags
        {
            /// <summary>
            /// 必需的
            /// </summary>
            public static readonly string Required = "1";
            /// <summary>
            /// 可选的
            /// </summary>
            public static readonly string Optional = "2";
        }
        #region AllColumns
        public static IEnumerable<ColumnDef> AllColumns
        {
            get
            {
                return ColumnSetting.Columns;
            }
        }
        #endregion
        #region ColumnSetting 
        private static ColumnSetting _columnSetting;
        public static ColumnSetting ColumnSetting
        {
            get { return _columnSetting; }
            set { _columnSetting = value; }
        }
        #endregion

        /// <summary>
        /// All validation runs before any change, so a thrown ApplicationException leaves the
        /// columns untouched.
        /// </summary>
        public static void SetCustomColumns(string[] localizedNames)
        {
            // This pairwise check is case-sensitive through ==. {"Lot","Lot"} throws naming "Lot",
            // while {"Lot","lot"} passes.
            for (int i = 0; i < localizedNames.Length; i++)
            {
                for (int j = i + 1; j < localizedNames.Length; j++)
                {
                    if (localizedNames[i] == localizedNames[j])
                        throw new ApplicationException(I18nHelper.GetMessage("ColumnLocalizedNameDuplicateA",localizedNames[i]));
                }
            }
            // Built-in columns may not share a localized name with a new custom one. Existing
            // custom columns are skipped because they are about to be replaced.
            foreach (var column in ColumnSetting.Columns)
            {
                if (column.IsCustom())
                    continue;
                if (localizedNames.Any(x => column.GetLocalizedName() == x))
                    throw new ApplicationException(I18nHelper.GetMessage("ColumnLocalizedNameDuplicateA", column.GetLocalizedName()));
            }
            // ToArray snapshots the matches, so the removal loop does not enumerate the collection
            // it modifies.
            foreach (var item in ColumnSetting.Columns.Where(x => x.IsCustom()).ToArray())
            {
               ColumnSetting.Columns.Remove(item);
            }

            
            if (localizedNames != null && localizedNames.Length > 0)
            {
                for (int i = 0; i < localizedNames.Length; i++)
                {
                    var def = new ColumnDef();
                    def.Properties.Set("IsCustom", true.ToString());
                    // Names follow position: {"Batch","Lot"} becomes Item00 "Batch" and Item01
                    // "Lot". The format pads to two digits, so index 100 gives Item100. A category
                    // list that held Item01 keeps it, now pointing at the new name at that
                    // position.
                    def.Name = string.Format("Item{0:00}", i);
                    def.SetLocalizedName(localizedNames[i]);
                    def.DataType = ColumnDataType.String;
                    ColumnSetting.Columns.Add(def);
                }
            }
            #region 剔除那些定义被删除但是还存在的
            // When the list shrinks, say from three names to two, Item02 no longer exists and is
            // dropped from every category's name list here.
            foreach (var name in AllCategoryNames)
            {
                var columnNames = ColumnSetting.GetColumnNames(name);
                columnNames = columnNames
                              .Where(x => ColumnSetting.Columns.Any(y => y.Name == x))
                              .ToArray();
                ColumnSetting.SetColumnNames(name, columnNames);
            }
            #endregion
        }
    }
}
