/*
 * Stores the fitted standard curve for one assay: the assay's detector, channel and name, the
 * number of valid standards, and the slope, intercept, error and correlation of the fit.
 * Efficiency is derived from the slope on each read rather than stored. The only public
 * constructor needs an assay, so every instance built in code starts with the assay's identity
 * copied in.
 */
using System;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    using System.Security.Permissions;

    [Serializable]
    public class StandardCurveResult : ICesModel<StandardCurveResult>, ISerializable
    {
        /// <summary>
        /// Public fields, unlike the other members, yet serialized, compared and cloned like the
        /// properties.
        /// </summary>
        public byte ChannelIndex;
        public string AssayName;
        /// <summary>
        /// Version 2 added AssayName; data written under version 1 leaves it null when read.
        /// </summary>
        private const int schema = 2;


        /// <summary>
        /// 有效标准品数量，需要验证和匹隔后才能确定。
        /// </summary>
        public short NumberOfValidStandard { get; set; }

        /// <summary>
        /// Get or set the Slop property.
        /// </summary>
        public double Slop { get; set; }

        /// <summary>
        /// Get or set the Intercept property.
        /// </summary>
        public double Intercept { get; set; }

        /// <summary>
        /// Get or set the Error property.
        /// </summary>
        public double Error { get; set; }

        /// <summary>
        /// Get or set the Correlation property.
        /// </summary>
        public double Correlation { get; set; }

        public string DetectorName { get; set; }

        public StandardCurveResult(Assay assay)
        {
            DetectorName = assay.Detector.Name;
            ChannelIndex = assay.ChannelIndex;
            AssayName = assay.Name;
        }

        #region ICesModel 成员

        public bool AreEqual(StandardCurveResult other)
        {
            // Identity fields are compared first; DetectorName and AssayName use ordinal string
            // comparison.
            if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex || AssayName != other.AssayName)
            {
                return false;
            }
            if(NumberOfValidStandard != other.NumberOfValidStandard ||
                Slop != other.Slop ||
                Intercept != other.Intercept ||
                Error != other.Error ||
                Correlation != other.Correlation)
            {
                return false;
            }
            return true;
        }

        public StandardCurveResult DeepClone()
        {
            // A shallow copy suffices because every member is a number or an immutable string.
            return (StandardCurveResult)MemberwiseClone();
        }
        #endregion

        #region ISerializable 成员

        protected StandardCurveResult(SerializationInfo info, StreamingContext context)
        { 
            AppDebuger.Debug.Out("StandardCurveResult diserialize.");

            int originSchema = info.GetInt32("schema");
            DetectorName = info.GetString("DetectorName");
            ChannelIndex = info.GetByte("ChannelIndex");
            NumberOfValidStandard = info.GetInt16("NumberOfValidStandard");
            Slop = info.GetDouble("Slop");
            Intercept = info.GetDouble("Intercept");
            Error = info.GetDouble("Error");
            Correlation = info.GetDouble("Correlation");
            // AssayName is read only from version 2 data, matching what GetObjectData now writes.
            if (originSchema > 1)
            {
                this.AssayName = info.GetString("AssayName");
            }
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("AssayName", AssayName);
            info.AddValue("NumberOfValidStandard", NumberOfValidStandard);
            info.AddValue("Slop", Slop);
            info.AddValue("Intercept", Intercept);
            info.AddValue("Error", Error);
            info.AddValue("Correlation", Correlation);
        }

        #endregion

        /// <summary>
        /// Computed as (10^(−1/Slop) − 1) × 100. A slope of −3.32 gives about 100, and −3.0 gives
        /// about 115.4. A slope of zero or above yields 0, which also avoids dividing by zero.
        /// </summary>
        public double Efficiency
        {
            get
            {
                if (Slop >= 0) return 0;
                return (Math.Pow(10, -1.0 / Slop) - 1) * 100;
            }
        }
    }
}
