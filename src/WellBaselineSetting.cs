/*
 * Baseline settings for one well: whether the well follows the detector's setting, whether the
 * baseline is automatic, and the start and end of a manual baseline, which default to 3 and 15.
 * DeepClone uses MemberwiseClone, which gives a full copy because every field is a value type.
 * WellIndex, BaselineStart and BaselineEnd are stored as Int16, so they must lie within Int16
 * range to round-trip through serialization.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable()]
    public class WellBaselineSetting : ICesModel<WellBaselineSetting>, ISerializable
    {
        public int WellIndex { get; set; }

        public bool UseDetectorSetting { get; set; }

        public bool AutomaticBaseline { get; set; }

        public int BaselineStart { get; set; }

        public int BaselineEnd { get; set; }

        public WellBaselineSetting()
        {
            UseDetectorSetting = true;
            AutomaticBaseline = false;
            BaselineStart = 3;
            BaselineEnd = 15;
        }

        /// <summary>
        /// other must not be null.
        /// </summary>
        public bool AreEqual(WellBaselineSetting other)
        {
            if (WellIndex != other.WellIndex) return false;
            if (UseDetectorSetting != other.UseDetectorSetting) return false;
            if (AutomaticBaseline != other.AutomaticBaseline) return false;
            if (BaselineStart != other.BaselineStart || BaselineEnd != other.BaselineEnd) return false;
            return true;
        }

        public WellBaselineSetting DeepClone()
        {
            return (WellBaselineSetting)MemberwiseClone();
        }

        #region Serialzable

        /// <summary>
        /// Ctor
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        protected WellBaselineSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("WellBaselineSetting diserialize.");
            var schema = info.GetInt32("schema");

            // GetInt16 matches the Int16 casts in GetObjectData, and the values are widened back
            // to int here.
            WellIndex = info.GetInt16("WellIndex");
            UseDetectorSetting = info.GetBoolean("UseDetectorSetting");
            AutomaticBaseline = info.GetBoolean("AutomaticBaseline");
            BaselineStart = info.GetInt16("BaselineStart");
            BaselineEnd = info.GetInt16("BaselineEnd");
        }

        /// <summary>
        /// 填充本类的序列化数据
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            const int schema = 1;
            info.AddValue("schema", schema);

            // The cast to Int16 drops the high bits of any value outside Int16 range, so such a
            // value does not round-trip.
            info.AddValue("WellIndex", (Int16)this.WellIndex);
            info.AddValue("UseDetectorSetting", this.UseDetectorSetting);
            info.AddValue("AutomaticBaseline", this.AutomaticBaseline);
            info.AddValue("BaselineStart", (Int16)this.BaselineStart);
            info.AddValue("BaselineEnd", (Int16)this.BaselineEnd);
        }
        #endregion

        /// <summary>
        /// A default instance gives
        /// WellIndex=0,UseDetectorSetting=True,AutomaticBaseline=False,BaselineStart=3,BaselineEnd=15.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("WellIndex={0},", WellIndex);
            sb.AppendFormat("UseDetectorSetting={0},", UseDetectorSetting);
            sb.AppendFormat("AutomaticBaseline={0},", AutomaticBaseline);
            sb.AppendFormat("BaselineStart={0},", BaselineStart);
            sb.AppendFormat("BaselineEnd={0}", BaselineEnd);
            return sb.ToString();
        }
    }
}
