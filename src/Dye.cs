/*
 * Models a fluorescent dye with a name, a channel and a custom flag, and gives it field-by-field
 * equality, a shallow-copy clone and versioned serialization.
 */
using System;
using Qualero.LineGene.Commons;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 表示一个荧光素
    /// </summary>
    [Serializable]
    public class Dye : ICesModel<Dye>, ISerializable
    {
        const int schema = 1;

        public string Name { get; set; }
        /// <summary>
        /// 通道索引号,从1开始
        /// </summary>
        public byte Channel { get; set; }
        /// <summary>
        /// Set only by the constructors, so a dye's custom flag cannot change from outside after
        /// creation.
        /// </summary>
        public bool IsCustom { get; private set; }

        public Dye(string name, byte channel, bool isCustom)
        {
            Name = name;
            Channel = channel;
            IsCustom = isCustom;
        }


        #region IDeepClone
        public bool AreEqual(Dye other)
        {
            if (other == null)
            {
                return false;
            }

            return this.Name == other.Name &&
                this.Channel == other.Channel &&
                this.IsCustom == other.IsCustom;
        }

        public Dye DeepClone()
        {
            // MemberwiseClone is enough here because the fields are a string, a byte and a bool,
            // none of which can be changed through a shared reference.
            return (Dye)this.MemberwiseClone();
        }
        #endregion



        #region ISerializable

        protected Dye(SerializationInfo info, StreamingContext context)
        {
            AppDebuger.Debug.Out("Dye diserialize.");
            int readSchema = info.GetInt32("schema");
            this.Name = info.GetString("Name");
            this.Channel = info.GetByte("Channel");
            this.IsCustom = info.GetBoolean("IsCustom");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Name", this.Name);
            info.AddValue("Channel", this.Channel);
            info.AddValue("IsCustom", this.IsCustom);
        }
        #endregion
    }
}
