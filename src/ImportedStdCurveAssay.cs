/*
 * Describes one assay of an imported standard curve set: an id, detector, dye and assay names, and
 * the curves belonging to it. Curves is created by the constructor and replaced only by DeepClone
 * or deserialization, so code outside the class adds to it instead of assigning it.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Qpcr反应体系的信息
    /// </summary>
    [Serializable]
    public class ImportedStdCurveAssay : ICesModel<ImportedStdCurveAssay>, ISerializable
    {
        private const int schema = 1;//current schema

        public short AssayId { get; set; }
        public string DetectorName { get; set; }
        public string DyeName { get; set; }
        public string AssayName { get; set; }
        /// <summary>
        /// Private setter: the collection is created here or restored from a stream, never assigned
        /// from outside.
        /// </summary>
        public ImportedStdCurveCollection Curves { get; private set; }

        public ImportedStdCurveAssay()
        {
            this.Curves = new ImportedStdCurveCollection();
        }


        #region implements ICesModel methods


        /// <summary>
        /// Checks the four identity values first and compares the curve collections only when those
        /// match.
        /// </summary>
        public bool AreEqual(ImportedStdCurveAssay other)
        {
            if (this.AssayId != other.AssayId
                || this.DetectorName != other.DetectorName
                || this.DyeName != other.DyeName
                || this.AssayName != other.AssayName)
            {
                return false;
            }

            if (!this.Curves.AreEqual(other.Curves))
            {
                return false;
            }

            return true;
        }

        public ImportedStdCurveAssay DeepClone()
        {
            // MemberwiseClone copies id and names; the curves are cloned so editing the copy's
            // collection does not touch the original.
            var result = (ImportedStdCurveAssay)this.MemberwiseClone();
            result.Curves = this.Curves.DeepClone();

            return result;
        }


        #endregion


        #region serialization and diserialization


        protected ImportedStdCurveAssay(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("ImportedStandardCurveItem diserialize.");

            // Read but unused, as schema 1 is the only layout.
            int schema = info.GetInt32("schema");

            this.AssayId = info.GetInt16("AssayId");
            this.DetectorName = info.GetString("DetectorName");
            this.DyeName = info.GetString("DyeName");
            this.AssayName = info.GetString("AssayName");
            this.Curves = info.GetValue<ImportedStdCurveCollection>("Curves");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);//current schema

            info.AddValue("AssayId", this.AssayId);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("DyeName", this.DyeName);
            info.AddValue("AssayName", this.AssayName);
            info.AddValue("Curves", this.Curves);
        }


        #endregion
    }
}
