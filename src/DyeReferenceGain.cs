/*
 * Pairs a dye name with the channel and gain recorded for it, as a flat serializable model
 * compared field by field.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class DyeReferenceGain : ICesModel<DyeReferenceGain>, ISerializable
    {
        private const int schema = 1;

        public string DyeName { get; set; }

        public byte Channel { get; set; }

        public byte Gain { get; set; }

        public DyeReferenceGain()
        { 
        
        }
        #region ICesModel 成员

        public bool AreEqual(DyeReferenceGain other)
        {
            // Ordinal string comparison, so dye names differing only in case are unequal.
            if (DyeName != other.DyeName) return false;
            if (Channel != other.Channel) return false;
            if (Gain != other.Gain) return false;
            return true;
        }

        public DyeReferenceGain DeepClone()
        {
            // A shallow copy is a full copy here: the two bytes are copied by value, and the
            // shared DyeName string cannot be altered because strings are immutable.
            return (DyeReferenceGain)MemberwiseClone();
        }
        #endregion

        #region ISerializable 成员

        protected DyeReferenceGain(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("DyeReferenceGain diserialize.");
            // The three fields are read under the names GetObjectData writes; the schema number
            // does not alter which fields are read.
            int originSchema = info.GetInt32("schema");
            DyeName = info.GetString("DyeName");
            Channel = info.GetByte("Channel");
            Gain = info.GetByte("Gain");
        }
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DyeName", DyeName);
            info.AddValue("Channel", Channel);
            info.AddValue("Gain", Gain);
        }
        #endregion
    }
}
