/*
 * Holds the Dye items of an experiment, with cloning, equality and serialization delegated to the
 * CesCollection base. GetChannelByDye adds a lookup from a dye's name to its channel number.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 荧光素集合
    /// </summary>
    [Serializable]
    public class DyeCollection : CesCollection<Dye>, ICesModel<DyeCollection>, ISerializable
    {
        public DyeCollection()
        {
        }

        /// <summary>
        /// 获取指定名称荧光素的通道索引号（从1开始）
        /// </summary>
        public byte GetChannelByDye(string dyeName)
        {
            // Matching uses ordinal string equality, and the first dye in list order wins when
            // names repeat. First throws InvalidOperationException when no dye has that name.
            return this.First(x => x.Name == dyeName).Channel;
        }

        public DyeCollection DeepClone()
        {
            var clone = new DyeCollection();
            this.InternalClone(clone);
            return clone;
        }

        public bool AreEqual(DyeCollection other)
        {
            return this.InternalEquals(other);
        }

        #region ISerializable

        protected DyeCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
