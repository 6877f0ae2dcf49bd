using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Report printing setting.
    /// </summary>
    [Serializable]
    public class ReportPrintSetting : ICesModel<ReportPrintSetting>, ISerializable
    {

        #region Fields

        private const int schema = 1;

        #endregion

        #region Properties

        /// <summary>
        /// Printer name. If value is set to an empty value, default printer is used.
        /// </summary>
        public string PrinterName
        {
            // Printer, paper, template and the other string options are kept in Properties under
            // fixed keys. Renaming a key means settings that were saved earlier are no longer
            // found under the new key.
            get { return Properties.Get("Printer"); }
            set { Properties.Set("Printer", value); }
        }

        /// <summary>
        /// Name of paper.
        /// </summary>
        public string PaperName
        {
            get { return Properties.Get("Paper"); }
            set { Properties.Set("Paper", value); }
        }

        /// <summary>
        /// Name of the template to be printed.
        /// </summary>
        public string DefaultTemplateName
        {
            get { return Properties.Get("DefaultTemplateName"); }
            set { Properties.Set("DefaultTemplateName", value); }
        }

        /// <summary>
        /// Gets or sets whether default printer should be used.
        /// </summary>
        public bool IsDefaultPrinterUsed { get; set; }

        /// <summary>
        /// Properties makes it possible store other parameters.
        /// </summary>
        public StringProperties Properties { get; private set; }

        /// <summary>
        /// Gets or sets whether prints one assay per report. (Ct report only)
        /// </summary>
        public bool IsPrintOneAssayPerReport
        {
            // True is stored as the string "1", and false is set as null. Any stored value other
            // than "1" reads as false.
            get { return Properties.Get("IsPrintOneAssayPerReport") == "1"; }
            set { Properties.Set("IsPrintOneAssayPerReport", value ? "1" : null); }
        }

        /// <summary>
        /// 切线法曲线判读: SoftAlgorithm , HardAlgorithm
        /// </summary>
        public string PcrCurveDiscrimination
        {
            get { return this.Properties.Get("PcrCurveDiscrimination"); }
            set { this.Properties.Set("PcrCurveDiscrimination", value); }
        } 
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ReportPrintSetting()
        {
            Properties = new StringProperties();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(ReportPrintSetting other)
        {
            // IsDefaultPrinterUsed is the only setting kept outside Properties, so it is compared
            // on its own. PrinterName is also covered by the Properties comparison.
            if (this.IsDefaultPrinterUsed != other.IsDefaultPrinterUsed)
            {
                return false;
            }
            if (this.PrinterName != other.PrinterName)
            {
                return false;
            }
            if (!Properties.AreEqual(other.Properties))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public ReportPrintSetting DeepClone()
        {
            // MemberwiseClone copies IsDefaultPrinterUsed. Properties is then replaced so the
            // clone does not share the original's property store.
            ReportPrintSetting clone = (ReportPrintSetting)this.MemberwiseClone();
            clone.Properties = this.Properties.DeepClone();
            return clone;
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected ReportPrintSetting(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ReportPrintSetting diserialize.");
            // The schema value is read and ignored. All string options travel in the single
            // Properties entry, so adding an option through Properties needs no new serialized
            // entry.
            info.GetInt32("schema");
            IsDefaultPrinterUsed = info.GetBoolean("IsDefaultPrinterUsed");
            // Properties is taken from the stream, because the default constructor does not run
            // here. A stream without this entry would leave every string option getter without a
            // store.
            Properties = info.GetValue<StringProperties>("Properties");
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("IsDefaultPrinterUsed", IsDefaultPrinterUsed);
            info.AddValue("Properties", Properties);
        }

        #endregion

    }
}
