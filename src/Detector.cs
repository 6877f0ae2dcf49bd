/*
 * Models a detector that owns an AssayCollection, whose Detector back-reference is pointed at the
 * owner in the constructor, the clone and the deserializer. AreEqual and DeepClone cover the name,
 * IsSameTube, IsEndogenousControl and the assays. Serialization writes schema 2 but still reads
 * schema 1 data, which lacks IsEndogenousControl. DetectorHelper turns an AssayTaskType into a
 * localized label.
 */
using System;
using System.Text;
using Qualero.LineGene.Commons;
using System.Runtime.Serialization;


namespace Qualero.LineGene.Models
{
    [Serializable]
    public class Detector : ICesModel<Detector>, ISerializable
    {
        public AssayCollection Assays { get; private set; }

        private string _name;
        /// <summary>
        /// 检测器名称
        /// </summary>
        public string Name 
        { 
            get
            {
                return this._name; 
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// 多通道检测器
        /// </summary>
        public bool IsSameTube { get; set; }
        /// <summary>
        /// 是否是内源对照
        /// </summary>
        public bool IsEndogenousControl { get; set; }

        public Detector()
        {
            this.IsSameTube = false;
            this.Assays = new AssayCollection();
            this.Assays.Detector = this;
        }

        /// <summary>
        /// The scalar fields are compared first and the assay collection last, so the element-wise
        /// assay check runs only when the scalar fields already match.
        /// </summary>
        public bool AreEqual(Detector other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.Name != other.Name ||
                this.IsSameTube != other.IsSameTube)
            {
                return false;
            }

            if (this.IsEndogenousControl != other.IsEndogenousControl)
            {
                return false;
            }

            if (!this.Assays.AreEqual(other.Assays))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The initializer replaces the collection that the constructor created and linked, so the
        /// cloned assays must be pointed at the new detector afterwards.
        /// </summary>
        public Detector DeepClone()
        {
            var detector = new Detector()
            {
                Name = this.Name,
                IsSameTube = this.IsSameTube,
                IsEndogenousControl = this.IsEndogenousControl,
                Assays = this.Assays.DeepClone()
            };

            detector.Assays.Detector = detector;

            return detector;
        }

        #region ISerializable

        const int schema = 2;

        protected Detector(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("Detector diserialize.");
            // Reads the version written by GetObjectData; a value of 1 means IsEndogenousControl
            // was not stored and stays false.
            int schema = info.GetInt32("schema");

            this.Name = info.GetString("Name");
            this.IsSameTube = info.GetBoolean("IsSameTube");
            this.Assays = info.GetValue<AssayCollection>("Assays");
            this.Assays.Detector = this;

            if (schema > 1)
            {
                this.IsEndogenousControl = info.GetBoolean("IsEndogenousControl");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Name", this.Name);
            info.AddValue("IsSameTube", this.IsSameTube);

            info.AddValue("Assays", this.Assays);
            info.AddValue("IsEndogenousControl", this.IsEndogenousControl);
        }

        #endregion
    }






    public static class DetectorHelper
    {
        /// <summary>
        /// Builds the resource key from the enum's type name and member name, so
        /// AssayTaskType.Standard gives "AssayTaskType.Standard", then looks that key up through
        /// I18nHelper.
        /// </summary>
        public static string GetTaskName(AssayTaskType taskType)
        {
            return I18nHelper.GetMessage(
                             String.Format("{0}.{1}", taskType.GetType().Name, taskType.ToString()));
        }
    }
}
