/*
 * Collection of melt analysis settings with a lookup of the setting that applies to an assay. Find
 * narrows the settings to the assay's detector and channel, then picks by assay name in SNP
 * experiments and otherwise expects a single match.
 */
using System;
using System.Linq;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 熔点分析设置集合
    /// </summary>
    [Serializable]
    public class MeltAssayAnalysisSettingCollection : CesCollection<MeltAssayAnalysisSetting>, ICesModel<MeltAssayAnalysisSettingCollection>
    {
        public MeltAssayAnalysisSettingCollection()
        { }

        #region ISerializable 成员

        protected MeltAssayAnalysisSettingCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info,context)
        {
        }

        #endregion

        #region ICesModel 成员

        public MeltAssayAnalysisSettingCollection DeepClone()
        {
            MeltAssayAnalysisSettingCollection clone = new MeltAssayAnalysisSettingCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(MeltAssayAnalysisSettingCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
        /// <summary>
        /// Returns null when nothing matches detector and channel. For SNP, settings for detector D
        /// on channel 1 named A and B give B for an assay named B and null for one named C. Other
        /// experiment types throw on a second match.
        /// </summary>
        public MeltAssayAnalysisSetting Find(Assay assay,ExperimentType experimentType)
        {
            var matchingSettings = from x in this
                        where x.DetectorName == assay.Detector.Name &&
                        x.ChannelIndex == assay.ChannelIndex
                        select x;
            // Materialized once so the count checks and the later selection enumerate the query
            // only once.
            var temp = matchingSettings.ToList();
            if (temp.Count == 0)
            {
                return null;
            }
            if (experimentType == ExperimentType.Snp)
            {
                //在SNP的项目中，返回==assay.Name的analysisKitMap
                return temp.FirstOrDefault(x => x.AssayName == assay.Name);
            }
            else
            {
                if (temp.Count > 1)
                {
                    throw new Exception("Found MeltAssayAnalysisSetting with same detector and channel.");
                }
                return temp.First();
            }
        }
    }
}
