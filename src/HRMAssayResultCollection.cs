/*
 * A serializable collection of per-assay HRM results with lookup by detector and channel; cloning
 * and equality reuse the base collection's InternalClone and InternalEquals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 熔解曲线反应体系分析结果集合
    /// </summary>
    [Serializable]
    public class HRMAssayResultCollection : CesCollection<HRMAssayResult>, ICesModel<HRMAssayResultCollection>, ISerializable
    {
        public HRMAssayResultCollection()
            : base()
        {
        }

        /// <summary>
        /// 查找体系分析结果
        /// </summary>
        public HRMAssayResult Find(string detectorName, int channelIndex)
        {
            // The byte ChannelIndex is widened to int for the comparison, so a channelIndex
            // outside 0 to 255 never matches; returns the first match or null.
            return this.FirstOrDefault(x => x.DetectorName == detectorName
                                            && x.ChannelIndex == channelIndex);
        }


        #region serializtion and diserialization


        protected HRMAssayResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


        #endregion


        #region implements ICesModel members


        public HRMAssayResultCollection DeepClone()
        {
            HRMAssayResultCollection result = new HRMAssayResultCollection();
            base.InternalClone(result);
            return result;
        }

        public bool AreEqual(HRMAssayResultCollection other)
        {
            return InternalEquals(other);
        }


        #endregion


    }
}
