/*
 * Configures HRM analysis of one assay: whether it is used, the pre-melt and post-melt temperature
 * windows and a target number. An assay is identified by detector name, channel index and assay
 * name; while an Assay object is attached these come from it, otherwise from private fields set
 * directly, by DeepClone or by deserialization. The Assay itself is neither kept by DeepClone nor
 * serialized, so both produce a detached setting that carries only the resolved identity.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 熔解曲线反应体系分析配置
    /// </summary>
    [Serializable]
    public class HRMAssayAnalysisSetting : ICesModel<HRMAssayAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// Fallback identity values, read only when Assay is null.
        /// </summary>
        private string _detectorName = null;
        private byte _channelIndex = 0;
        private string _assayName = null;

        private const int schema = 1;//current schema

        /// <summary>
        /// 检测器名称
        /// </summary>
        public string DetectorName
        {
            // An attached Assay wins over the stored field, so assigning DetectorName has no
            // visible effect until Assay is cleared.
            get
            {
                if (this.Assay != null)
                {
                    return this.Assay.Detector.Name;
                }
                return _detectorName;
            }
            set
            {
                _detectorName = value;
            }
        }

        /// <summary>
        /// 检测器内通道的索引
        /// </summary>
        public byte ChannelIndex
        {
            get
            {
                if (this.Assay != null)
                {
                    return this.Assay.ChannelIndex;
                }
                return _channelIndex;
            }
            set
            {
                _channelIndex = value;
            }
        }

        /// <summary>
        /// 体系名称
        /// </summary>
        public string AssayName
        {
            get
            {
                if (this.Assay != null)
                {
                    return this.Assay.Name;
                }
                return _assayName;
            }
            set
            {
                _assayName = value;
            }
        }

        /// <summary>
        /// 体系
        /// </summary>
        public Assay Assay { get; set; }

        /// <summary>
        /// HRM体系是否被用于分析
        /// </summary>
        public bool Used { get; set; }

        /// <summary>
        /// 分析前峰标靶变化起始温度
        /// </summary>
        public double PreMeltStart { get; set; }

        /// <summary>
        /// 分析前峰标靶变化终止温度
        /// </summary>
        public double PreMeltStop { get; set; }

        /// <summary>
        /// 分析后峰起始温度
        /// </summary>
        public double PostMeltStart { get; set; }

        /// <summary>
        /// 分析后峰终止温度
        /// </summary>
        public double PostMeltStop { get; set; }

        /// <summary>
        /// 标靶拐点数值
        /// </summary>
        public double Number { get; set; }


        /// <summary>
        /// Defaults: used for analysis, with fixed pre-melt and post-melt windows and a Number of
        /// 6.
        /// </summary>
        public HRMAssayAnalysisSetting()
        {
            this.Used = true;

            this.PreMeltStart = 75.8;
            this.PreMeltStop = 76.3;
            this.PostMeltStart = 85.112;
            this.PostMeltStop = 85.831;
            this.Number = 6;
        }

        /// <summary>
        /// Links the setting to a live Assay, whose detector name, channel index and name then
        /// drive the identity getters.
        /// </summary>
        public HRMAssayAnalysisSetting(Assay assay)
            : this()
        {
            this.Assay = assay;
        }


        #region implements ICesModel members

        /// <summary>
        /// Compares the resolved identity through the getters, so a setting linked to an Assay
        /// equals a detached copy with the same names and channel; the Assay reference itself is
        /// not compared. Temperatures and Number use exact double equality.
        /// </summary>
        public bool AreEqual(HRMAssayAnalysisSetting other)
        {
            if (this.DetectorName != other.DetectorName
                || this.ChannelIndex != other.ChannelIndex)
            {
                return false;
            }

            if (this.Used != other.Used)
            {
                return false;
            }

            if (this.AssayName != other.AssayName)
            {
                return false;
            }

            if (this.PreMeltStart != other.PreMeltStart
                || this.PreMeltStop != other.PreMeltStop
                || this.PostMeltStart != other.PostMeltStart
                || this.PostMeltStop != other.PostMeltStop
                || this.Number != other.Number)
            {
                return false;
            }

            return true;
        }

        public HRMAssayAnalysisSetting DeepClone()
        {
            // MemberwiseClone shares the Assay reference; the resolved identity is written into
            // the clone's fields and its Assay is then cleared, so the detached clone still
            // reports the same detector, channel and assay name.
            var result = (HRMAssayAnalysisSetting)this.MemberwiseClone();
            result._detectorName = this.DetectorName;
            result._channelIndex = this.ChannelIndex;
            result._assayName = this.AssayName;
            result.Assay = null;

            return result;
        }


        #endregion


        #region serialization and diserialization


        /// <summary>
        /// Only the stored identity fields are filled and Assay stays null after loading, so the
        /// getters return these values until an Assay is attached again.
        /// </summary>
        protected HRMAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("HRMAssayAnalysisSetting diserialize.");

            int schema = info.GetInt32("schema");
            _detectorName = info.GetString("DetectorName");
            _channelIndex = info.GetByte("ChannelIndex");
            _assayName = info.GetString("AssayName");
            this.Used = info.GetBoolean("Used");
            this.PreMeltStart = info.GetDouble("PreMeltStart");
            this.PreMeltStop = info.GetDouble("PreMeltStop");
            this.PostMeltStart = info.GetDouble("PostMeltStart");
            this.PostMeltStop = info.GetDouble("PostMeltStop");
            this.Number = info.GetDouble("Number");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema
            // Writes the resolved identity, so a setting linked to an Assay stores that Assay's
            // names and channel.
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("AssayName", this.AssayName);
            info.AddValue("Used", this.Used);
            info.AddValue("PreMeltStart", this.PreMeltStart);
            info.AddValue("PreMeltStop", this.PreMeltStop);
            info.AddValue("PostMeltStart", this.PostMeltStart);
            info.AddValue("PostMeltStop", this.PostMeltStop);
            info.AddValue("Number", this.Number);
        }


        #endregion
    }
}
