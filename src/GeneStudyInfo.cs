using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class GeneStudyInfo : ICesModel<GeneStudyInfo>, ISerializable
    {

        #region Fields

        private const int schema = 1;

        #endregion

        public string StudyName
        {
            // Stored inside Properties, so the name is compared, cloned and serialized together
            // with the other string properties.
            get { return Properties.Get("StudyName"); }
            set { Properties.Set("StudyName", value); }
        }

        public StudyExperimentCollection Experiments { get; private set; }
        public StringProperties Properties { get; private set; }
        public RqAnalysisSetting RqSetting { get; set; }
        public RqResult RqResult { get; set; }

        public MergedStudyExperiment MergedExperiment { get; set; }

        /// <summary>
        /// Both collections start non-null, so AreEqual and DeepClone can call members on them
        /// directly. The deserialization constructor replaces them with the stored values.
        /// </summary>
        public GeneStudyInfo()
        {
            this.Properties = new StringProperties();
            this.Experiments = new StudyExperimentCollection();
        }

        #region Methods

        /// <summary>
        /// Verifies whether the object is logically equal to another object.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>A value indicates whether this object is equal to another.</returns>
        public bool AreEqual(GeneStudyInfo other)
        {
            // Properties and Experiments are never null here, so their own AreEqual is called
            // directly. RqSetting and RqResult may be null and go through CesModelHelper, which
            // treats two nulls as equal.
            if (other == null)
            {
                return false;
            }
            if (!this.Properties.AreEqual(other.Properties))
            {
                return false;
            }
            if (!this.Experiments.AreEqual(other.Experiments))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this.RqSetting, other.RqSetting))
            {
                return false;
            }
            if (!CesModelHelper.AreEqual(this.RqResult, other.RqResult))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        /// <returns>A deep clone.</returns>
        public GeneStudyInfo DeepClone()
        {
            // The private setters are reachable from inside the class, so the object initializer
            // can assign the cloned collections.
            return new GeneStudyInfo
            {
                Properties = this.Properties.DeepClone(),
                Experiments = this.Experiments.DeepClone(),
                RqSetting = CesModelHelper.DeepClone(this.RqSetting),
                RqResult = CesModelHelper.DeepClone(this.RqResult),
            };
        }
        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Initializes a new instance of the class from serialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected GeneStudyInfo(SerializationInfo info, StreamingContext context)
        {
            // The stored schema is read and discarded. All four values are read by key regardless
            // of version, so every stored version must contain them.
            info.GetInt32("schema");
            Properties = info.GetValue<StringProperties>("Properties");
            Experiments = info.GetValue<StudyExperimentCollection>("Experiments");
            this.RqSetting = info.GetValue<RqAnalysisSetting>("RqSetting");
            this.RqResult = info.GetValue<RqResult>("RqResult");
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Properties", Properties);
            info.AddValue("Experiments", Experiments);
            info.AddValue("RqSetting", this.RqSetting);
            info.AddValue("RqResult", this.RqResult);
        }

        #endregion

    }
}
