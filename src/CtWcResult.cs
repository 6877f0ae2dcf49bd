/*
 * Holds one well-and-channel analysis result: its Ct value, concentration and fitted curve, plus a
 * compact text form for display or logs. Cloning copies every field at once with MemberwiseClone
 * and then replaces the curve reference with a deep copy, so only the curve needs special
 * handling; equality compares the scalar fields exactly and leaves the curve to CesModelHelper.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 循环数为单位的计算结果
    /// </summary>
    [Serializable]
    public class CtWcResult : ICesModel<CtWcResult>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// Get or set the WellIndex property.
        /// </summary>
        public short WellIndex { get; set; }

        /// <summary>
        /// Get or set the ChannelIndex property.
        /// </summary>
        public byte ChannelIndex { get; set; }

        /// <summary>
        /// Get or set the FittedCurve property.
        /// </summary>
        public FittedCurve FittedCurve { get; set; }

        /// <summary>
        /// Get or set the Ct property.
        /// </summary>
        public double Ct { get; set; }

        /// <summary>
        /// Get or set the Concentration property.
        /// </summary>
        public double Concentration { get; set; }

        public CtWcResult()
        {
        }

        #region ICesModel 成员

        public bool AreEqual(CtWcResult other)
        {
            // Logs the well index on every call before comparing.
            AppDebuger.Debug.Out("WdAnalysisResult.AreEqual WellIndex="+WellIndex.ToString ());
            if (WellIndex != other.WellIndex || ChannelIndex != other.ChannelIndex) return false;
            // Exact floating-point comparison; values that differ only by rounding, such as
            // results of two separate calculations, are unequal.
            if (Ct != other.Ct || Concentration != other.Concentration) return false;
            if (!CesModelHelper.AreEqual(FittedCurve, other.FittedCurve)) return false;
            return true;
        }

        public CtWcResult DeepClone()
        {
            // MemberwiseClone copies WellIndex, ChannelIndex, Ct and Concentration by value and
            // the FittedCurve reference, which the next step replaces; a null curve stays null in
            // the clone.
            CtWcResult clone = (CtWcResult)MemberwiseClone();
            if (this.FittedCurve != null)
            {
                clone.FittedCurve = FittedCurve.DeepClone();
            }
            return clone;
        }
        #endregion

        #region ISerializable 成员

        protected CtWcResult(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("WdAnalysisResult diserialize.");

            int originSchema = info.GetInt32("schema");
            WellIndex = info.GetInt16("WellIndex");
            ChannelIndex = info.GetByte("ChannelIndex");
            Ct = info.GetDouble("Ct");
            Concentration = info.GetDouble("Concentration");
            // Every field is read under the name GetObjectData wrote it with; the schema value
            // does not change which fields are read.
            FittedCurve = info.GetValue<FittedCurve>("FittedCurve");
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", WellIndex);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("Ct", Ct);
            info.AddValue("Concentration", Concentration);
            info.AddValue("FittedCurve", FittedCurve);
        }

        #endregion

        public override string ToString()
        {
            // Produces, for example, CtWdResult{WellIndex=3,ChannelIndex=1,Ct=24.5}; Concentration
            // and the curve are left out.
            StringBuilder sb = new StringBuilder("CtWdResult{");
            sb.AppendFormat("WellIndex={0},", WellIndex);
            sb.AppendFormat("ChannelIndex={0},", ChannelIndex);
            sb.AppendFormat("Ct={0}", Ct);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
