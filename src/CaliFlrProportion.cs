/*
 * Wraps one array of fluorescence proportion factors used in calibration, with element-wise
 * equality, cloning through the array's DeepClone extension and serialization of the array under a
 * schema number.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    using System.Security.Permissions;

    /// <summary>
    /// 校正中的荧光因子比例
    /// </summary>
    [Serializable]
    public class CaliFlrProportion : ICesModel<CaliFlrProportion>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// Get or set the Proportions property.
        /// </summary>
        public double[] Proportions { get; set; }

        /// <summary>
        /// Leaves Proportions null; callers assign the array afterwards, since nothing here sizes
        /// it.
        /// </summary>
        public CaliFlrProportion()
        {
        }

        #region ICesModel 成员

        /// <summary>
        /// Deep compare.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(CaliFlrProportion other)
        {
            // Compares element by element through ArrayHelper.AreEqual, so two instances holding
            // different arrays with the same values count as equal.
            if (!ArrayHelper.AreEqual<double>(this.Proportions, other.Proportions)) return false;
            return true;
        }

        /// <summary>
        /// Create an deep copy object of this object.
        /// </summary>
        /// <returns></returns>
        public CaliFlrProportion DeepClone()
        {
            return new CaliFlrProportion
            {
                Proportions = this.Proportions.DeepClone(),
            };
        }
        #endregion

        #region ISerializable 成员
        protected CaliFlrProportion(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("CaliFlrProportion diserialize.");
            int originSchema = info.GetInt32("schema");
            // The array is read back under the key Proportions, the same name GetObjectData
            // writes; renaming one side alone breaks reading saved data.
            Proportions = info.GetValue<double[]>("Proportions");
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Proportions", Proportions);
        }
        #endregion
    }
}
