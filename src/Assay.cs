/*
 * Describes one assay target bound to a dye: its name, dye, detector, render settings and a string
 * property table. Reference concentration, reference Ct, print reference value and judgement have
 * no fields of their own. They are kept as text in Properties, parsed on read and formatted on
 * write. The Dye object is neither serialized nor cloned; only its name is carried, in _dyeName,
 * which DyeName falls back to while no Dye is set. Equality, cloning and serialization cover the
 * name-level values, temperatures, render settings and the property table, under schema version 4.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 因子名
    /// </summary>
    [Serializable]
    public class Assay : ICesModel<Assay>,
        ISerializable
    {
        #region public members

        /// <summary>
        /// Not written by GetObjectData or copied by DeepClone; both carry only DyeName.
        /// </summary>
        private Dye _dye;
        /// <summary>
        /// Name restored from a stream or a clone; it is visible through DyeName only while _dye is
        /// null.
        /// </summary>
        private string _dyeName;
        private string _name;

        /// <summary>
        /// 因子名
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // An empty name is stored as null, so "" and null names compare equal and
                // serialize alike.
                _name = value == string.Empty ? null : value;
            }
        }

        /// <summary>
        /// 染料名称
        /// </summary>
        public string DyeName
        {
            get
            {
                // An assigned Dye overrides the stored name, and the stored name shows again only
                // if Dye is set back to null.
                if (_dye == null)
                {
                    return _dyeName;
                }
                return _dye.Name;
            }
        }

        /// <summary>
        /// 染料
        /// </summary>
        public Dye Dye
        {
            get { return _dye; }
            set { _dye = value; }
        }

        /// <summary>
        /// 通道索引
        /// </summary>
        public byte ChannelIndex
        {
            get
            {
                // Subtracts one from Dye.Channel, so channel 1 gives index 0. Throws a
                // NullReferenceException while Dye is null.
                return (byte) (this.Dye.Channel - 1);
            }
        }

        /// <summary>
        /// 设备信息
        /// </summary>
        public Detector Detector { get; set; }

        /// <summary>
        /// 渲染设置
        /// </summary>
        public RenderSetting RenderSetting
        {
            get;
            private set;
        }

        /// <summary>
        /// 属性
        /// </summary>
        public StringProperties Properties
        {
            get;
            private set;
        }

        /// <summary>
        /// 参考浓度
        /// </summary>
        public double? ReferenceConcentration
        {
            get
            {
                double? result = null;
                // A missing key, or text that double.TryParse rejects in the current culture,
                // reads as null.
                var value = Properties.Get("ReferenceConcentration");
                double parseResult;
                if (value != null  && double.TryParse(value, out parseResult))
                {
                    result = parseResult;
                }
                return result;
            }
            set
            {
                //如果参考浓度未设置或小于等于0，从属性表中移除
                if (!value.HasValue||value.Value<=0)
                {
                    // So 0 or a negative value reads back as null, not as the value given.
                    Properties.Set("ReferenceConcentration", null);
                    return;
                }
                // The text comes from ConcentrationHelper.Format, so the getter reads it back only
                // if TryParse accepts that format.
                Properties.Set("ReferenceConcentration", ConcentrationHelper.Format(value.Value));
            }
        }

        /// <summary>
        /// 参考 Ct 值
        /// </summary>
        public double? ReferenceCt
        {
            get
            {
                double? result = null;
                var value = Properties.Get("ReferenceCt");
                double parseResult;
                if (value != null && double.TryParse(value, out parseResult))
                {
                    result = parseResult;
                }
                return result;
            }
            set
            {
                //如果Ct值未设置或小于等于0，从属性表中移除
                if (!value.HasValue || value.Value <= 0)
                {
                    Properties.Set("ReferenceCt", null);
                    return;
                }
                // Written with the current culture, the same one TryParse uses in the getter; for
                // example, 25.5 reads back as 25.5 as long as the culture stays the same.
                Properties.Set("ReferenceCt", value.Value.ToString());
            }
        }

        /// <summary>
        /// 标准值
        /// 在打印报告和界面显示中以%表示（%只在显示时作为特殊符号处理，并不保存）
        /// 在导出报告以及Excel中保留%
        /// </summary>
        public string PrintReferenceValue
        {
            get
            {
                return Properties.Get("PrintReferenceValue");
            }
            set
            {
                Properties.Set("PrintReferenceValue", value);
            }
        }

        private string _qualityTemp;

        /// <summary>
        /// 内标因子温度值
        /// </summary>
        public string QualityTemp
        {
            get { return _qualityTemp; }
            set { _qualityTemp = value; }
        }

        /// <summary>
        /// 意外因子温度值
        /// </summary>
        public string PositiveTemp
        {
            get;
            set;
        }

        /// <summary>
        /// 阴性判定目标
        /// </summary>
        public NegativeJudgementTargets Judgement
        {
            get
            {
                var value = Properties.Get("Judgement");
                // Stored as the enum member's integer text; a missing key or any other text reads
                // as None.
                if (value == ((int) NegativeJudgementTargets.Concentration).ToString())
                {
                    return NegativeJudgementTargets.Concentration;
                }
                else if (value == ((int)NegativeJudgementTargets.Ct).ToString())
                {
                    return NegativeJudgementTargets.Ct;
                }
                else
                {
                    return NegativeJudgementTargets.None;
                }
            }
            set
            {
                // Setting None stores its integer text rather than removing the key, and that text
                // still reads back as None.
                Properties.Set("Judgement",((int) value).ToString());
            }
        }

        #endregion public members

        #region ctor

        /// <summary>
        /// 构造函数
        /// </summary>
        public Assay()
        {
            // Both must exist before use, because the reference properties and AreEqual read them
            // without null checks.
            this.RenderSetting = new RenderSetting();
            Properties = new StringProperties();
        }

        #endregion ctor

        #region ICesModel Members

        /// <summary>
        /// 判断是否和另一个对象相等
        /// </summary>
        /// <param name="other">另一个对象</param>
        /// <returns>是否相等</returns>
        public bool AreEqual(Assay other)
        {
            if (other == null)
            {
                return false;
            }
            // Reference values are compared after parsing. The Dye and Detector objects are not
            // compared; only DyeName is.
            return DyeName == other.DyeName &&
                   Name == other.Name &&
                   PrintReferenceValue == other.PrintReferenceValue &&
                   ReferenceConcentration == other.ReferenceConcentration &&
                   ReferenceCt == other.ReferenceCt &&
                   Judgement == other.Judgement &&
                   PositiveTemp == other.PositiveTemp &&
                   QualityTemp == other.QualityTemp &&
                   this.RenderSetting.AreEqual(other.RenderSetting) &&
                   Properties.AreEqual(other.Properties);
         }

        /// <summary>
        /// 创建一个当前对象的完整克隆
        /// </summary>
        /// <returns>克隆</returns>
        public Assay DeepClone()
        {
            // The clone gets no Dye or Detector. Its fallback name is the source's current
            // DyeName, so DyeName matches until a Dye is assigned. Reference values and Judgement
            // travel inside the cloned Properties.
            var result = new Assay
                             {
                                 _dyeName = DyeName,
                                 Name = Name,
                                 RenderSetting = this.RenderSetting.DeepClone(),
                                 Properties = Properties.DeepClone(),
                                 PositiveTemp = PositiveTemp,
                                 QualityTemp = QualityTemp
                             };
            return result;
        }

        #endregion ICesModel Members

        #region ISerializable Members

        /// <summary>
        /// 反序列化构造方法
        /// </summary>
        protected Assay(
                            SerializationInfo info,
                            StreamingContext context)
        {
            AppDebuger.Debug.Out("Assay diserialize.");
            // The local schema is the stored version. Version 1 has no Properties and gets an
            // empty table, PrintReferenceValue is read from version 3 on, and the two temperatures
            // from version 4 on.
            var schema = info.GetInt32("schema");
            _dyeName = info.GetString("DyeName");
            Name = info.GetString("Name");
            this.RenderSetting = info.GetValue<RenderSetting>("RenderSetting");

            if (schema > 1)
            {
                Properties = info.GetValue<StringProperties>("Properties");
            }
            else
            {
                Properties = new StringProperties();
            }

            if (schema >= 3)
            {
                // PrintReferenceValue also lives in Properties; the separately stored value is set
                // over whatever the restored table holds.
                PrintReferenceValue = info.GetValue<string>("PrintReferenceValue");
            }

            if (schema >= 4)
            {
                PositiveTemp = info.GetValue<string>("PositiveTemp");
                QualityTemp = info.GetValue<string>("QualityTemp");
            }
        }

        /// <summary>
        /// 返回序列化所需要的数据
        /// </summary>
        public virtual void GetObjectData(
                                            SerializationInfo info,
                                            StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Name", Name);
            // DyeName is resolved from the Dye when one is set, and it is read back into _dyeName,
            // not into a Dye.
            info.AddValue("DyeName", DyeName);
            info.AddValue("RenderSetting", this.RenderSetting);
            info.AddValue("Properties",Properties);
            info.AddValue("PrintReferenceValue", PrintReferenceValue);
            info.AddValue("PositiveTemp", PositiveTemp);
            info.AddValue("QualityTemp", QualityTemp);
        }

        #endregion ISerializable Members

        #region others

        /// <summary>
        /// Version written by GetObjectData; a new key needs a higher value and a matching gated
        /// read in the constructor.
        /// </summary>
        private const int schema = 4;

        #endregion others

    }
}
