/*
 * Settings for Ct analysis: which stages and step to use, the algorithm name, the S-curve fitting
 * switch, and per-assay settings. The default constructor turns S-curve fitting on and gives an
 * empty assay collection. DeepClone copies the stage array and clones the assay collection, so the
 * copy shares neither with the original. The deserializing constructor reads schema 4 data and
 * fills defaults, or an older key name, for earlier schemas.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable()]
    public class CtAnalysisSetting : ICesModel<CtAnalysisSetting>, ISerializable
    {
        public int[] UsedStages { get; set; }

        public int UsedStep { get; set; }

        public string AlgorithmName { get; set; }

        public bool IsSCurveFittingEnabled { get; set; }

        public CtAssayAnalysisSettingCollection AssaySettings { get; private set; }

        public CtAnalysisSetting()
        {
            AssaySettings = new CtAssayAnalysisSettingCollection();
            IsSCurveFittingEnabled = true;
        }

        /// <summary>
        /// UsedStages is compared by ArrayHelper rather than by reference. other must not be null.
        /// </summary>
        public bool AreEqual(CtAnalysisSetting other)
        {
            if (this.IsSCurveFittingEnabled != other.IsSCurveFittingEnabled) return false;

            if (!ArrayHelper.AreEqual(this.UsedStages, other.UsedStages))
                return false;

            if (this.UsedStep != other.UsedStep) return false;

            if (this.AlgorithmName != other.AlgorithmName)
                return false;

            if (!this.AssaySettings.AreEqual(other.AssaySettings))
                return false;

            return true;
        }

        /// <summary>
        /// ToArray gives the clone its own stage array, and a null array stays null. AssaySettings
        /// has a private setter, which the initializer can still use inside the class.
        /// </summary>
        public CtAnalysisSetting DeepClone()
        {
            return new CtAnalysisSetting()
            {
                AlgorithmName = this.AlgorithmName,
                IsSCurveFittingEnabled = this.IsSCurveFittingEnabled,
                UsedStages = this.UsedStages == null ? null : this.UsedStages.ToArray(),
                UsedStep = this.UsedStep,
                AssaySettings = this.AssaySettings.DeepClone()
            };
        }

        #region Serializable
        /// <summary>
        /// Ctor
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        protected CtAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CtAnalysisSetting diserialize.");
            var schema = info.GetInt32("schema");

            //高版次向低版次兼容支持，反序列化部分共用的要素
            UsedStages = info.GetValue<int[]>("UsedStages");
            // No step was stored before schema 4, so older data gets UsedStep -1.
            if (schema > 3)
            {
                //截距法，斜线法，只用的步骤
                UsedStep = info.GetValue<int>("UsedStep");
            }
            else
            {
                UsedStep = -1;
            }
            AlgorithmName = info.GetString("AlgorithmName");
            // Schema 3 renamed the key. Older data stores the same collection under
            // DetectorSettings, while GetObjectData always writes AssaySettings.
            if (schema > 2)
            {
                this.AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("AssaySettings");
            }
            else
            {
                //变量名称变更，兼容旧版
                this.AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("DetectorSettings");
            }
                // Schema 1 data has no flag, so it gets true, the same value the default
                // constructor sets.
                if (schema > 1)
            {
                IsSCurveFittingEnabled = info.GetBoolean("IsSCurveFittingEnabled");
            }
            else
            {
                IsSCurveFittingEnabled = true;
            }
        }

        /// <summary>
        /// 填充本类的序列化数据
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            const int schema = 4;
            info.AddValue("schema", schema);
            info.AddValue("UsedStages", UsedStages);
            info.AddValue("UsedStep", this.UsedStep);
            info.AddValue("AlgorithmName", this.AlgorithmName);
            info.AddValue("IsSCurveFittingEnabled", IsSCurveFittingEnabled);
            info.AddValue("AssaySettings", this.AssaySettings);
        }
        #endregion
    }
}
