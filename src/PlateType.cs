/*
 * Identifies a plate format by its well count alone. Pt96 and Pt16 are the shared predefined
 * instances, and the constructor is private, so other instances arise only through DeepClone or
 * deserialization. Equality, including Equals and GetHashCode, compares WellCount only, so a clone
 * or a loaded copy equals the predefined instance without being the same object.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 加样板类型，以孔数区分
    /// </summary>
    [Serializable]
    public class PlateType : ICesModel<PlateType>, ISerializable
    {
        const int schema = 1;

        /// <summary>
        /// 96孔板
        /// </summary>
        public static readonly PlateType Pt96 = new PlateType(96);

        /// <summary>
        /// 16孔板
        /// </summary>
        public static readonly PlateType Pt16 = new PlateType(16);

        /// <summary>
        /// 孔数
        /// </summary>
        public int WellCount { get; private set; }

        private PlateType(int wellCount)
        {
            WellCount = wellCount;
        }

        #region IDeepClone
        public bool AreEqual(PlateType other)
        {
            return other != null && this.WellCount == other.WellCount;
        }

        public PlateType DeepClone()
        {
            return new PlateType(this.WellCount);
        }

        public override bool Equals(object obj)
        {
            // A null argument or one that is not a PlateType becomes null and yields false.
            return AreEqual(obj as PlateType);
        }

        public override int GetHashCode()
        {
            // The well count itself serves as the hash, which keeps it consistent with Equals.
            return WellCount;
        }
        #endregion

        #region ISerializable

        protected PlateType(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("PlateType diserialize.");
            // The schema value is read but not used.
            int readSchema = info.GetInt32("schema");
            this.WellCount = info.GetInt32("WellCount");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellCount", this.WellCount);
        }
        #endregion
    }
}
