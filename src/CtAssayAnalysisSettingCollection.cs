/*
 * Holds Ct analysis settings and picks the one that applies to an assay. Cloning and equality hand
 * off to the base collection's InternalClone and InternalEquals. Find filters by detector name and
 * channel index, then narrows the result by experiment type.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class CtAssayAnalysisSettingCollection : CesCollection<CtAssayAnalysisSetting>, ICesModel<CtAssayAnalysisSettingCollection>, ISerializable
    {
        #region ctors

        public CtAssayAnalysisSettingCollection()
        {
        }

        #endregion

        #region serialization

        protected CtAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Method

        public CtAssayAnalysisSettingCollection DeepClone()
        {
            CtAssayAnalysisSettingCollection newColl = new CtAssayAnalysisSettingCollection();

            this.InternalClone(newColl);

            return newColl;
        }

        public bool AreEqual(CtAssayAnalysisSettingCollection other)
        {
            return InternalEquals(other, null);
        }

        public CtAssayAnalysisSetting Find(Assay assay, ExperimentType experimentType)
        {
            // The lambda reads assay.Detector for each item, so a null assay or Detector throws as
            // soon as the collection has items.
            var items = this.Where(x => x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex).ToList();
            if (items.Count == 0)
            {
                return null;
            }

            // For Snp experiments several settings may share a detector and channel, so the assay
            // name picks one; if no name matches, the result is null.
            if (experimentType == ExperimentType.Snp)
            {
                return items.FirstOrDefault(x => x.AssayName == assay.Name);
            }
            else
            {
                // Other experiment types allow one setting per detector and channel, so two or
                // more matches throw instead of picking one.
                if (items.Count > 1)
                {
                    throw new ApplicationException("Found target with same detector and channel.");
                }

                return items.First();
            }
        }

        #endregion
    }
}
