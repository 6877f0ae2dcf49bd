/*
 * Reduces the current UI culture to one of three supported language codes and reads format strings
 * from the assembly's I18nMessages resources. Both methods depend on the calling thread's
 * CurrentUICulture, which also decides which resource file ResourceManager consults.
 */
namespace Qualero.LineGene.Models
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// 多语言帮助类。文本随程序集发布：I18nMessages.restext（英文），I18nMessages.zh.restext，I18nMessages.ja.restext。
    /// </summary>
    public static class I18nHelper
    {
        /// <summary>
        /// 英文
        /// </summary>
        public static readonly string EN = "en";

        /// <summary>
        /// 中文
        /// </summary>
        public static readonly string ZH = "zh";

        /// <summary>
        /// 日文
        /// </summary>
        public static readonly string JA = "ja";

        /// <summary>
        /// Lookups fall back along the culture chain to the neutral resources when a
        /// culture-specific entry is missing.
        /// </summary>
        private static readonly ResourceManager Messages =
            new ResourceManager("Qualero.LineGene.Models.I18nMessages", typeof(I18nHelper).Assembly);

        /// <summary>
        /// 获取当前UI语言的名称（EN、ZH或JA，其他语言按EN处理）
        /// </summary>
        /// <returns>语言名称</returns>
        public static string GetCurrentLangName()
        {
            var name = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Example: culture "zh-CN" gives "zh", while "de-DE" gives "de" and is mapped to "en".
            return name == ZH || name == JA ? name : EN;
        }

        /// <summary>
        /// 获取当前UI语言的消息文本
        /// </summary>
        /// <param name="key">消息标识</param>
        /// <param name="args">格式化参数</param>
        /// <returns>消息文本，没有该消息时返回消息标识</returns>
        public static string GetMessage(string key, params object[] args)
        {
            // When the key is missing, the key itself becomes the format string, so braces inside
            // a key are read as placeholders.
            return string.Format(Messages.GetString(key) ?? key, args);
        }
    }
}
