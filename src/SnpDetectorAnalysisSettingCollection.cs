/*
 * Collection of SnpDetectorAnalysisSetting items with the typed ICesModel members and a
 * serialization constructor. All of them pass their work to the CesCollection base;
 * SnpAnalysisSetting compares and clones its detector settings through this collection.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class SnpDetectorAnalysisSettingCollection : CesCollection<SnpDetectorAnalysisSetting>, ICesModel<SnpDetectorAnalysisSettingCollection>, ISerializable
    {
        public SnpDetectorAnalysisSettingCollection()
        {
        }

        #region ICesModel<SnpDetectorAnalysisSettingCollection> Members

        public SnpDetectorAnalysisSettingCollection DeepClone()
        {
            // Created empty so the base InternalClone fills an object of this derived type.
            var clone = new SnpDetectorAnalysisSettingCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(SnpDetectorAnalysisSettingCollection other)
        {
            return InternalEquals(other);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// The base constructor restores the items when the serialization runtime reads this
        /// collection.
        /// </summary>
        protected SnpDetectorAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
