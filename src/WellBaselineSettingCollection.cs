/*
 * Ordered list of WellBaselineSetting items used by an assay's Ct settings. DeepClone fills a new
 * empty collection through InternalClone, and equality and serialization are left entirely to the
 * CesCollection base class.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 各孔基线设置集合
    /// </summary>
    [Serializable]
    public class WellBaselineSettingCollection : CesCollection<WellBaselineSetting>, ICesModel<WellBaselineSettingCollection>, ISerializable
    {
        public WellBaselineSettingCollection()
        {
        }

        public WellBaselineSettingCollection DeepClone()
        {
            var clone = new WellBaselineSettingCollection();
            this.InternalClone(clone);
            return clone;
        }

        public bool AreEqual(WellBaselineSettingCollection other)
        {
            return this.InternalEquals(other);
        }

        #region ISerializable

        protected WellBaselineSettingCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
