/*
 * Converts column values between typed objects and text according to a ColumnDef's DataType, and
 * reads category flags from its Properties. Parse turns text into bool, Color, DateTime, double or
 * int, and otherwise keeps the raw string. GetDataType reports the CLR type that Parse produces.
 * AsString goes the other way by looking at the runtime value, and Format parses a value and then
 * applies the column's localized composite format. ToColorString writes the #RRGGBB text that the
 * Color branch of Parse accepts.
 */
namespace Qualero.LineGene.Models
{
    using System;
    using System.Drawing;

    /// <summary>
    /// ColumnDef的扩展方法.
    /// </summary>
    public static class ColumnDefExtension
    {
        /// <summary>
        /// 当前列是否为日期时间或者日期列.
        /// </summary>
        /// <param name="clmnDef">列定义.</param>
        /// <returns>是否为日期列.</returns>
        public static bool IsDateOrTime(this ColumnDef clmnDef)
        {
            return clmnDef.DataType == ColumnDataType.DateTime || clmnDef.DataType == ColumnDataType.Date;
        }

        /// <summary>
        /// 根据列的数据类型将数据以字符串的形式返回.
        /// </summary>
        /// <param name="clmnDef">列定义.</param>
        /// <param name="value">数据值.</param>
        /// <returns>以字符串表示的数据.</returns>
        public static string AsString(this ColumnDef clmnDef, object value)
        {
            // The column definition is not consulted here; the output depends only on the runtime
            // type of value, so dates use a fixed pattern and colors lose their alpha channel.
            if (value == null)
            {
                return null;
            }

            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }

            if (value is Color)
            {
                return ToColorString((Color)value);
            }

            return value.ToString();
        }

        /// <summary>
        /// 根据列的数据类型将数据进行转换.
        /// </summary>
        /// <param name="clmnDef">列定义.</param>
        /// <param name="value">数据值.</param>
        /// <returns>被转换的数据类型.</returns>
        public static object Parse(this ColumnDef clmnDef, string value)
        {
            if (clmnDef.DataType == ColumnDataType.Boolean)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }

