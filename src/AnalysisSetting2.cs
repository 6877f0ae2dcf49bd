/*
 * CT analysis setting made of a default negative-judgement setting and a collection of per-assay
 * settings, with equality, deep copy and versioned binary serialization. Both properties start
 * null because the constructor assigns nothing.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// CT分析设置[修改于6.2Plus]
    /// </summary>
    [Serializable]
    public class AnalysisSetting2 : ICesModel<AnalysisSetting2>, ISerializable
    {
        /// <summary>
        ///默认颜色定性分析设置
        /// </summary>
        public NegativeJudgementSetting DefaultNegativeJudgementSetting { get; set; }

        /// <summary>
        /// 反应体系分析配置集
        /// </summary>
        public CtAssayAnalysisSettingCollection AssaySettings { get; set; }


        public AnalysisSetting2()
        {
        }


        #region implements methods


        /// <summary>
        /// Returns false as soon as either part differs, checking the default setting before the
        /// assay collection.
        /// </summary>
        public bool AreEqual(AnalysisSetting2 other)
        {
            if (!CesModelHelper.AreEqual(this.DefaultNegativeJudgementSetting, other.DefaultNegativeJudgementSetting))
            {
                return false;
            }

            if (!CesModelHelper.AreEqual(this.AssaySettings, other.AssaySettings))
            {
                return false;
            }

            return true;
        }

        public AnalysisSetting2 DeepClone()
        {
            return new AnalysisSetting2
            {
                DefaultNegativeJudgementSetting = CesModelHelper.DeepClone(this.DefaultNegativeJudgementSetting),
                AssaySettings = CesModelHelper.DeepClone(this.AssaySettings),
            };
        }


        #endregion


        #region serialization and diserialization


        private const int schema = 3;//current schema

        /// <summary>
        /// Reads DefaultNegativeJudgementSetting from every schema, but AssaySettings only when the
        /// stream's schema is above 2, so a setting loaded from schema 1 or 2 has a null
        /// AssaySettings.
        /// </summary>
        protected AnalysisSetting2(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("AnalysisSetting2 diserialize.");

            int schema = info.GetInt32("schema");

            this.DefaultNegativeJudgementSetting = info.GetValue<NegativeJudgementSetting>("DefaultNegativeJudgementSetting");
            if (schema > 2)
            {
                this.AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("AssaySettings");
            }
        }

        /// <summary>
        /// Always writes the current schema and both keys, even when a property is null.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema
            info.AddValue("DefaultNegativeJudgementSetting", this.DefaultNegativeJudgementSetting);
            info.AddValue("AssaySettings", this.AssaySettings);
        }


        #endregion
    }
}
