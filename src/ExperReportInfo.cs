using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Report information of a 'standard' experiment.
    /// </summary>
    [Serializable]
    public class ExperReportInfo : ICesModel<ExperReportInfo>, ISerializable
    {

        #region Fields

        private ExperReportItemCollection _items;
        private ExperReportItemCollection _meltItems;
        private ExperReportItemCollection _custom1Items;

        private const int schema = 5;

        #endregion

        #region Properties

        /// <summary>
        /// Printed sample information.
        /// </summary>
        public ExperReportItemCollection Items
        {
            // Created on first read, so Items is never null for callers, even when nothing was
            // deserialized.
            get
            {
                if (_items == null)
                {
                    _items = new ExperReportItemCollection();
                }
                return _items;
            }
        }

        /// <summary>
        /// Printed melt curve information.
        /// </summary>
        public ExperReportItemCollection MeltItems
        {
            get
            {
                if (_meltItems == null)
                {
                    _meltItems = new ExperReportItemCollection();
                }
                return _meltItems;
            }
        }

        /// <summary>
        /// Custom 1 information
        /// </summary>
        public ExperReportItemCollection Custom1Items
        {
            get
            {
                if (_custom1Items == null)
                {
                    _custom1Items = new ExperReportItemCollection();
                }
                return _custom1Items;
            }
        }

        /// <summary>
        /// Printing settings.
        /// </summary>
        public ReportPrintSetting Setting { get; set; }

        /// <summary>
        /// Printing settings for melt curve report.
        /// </summary>
        public ReportPrintSetting MeltSetting { get; set; }

        /// <summary>
        /// Printing settings for custom report 1.
        /// </summary>
        public ReportPrintSetting Custom1Setting { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExperReportInfo()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(ExperReportInfo other)
        {
            // Compares the backing fields rather than the properties, so comparing never creates
            // the lazy collections.
            if (!CesModelHelper.AreEqual(this._items, other._items))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this._meltItems, other._meltItems))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this._custom1Items, other._custom1Items))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this.Setting, other.Setting))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this.MeltSetting, other.MeltSetting))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this.Custom1Setting, other.Custom1Setting))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public ExperReportInfo DeepClone()
        {
            // MemberwiseClone copies the references. Each one is then replaced by its own deep
            // clone, so the copy shares no collection or setting with this object.
            ExperReportInfo clone = (ExperReportInfo)this.MemberwiseClone();
            clone._items = CesModelHelper.DeepClone(this._items);
            clone._meltItems = CesModelHelper.DeepClone(this._meltItems);
            clone.Setting = CesModelHelper.DeepClone(this.Setting);
            clone.MeltSetting = CesModelHelper.DeepClone(this.MeltSetting);
            clone.Custom1Setting = CesModelHelper.DeepClone(this.Custom1Setting);
            clone._custom1Items = CesModelHelper.DeepClone(this._custom1Items);
            return clone;
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected ExperReportInfo(SerializationInfo info, StreamingContext context)
        {
            int schema = info.GetInt32("schema");
            // Schema 1 stored the items under the key "SampleDetectors"; later versions use
            // "Items".
            if (schema == 1)
            {
                _items = info.GetValue<ExperReportItemCollection>("SampleDetectors");
            }
            else
            {
                _items = info.GetValue<ExperReportItemCollection>("Items");
            }
            Setting = info.GetValue<ReportPrintSetting>("Setting");
            // Each block reads only what the stream's version contains: MeltSetting from schema 3,
            // MeltItems from 4, and the custom-1 data from 5. Anything absent stays null, and the
            // collection getters then supply empty ones.
            if (schema >= 3)
            {
                MeltSetting = info.GetValue<ReportPrintSetting>("MeltSetting");
            }
            if (schema >= 4)
            {
                _meltItems = info.GetValue<ExperReportItemCollection>("MeltItems");
            }
            if (schema >= 5)
            {
                _custom1Items = info.GetValue<ExperReportItemCollection>("Custom1Items");
                this.Custom1Setting = info.GetValue<ReportPrintSetting>("Custom1Setting");
            }
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Schema 5 writes every key; the constructor's version checks decide which of them
            // older streams lack.
            info.AddValue("schema", schema);
            // Items is written from its backing field and may be null. MeltItems and Custom1Items
            // go through their getters and are always written as collections.
            info.AddValue("Items", _items);
            info.AddValue("Setting", Setting);
            info.AddValue("MeltSetting", MeltSetting);
            info.AddValue("MeltItems", this.MeltItems);
            info.AddValue("Custom1Items", this.Custom1Items);
            info.AddValue("Custom1Setting", this.Custom1Setting);
        }

        #endregion

    }
}
