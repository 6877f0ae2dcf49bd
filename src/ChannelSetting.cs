/*
 * Describes the channel layout: ChannelSetting holds a count of valid channels and an ordered list
 * of ChannelItemSetting entries, each with a channel number and a wavelength range. Equality
 * compares the count, then the lists position by position, and cloning copies every item. Both
 * types write schema version 1, and the list is stored through AddList and read back through
 * ReadList under "Channels".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 通道设置
    /// </summary>
    [Serializable]
    public class ChannelSetting : ICesModel<ChannelSetting>,
        ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// 当前反应体系中有效的通道数量
        /// 最多只能为 8
        /// </summary>
        public byte ValidChannelCount
        {
            // Kept separately from Channels.Count; no setter or serializer ties the two together.
            get; set;
        }

        /// <summary>
        /// 通道列表
        /// </summary>
        public IList<ChannelItemSetting> Channels
        {
            // Replaced only by DeepClone and deserialization; callers edit the list itself.
            get;
            private set;
        }

        /// <summary>
        /// 构造函数，初始化通道列表
        /// </summary>
        public ChannelSetting()
        {
            Channels = new List<ChannelItemSetting>();
        }

        /// <summary>
        /// 判断和另一个 <see cref="ChannelSetting"/> 是否相等
        /// </summary>
        /// <param name="other">另一个 <see cref="ChannelSetting"/></param>
        /// <returns>是否相等</returns>
        public bool AreEqual(ChannelSetting other)
        {
            if (ValidChannelCount != other.ValidChannelCount)
            {
                return false;
            }
            // Lists of different length are unequal before any item is compared. Items are then
            // matched by position, so the same items in another order are unequal.
            if (Channels.Count != other.Channels.Count)
            {
                return false;
            }
            for (int i = 0; i < Channels.Count; i++)
            {
                if (!Channels[i].AreEqual(other.Channels[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 创建一个当前对象的克隆
        /// </summary>
        /// <returns></returns>
        public ChannelSetting DeepClone()
        {
            // Each item is cloned, so the copy shares no ChannelItemSetting objects with the
            // source.
            var result = new ChannelSetting
            {
                ValidChannelCount = this.ValidChannelCount,
                Channels = Channels.Select(x=>x.DeepClone()).ToList()
            };
            return result;
        }

        /// <summary>
        /// 反序列化构造方法
        /// </summary>
        protected ChannelSetting(
            SerializationInfo info,
            StreamingContext context)
        {
            AppDebuger.Debug.Out("ChannelConfig diserialize.");
            // The stored version is read but not used, since version 1 is the only layout.
            var schema = info.GetInt32("schema");
            ValidChannelCount = info.GetByte("ValidChannelCount");
            // A fresh list is created here for ReadList to fill.
            this.Channels = new List<ChannelItemSetting>();
            info.ReadList("Channels", this.Channels);
        }

        /// <summary>
        /// 返回序列化所需要的数据
        /// </summary>
        public virtual void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ValidChannelCount", ValidChannelCount);
            // The list is written with AddList under "Channels", the key that ReadList reads in
            // the constructor.
            info.AddList("Channels", this.Channels);
        }
    }

    /// <summary>
    /// 通道设置
    /// </summary>
    [Serializable]
    public class ChannelItemSetting : ICesModel<ChannelItemSetting>,
        ISerializable
    {
        /// <summary>
        /// Version written by GetObjectData; the constructor has only the version 1 layout to read.
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 通道标识号
        /// 与荧光检测结果中保存的通道索引无关
        /// 取值应为 0～7，不会被使用，仅作辅助说明
        /// </summary>
        public byte Channel
        {
            get; set;
        }

        /// <summary>
        /// 最短波长
        /// </summary>
        public int MinWaveLength
        {
            get; set;
        }

        /// <summary>
        /// 最长波长
        /// </summary>
        public int MaxWaveLength
        {
            get; set;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ChannelItemSetting()
        {

        }

        /// <summary>
        /// 判断和另一个 <see cref="ChannelItemSetting"/> 是否相等
        /// </summary>
        /// <param name="other">另一个 <see cref="ChannelItemSetting"/></param>
        /// <returns>是否相等</returns>
        public bool AreEqual(ChannelItemSetting other)
        {
            return Channel == other.Channel &&
                   MinWaveLength == other.MinWaveLength &&
                   MaxWaveLength == other.MaxWaveLength;
        }

        /// <summary>
        /// 创建一个当前对象的克隆
        /// </summary>
        /// <returns></returns>
        public ChannelItemSetting DeepClone()
        {
            //全部是值类型
            return (ChannelItemSetting)this.MemberwiseClone();
        }

        /// <summary>
        /// 反序列化构造方法
        /// </summary>
        protected ChannelItemSetting(
            SerializationInfo info,
            StreamingContext context)
        {
            AppDebuger.Debug.Out("ChannelItemConfig diserialize.");
            // Version 1 is the only layout, so the stored version is not consulted.
            var schema = info.GetInt32("schema");
            Channel = info.GetByte("Channel");
            MinWaveLength = info.GetInt32("MinWaveLength");
            MaxWaveLength = info.GetInt32("MaxWaveLength");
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
            info.AddValue("MinWaveLength", MinWaveLength);
            info.AddValue("MaxWaveLength", MaxWaveLength);
        }
    }
}