                // Lowering first makes the match case-insensitive, so "YES" and "True" give true;
                // empty or unrecognized text such as "no" or "1" gives false.
                value = value.ToLower();
                return value == "是" || value == "y" || value == "yes" || value == "true";
            }

            if (clmnDef.DataType == ColumnDataType.Color)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return Color.Transparent;
                }

                if (value.StartsWith("#"))
                {
                    // #FF1122
                    if (value.Length == 7)
                    {
                        // Six hex digits give an opaque color: "#FF1122" becomes A 255, R 255, G
                        // 17, B 34. Non-hex digits make Convert.ToInt32 throw a FormatException.
                        return Color.FromArgb(255, Convert.ToInt32(value.Substring(1, 2), 16), Convert.ToInt32(value.Substring(3, 2), 16), Convert.ToInt32(value.Substring(5, 2), 16));
                    }

                    if (value.Length == 4)
                    {
                        // The three-digit short form doubles each digit, so "#F0A" is read as FF,
                        // 00, AA.
                        return Color.FromArgb(255, Convert.ToInt32(value.Substring(1, 1) + value.Substring(1, 1), 16), Convert.ToInt32(value.Substring(2, 1) + value.Substring(2, 1), 16), Convert.ToInt32(value.Substring(3, 1) + value.Substring(3, 1), 16));
                    }

                    return Color.FromName(value);
                }
                else
                {
                    int argb;
                    // Without a leading # an integer string is taken as a packed ARGB value, and
                    // any other text is looked up as a color name.
                    return int.TryParse(value, out argb) ? Color.FromArgb(argb) : Color.FromName(value);
                }
            }

            if (IsDateOrTime(clmnDef))
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                DateTime dt;
                // Empty text, or text that DateTime.TryParse rejects under the current culture,
                // yields null rather than throwing; failures are only logged.
                if (!DateTime.TryParse(value, out dt))
                {
                    AppDebuger.Debug.Out("ColumnDefExtension.Parse {0} to DateTime failed.", value);
                    return null;
                }

                return dt;
            }

            if (clmnDef.DataType == ColumnDataType.Double)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                double dbl;
                if (!double.TryParse(value, out dbl))
                {
                    AppDebuger.Debug.Out("ColumnDefExtension.Parse {0} to double failed.", value);
                    return null;
                }

                return dbl;
            }

            if (clmnDef.DataType == ColumnDataType.Integer)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return null;
                }

                int i32;
                if (!int.TryParse(value, out i32))
                {
                    AppDebuger.Debug.Out("ColumnDefExtension.Parse {0} to integer failed.", value);
                    return null;
                }

                return i32;
            }

            // String columns and any other data type return the text unchanged.
            return value;
        }

        /// <summary>
        /// 格式化值.
        /// </summary>
        /// <param name="clmnDef">列定义.</param>
        /// <param name="value">属性值.</param>
        /// <returns>格式化后的结果.</returns>
        public static string Format(this ColumnDef clmnDef, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // A null language argument is passed; when the column has no format the text is
            // returned as it is.
            string format = clmnDef.GetLocalizedFormat(null);
            if (string.IsNullOrEmpty(format))
            {
                return value;
            }

            // The value is parsed first so numeric and date format specifiers apply: with format
            // "{0:F2}" on a Double column, "3.14159" becomes "3.14". A failed parse gives null,
            // which string.Format renders as an empty placeholder.
            return string.Format(format, clmnDef.Parse(value));
        }

        /// <summary>
        /// 获取列对应的数据类型.
        /// </summary>
        /// <param name="clmnDef">列定义.</param>
        /// <returns>对应的数据类型.</returns>
        public static Type GetDataType(this ColumnDef clmnDef)
        {
            // Follows the same branch order as Parse, so the returned type matches what Parse
            // yields for non-empty valid input, with string as the fallback.
            if (clmnDef.DataType == ColumnDataType.Boolean)
            {
                return typeof(bool);
            }

            if (clmnDef.DataType == ColumnDataType.Color)
            {
                return typeof(Color);
            }

            if (clmnDef.IsDateOrTime())
            {
                return typeof(DateTime);
            }

            if (clmnDef.DataType == ColumnDataType.Double)
            {
                return typeof(double);
            }

            if (clmnDef.DataType == ColumnDataType.Integer)
            {
                return typeof(int);
            }

            return typeof(string);
        }

        /// <summary>
        /// 将颜色转化为html样式的字符串.
        /// </summary>
        /// <param name="c">颜色.</param>
        /// <returns>表示颜色的字符串.</returns>
        public static string ToColorString(this Color c)
        {
            // Each channel is written as uppercase hex padded to two digits and alpha is dropped;
            // R 10, G 255, B 0 gives "#0AFF00".
            return string.Format("#{0}{1}{2}", c.R.ToString("X").PadLeft(2, '0'), c.G.ToString("X").PadLeft(2, '0'), c.B.ToString("X").PadLeft(2, '0'));
        }

        public static bool IsCustom(this ColumnDef column)
        {
            // Any non-null value stored under the IsCustom key marks the column as custom.
            return column.Properties.Get("IsCustom") != null;
        }

        public static bool IsOptional(this ColumnDef column, string categoryName)
        {
            // Custom columns count as optional in every category; otherwise the category's flag
            // must equal the Optional flag.
            return column.IsCustom() || column.Properties.Get(categoryName) == ColumnHelper.ColumnFlags.Optional;
        }

        public static bool IsRequired(this ColumnDef column, string categoryName)
        {
            // Unlike IsOptional, custom columns get no special case here.
            return column.Properties.Get(categoryName) == ColumnHelper.ColumnFlags.Required;
        }
    }
}
