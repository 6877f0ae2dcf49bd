/*
 * Bundles the results of one calibration: a required gain part, optional fluorescence proportion
 * and crosstalk parts, and the name of a passive reference dye. The optional parts count as
 * enabled exactly when they are non-null, and serialization writes each enabled flag before the
 * part so reading knows whether to expect it. The Gain setter rejects null, which keeps Gain
 * non-null after construction, cloning and deserialization alike.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    using System.Security.Permissions;

    /// <summary>
    ///  校正结果
    /// </summary>
    [Serializable]
    public class Calibration : ICesModel<Calibration>, ISerializable
    {
        /// <summary>
        /// Backing field for Gain, assigned only through the setter within this class, so the null
        /// check runs on every assignment.
        /// </summary>
        private CaliGain _gain;
        private const int schema = 1;

        /// <summary>
        /// Get or set the caliFlrProportion property.
        /// </summary>
        public CaliFlrProportion FlrProportion { get; set; }

        /// <summary>
        /// Get the caliFlrProportionEnabled property.
        /// </summary>
        public bool FlrProportionEnabled
        {
            get
            {
               return FlrProportion != null;
            }
        }

        /// <summary>
        /// Get or set the CaliGain property.
        /// </summary>
        public CaliGain Gain
        {
            get
            {
                return _gain;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("Gain");
                _gain = value;
            }
        }

        /// <summary>
        /// Get or set the CaliCrosstalk property. 串扰修正系数矩阵
        /// </summary>
        public CaliCrosstalk Crosstalk { get; set; }

        /// <summary>
        /// Get the caliCrosstalkEnabled property.
        /// </summary>
        public bool CrosstalkEnabled
        {
            get
            {
                return Crosstalk != null;
            }
        }

        /// <summary>
        /// 被动参考荧光染料名，如果为空或null，表示荧光强度自己本身，否则表示此染料的荧光强度
        /// </summary>
        public string PassiveReferenceDyeName { get; set; }

        public Calibration()
        {
            Gain = new CaliGain();
        }
         
        #region ICesModel 成员
        public bool AreEqual(Calibration other)
        {
            // The enabled flags are compared before the parts, so FlrProportion.AreEqual is
            // reached only when both sides have a part; if this has one and other has none, the
            // flags differ and the method returns false first.
            if (FlrProportionEnabled != other.FlrProportionEnabled) return false;
            if (FlrProportionEnabled && !FlrProportion.AreEqual(other.FlrProportion)) return false;
            if (!Gain.AreEqual(other.Gain)) return false;
            if (CrosstalkEnabled != other.CrosstalkEnabled) return false;
            if (CrosstalkEnabled && !Crosstalk.AreEqual(other.Crosstalk)) return false;
            // Ordinal string comparison, so names differing only in case are unequal.
            if (PassiveReferenceDyeName != other.PassiveReferenceDyeName) return false;
            return true;
        }

        public Calibration DeepClone()
        {
            // Each part goes through CesModelHelper.DeepClone; the Gain value additionally passes
            // the setter's null check.
            return new Calibration
            {
                FlrProportion = CesModelHelper.DeepClone(FlrProportion),
                Gain = CesModelHelper.DeepClone(Gain),
                Crosstalk = CesModelHelper.DeepClone(Crosstalk),
                PassiveReferenceDyeName = PassiveReferenceDyeName,
            };
        }
        #endregion

        #region ISerializable 成员

        protected Calibration(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("Calibration diserialize.");
            int originSchema = info.GetInt32("schema");
            // The FlrProportion entry is written only when this flag is true, so the flag must be
            // read before the entry is looked up.
            if (info.GetBoolean("FlrProportionEnabled"))
            {
                this.FlrProportion = info.GetValue<CaliFlrProportion>("FlrProportion");
            }
            // Assigned through the setter, so a stored null gain throws ArgumentNullException
            // during deserialization.
            Gain = info.GetValue<CaliGain>("Gain");
            if (info.GetBoolean("CrosstalkEnabled"))
            {
                this.Crosstalk = info.GetValue<CaliCrosstalk>("Crosstalk");
            }
            this.PassiveReferenceDyeName = info.GetString("PassiveReferenceDyeName");
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("FlrProportionEnabled", FlrProportionEnabled);
            if (FlrProportionEnabled)
            {
                info.AddValue("FlrProportion", FlrProportion);
            }
            info.AddValue("Gain", Gain);
            info.AddValue("CrosstalkEnabled", CrosstalkEnabled);
            if (CrosstalkEnabled)
            {
                info.AddValue("Crosstalk", Crosstalk);
            }
            info.AddValue("PassiveReferenceDyeName", PassiveReferenceDyeName);
        }
        #endregion
    }
}
