/*
 * Describes one table column by its name, its data type and a string property bag that holds
 * per-language values. Localized entries are stored in Properties under keys that GetLocalizedKey
 * builds as "<language>.<key>", so SetLocalizedName and GetLocalizedName only meet when they use
 * the same language. A null or empty language falls back to the current UI language from
 * I18nHelper. AreEqual, DeepClone and the serialization pair cover all three members, and DataType
 * is written as a byte.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 列定义
    /// </summary>
    [Serializable]
    public class ColumnDef : ICesModel<ColumnDef>, ISerializable
    {
        /// <summary>
        /// 列名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 列的数据类型
        /// </summary>
        public ColumnDataType DataType { get; set; }

        /// <summary>
        /// 扩展属性（本地化名称、格式等）
        /// </summary>
        public StringProperties Properties { get; private set; }

        #region ctor
        /// <summary>
        /// A newly built column defaults to String and gets an empty property set, so Properties is
        /// not null after construction.
        /// </summary>
        public ColumnDef()
        {
            DataType = ColumnDataType.String;
            Properties = new StringProperties();
        }
        #endregion

        /// <summary>
        /// 获取本地化的列名
        /// </summary>
        /// <param name="langName">指定使用本地化的语言名称,为null则使用当前UI语言.</param>
        public string GetLocalizedName(string langName = null)
        {
            // Returns null when nothing was stored for that language, because StringProperties.Get
            // yields null for a missing key.
            return Properties.Get(GetLocalizedKey("Name", langName));
        }

        /// <summary>
        /// 设置本地化的列名
        /// </summary>
        /// <param name="name">本地化的列名</param>
        /// <param name="langName">指定使用本地化的语言名称,为null则使用当前UI语言.</param>
        public void SetLocalizedName(string name, string langName = null)
        {
            // Passing a null name removes the entry, since StringProperties.Set deletes keys whose
            // value is null.
            Properties.Set(GetLocalizedKey("Name", langName), name);
        }

        /// <summary>
        /// 获取本地化的值格式
        /// </summary>
        /// <param name="langName">指定使用本地化的语言名称,为null则使用当前UI语言.</param>
        public string GetLocalizedFormat(string langName)
        {
            // Unlike the name accessors, langName has no default value here, but null or empty
            // still means the current UI language.
            return Properties.Get(GetLocalizedKey("Format", langName));
        }

        /// <summary>
        /// Example: key "Name" with langName null under a Japanese UI gives "ja.Name". Only null or
        /// empty falls back, so an explicit "fr" gives "fr.Name" even though I18nHelper would map a
        /// French UI to "en".
        /// </summary>
        private static string GetLocalizedKey(string key, string langName)
        {
            if (string.IsNullOrEmpty(langName))
            {
                langName = I18nHelper.GetCurrentLangName();
            }

            return string.Format("{0}.{1}", langName, key);
        }

        #region ICesModel<ColumnDef> 成员

        public bool AreEqual(ColumnDef other)
        {
            if (other == null)
                return false;
            // Properties are compared by content through StringProperties.AreEqual, not by
            // reference.
            return Name == other.Name &&
                DataType == other.DataType &&
                Properties.AreEqual(other.Properties);
        }

        public ColumnDef DeepClone()
        {
            return new ColumnDef()
            {
                Name = Name,
                DataType = DataType,
                Properties = Properties.DeepClone()
            };
        }

        #endregion
        #region ISerializable Members
        /// <summary>
        /// This version number is written with each instance. The reading constructor reads it back
        /// but does not branch on it.
        /// </summary>
        private const int schema = 1;
        protected ColumnDef(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ColumnDef diserialize.");
            // The value is discarded, but the entry must still be present for the read to succeed.
            info.GetInt32("schema");
            Name = info.GetString("Name");
            // Round-trips the byte written in GetObjectData back to the enum.
            DataType = (ColumnDataType)info.GetByte("DataType");
            Properties = info.GetValue<StringProperties>("Properties");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Name", Name);
            info.AddValue("DataType", (byte)DataType);
            info.AddValue("Properties", Properties);
        }
        #endregion
    }
}
