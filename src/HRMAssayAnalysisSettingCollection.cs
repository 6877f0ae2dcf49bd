/*
 * A serializable collection of HRM assay settings that adds lookup by assay; cloning and equality
 * reuse the base collection's InternalClone and InternalEquals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 熔解曲线反应体系分析配置集
    /// </summary>
    [Serializable]
    public class HRMAssayAnalysisSettingCollection : CesCollection<HRMAssayAnalysisSetting>, ICesModel<HRMAssayAnalysisSettingCollection>, ISerializable
    {
        public HRMAssayAnalysisSettingCollection()
            : base()
        {
        }


        #region serialization and diserialization


        protected HRMAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        #endregion


        #region implements ICesModel members


        /// <summary>
        /// Creates an empty instance of this concrete type and lets the base fill it, so the result
        /// keeps the collection's own type.
        /// </summary>
        public HRMAssayAnalysisSettingCollection DeepClone()
        {
            HRMAssayAnalysisSettingCollection result = new HRMAssayAnalysisSettingCollection();
            this.InternalClone(result);
            return result;
        }

        public bool AreEqual(HRMAssayAnalysisSettingCollection other)
        {
            return this.InternalEquals(other);
        }


        #endregion

        /// <summary>
        /// 查找HRM体系分析设置
        /// </summary>
        /// <param name="assay">体系</param>
        /// <returns>HRM体系分析设置</returns>
        public HRMAssayAnalysisSetting Find(Assay assay)
        {
            // Matches detector name, channel index and assay name through each setting's resolved
            // getters; with several matches the earliest wins, and with none the result is null.
            return this.FirstOrDefault(x => x.DetectorName == assay.Detector.Name
                && x.ChannelIndex == assay.ChannelIndex
                && x.AssayName == assay.Name);
        }
    }
}
