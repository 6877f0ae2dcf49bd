using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Report information of a sample detector.
    /// </summary>
    [Serializable]
    public class ExperReportItem : ICesModel<ExperReportItem>, ISerializable
    {

        #region Fields

        private AqReportAssayCollection _aqAssays;
        private StringProperties _properties;

        private const int schema = 2;

        #endregion

        #region Properties

        /// <summary>
        /// Sample ID.
        /// </summary>
        public string SampleId { get; set; }
        /// <summary>
        /// Detector name.
        /// </summary>
        public string DetectorName { get; set; }
        /// <summary>
        /// Index of well.
        /// </summary>
        public short WellIndex { get; set; }
        /// <summary>
        /// Gets or sets a value indicates whether the detection is printed.
        /// </summary>
        public bool? IsPrinted { get; set; }
        /// <summary>
        /// Assay results.
        /// </summary>
        public AqReportAssayCollection AqAssays
        {
            // Created on first read, so AqAssays is never null for callers.
            get
            {
                if (_aqAssays == null)
                {
                    _aqAssays = new AqReportAssayCollection();
                }
                return _aqAssays;
            }
        }
        /// <summary>
        /// Additional properties.
        /// </summary>
        public StringProperties Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new StringProperties();
                }
                return _properties;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExperReportItem() { }

        #endregion

        #region Methods

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(ExperReportItem other)
        {
            // IsPrinted is nullable, so null counts as different from both true and false. Backing
            // fields are compared, so no lazy collection gets created.
            if (this.SampleId != other.SampleId
                || this.DetectorName != other.DetectorName
                || this.WellIndex != other.WellIndex
                || this.IsPrinted != other.IsPrinted
                || !CesModelHelper.AreEqual(this._properties, other._properties)
                || !CesModelHelper.AreEqual(this._aqAssays, other._aqAssays))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public ExperReportItem DeepClone()
        {
            // The copy gets its own properties and assay collections; the other members are
            // strings and value types.
            ExperReportItem clone = (ExperReportItem)this.MemberwiseClone();
            clone._properties = CesModelHelper.DeepClone(this._properties);
            clone._aqAssays = CesModelHelper.DeepClone(this._aqAssays);
            return clone;
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected ExperReportItem(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ExperReportItem diserialize.");
            // This local shadows the constant and holds the version the stream was written with.
            int schema = info.GetInt32("schema");
            this.SampleId = info.GetString("SampleId");
            this.DetectorName = info.GetString("DetectorName");
            this.IsPrinted = info.GetValue<bool?>("IsPrinted");
            this._properties = info.GetValue<StringProperties>("Properties");
            this._aqAssays = info.GetValue<AqReportAssayCollection>("AqAssays");
            // WellIndex exists only from schema 2; schema 1 streams leave it at 0.
            if (schema > 1)
            {
                WellIndex = info.GetInt16("WellIndex");
            }
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("SampleId", SampleId);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("IsPrinted", IsPrinted);
            // The backing fields are written, so a collection never read before is stored as null
            // and recreated empty by its getter after loading.
            info.AddValue("AqAssays", this._aqAssays);
            info.AddValue("Properties", this._properties);
            info.AddValue("WellIndex", WellIndex);
        }

        #endregion

    }
}
