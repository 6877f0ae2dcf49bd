/*
 * Groups channel settings, column settings and a string property table into one settings object.
 * The three parts are created by the constructor or read from the stream, and DeepClone is the
 * only other place that replaces them. Equality, cloning and serialization handle each part in
 * turn. AppTitle and LangName are read-only shortcuts that fetch fixed keys from the property
 * table.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 配置类的基类
    /// </summary>
    [Serializable]
    public class SystemSetting : ICesModel<SystemSetting>,
        ISerializable
    {
        private const int schema = 1;
        /// <summary>
        /// 通道设置
        /// </summary>
        public ChannelSetting Channel
        {
            get; private set;
        }

        /// <summary>
        /// 列集合设置
        /// </summary>
        public ColumnSetting ColumnSetting
        {
            get;
            private set;
        }

        /// <summary>
        /// 属性表
        /// </summary>
        public StringProperties Properties
        {
            get; private set;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemSetting()
        {
            // All three parts exist from construction, and AreEqual, DeepClone and GetObjectData
            // use them without null checks.
            Channel = new ChannelSetting();
            Properties = new StringProperties();
            this.ColumnSetting = new ColumnSetting();
        }
         
        /// <summary>
        /// 判断和另一个配置对象是否相等
        /// </summary>
        /// <param name="other">另一个配置对象</param>
        /// <returns>是否相等</returns>
        public bool AreEqual(SystemSetting other)
        {
            // Stops at the first part that differs, checking channel settings first, then
            // properties, then columns.
            if (!Channel.AreEqual(other.Channel))
            {
                return false;
            }
            if (!Properties.AreEqual(other.Properties))
            {
                return false;
            }
            if (!this.ColumnSetting.AreEqual(other.ColumnSetting))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 创建一个当前对象的完整克隆
        /// </summary>
        /// <returns>克隆</returns>
        public SystemSetting DeepClone()
        {
            // Each part goes through its own DeepClone, and the clone's ColumnSetting starts
            // unfrozen.
            var result = new SystemSetting
                             {
                                 Channel = Channel.DeepClone(),
                                 Properties = Properties.DeepClone(),
                                 ColumnSetting = this.ColumnSetting.DeepClone()
                             };
            return result;
        }

        /// <summary>
        /// 反序列化构造方法
        /// </summary>
        protected SystemSetting(
            SerializationInfo info,
            StreamingContext context)
        {
            AppDebuger.Debug.Out("SystemConfig diserialize.");
            // Only version 1 exists, so the stored version is read but not consulted.
            var schema = info.GetInt32("schema");
            Channel = info.GetValue<ChannelSetting>("Channel");
            Properties = info.GetValue<StringProperties>("Properties");
            this.ColumnSetting = info.GetValue<ColumnSetting>("ColumnSetting");
        }

        /// <summary>
        /// 返回序列化所需要的数据
        /// </summary>
        public virtual void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Channel", Channel);
            info.AddValue("Properties", Properties);
            info.AddValue("ColumnSetting", this.ColumnSetting);
        }

        #region 常用功能缓存

        /// <summary>
        /// 系统的 Title
        /// </summary>
        public string AppTitle
        {
            get
            {
                // Reads the table on every call, so a change in Properties shows at once; the
                // result is whatever Get returns for the key.
                return Properties.Get("AppTitle");
            }
        }

        /// <summary>
        /// 显示的语言
        /// </summary>
        public string LangName
        {
            get
            {
                return Properties.Get("LangName");
            }
        }
        #endregion

    }
}
