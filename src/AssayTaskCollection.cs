/*
 * Holds the assay tasks of one detector, kept ordered by dye channel. InsertItem rejects a task
 * whose Assay belongs to a different Detector than the first item's. It places a task that has a
 * dye before the first existing task with a higher channel, ignoring the requested index. SetItem
 * applies only the detector check. Cloning and equality go through the CesCollection base helpers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Qualero.LineGene.Commons;

namespace Qualero.LineGene.Models
{
    [Serializable()]
    public class AssayTaskCollection : CesCollection<AssayTask>, ICesModel<AssayTaskCollection>, ISerializable
    {
        /// <summary>
        /// Ctor
        /// </summary>

        public AssayTaskCollection()
            : base()
        {
        }

        /// <summary>
        /// Example: with existing channels 1 and 3, a channel 2 task lands at position 1 whatever
        /// index was asked for, while a channel 5 task finds no higher channel and uses the
        /// requested index. Tasks without an Assay skip both the detector check and the ordering.
        /// </summary>
        protected override void InsertItem(int index, AssayTask item)
        {
            if (this.Count > 0 && item.Assay != null && this[0].Assay != null &&
                    this[0].Assay.Detector != item.Assay.Detector)
            {
                throw new Exception("Only can add assay belong to same detector.");
            }
            if (item.Assay!= null && item.Assay.Dye != null)
            {
                for (var i = 0; i < this.Count; i++)
                {
                    if (this[i].Assay?.Dye != null && item.Assay.Dye.Channel < this[i].Assay.Dye.Channel)
                    {
                        base.InsertItem(i, item);
                        return;
                    }
                }
            }
            base.InsertItem(index, item);
        }

        /// <summary>
        /// The detector check here runs only when the collection already holds two or more items,
        /// and replacement never reorders.
        /// </summary>
        protected override void SetItem(int index, AssayTask item)
        {
            if (this.Count > 1 && item.Assay != null && this[0].Assay != null &&
                    this[0].Assay.Detector != item.Assay.Detector)
            {
                throw new Exception("Only can add assay belong to same detector.");
            }
            base.SetItem(index, item);
        }

        #region ISerializable 成员
        /// <summary>
        /// Ctor
        /// 反序列化构造函数
        /// </summary>
        /// <param name="info">序列化信息</param>
        /// <param name="context">序列化数据流上下文</param>

        protected AssayTaskCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        public AssayTaskCollection DeepClone()
        {
            AssayTaskCollection retVal = new AssayTaskCollection();
            this.InternalClone(retVal);
            return retVal;
        }

        /// <summary>
        /// Items are paired by ChannelIndex, not by position. For each index, the counterpart is
        /// the first task in other with the same channel.
        /// </summary>
        public bool AreEqual(AssayTaskCollection other)
        {
            return this.InternalEquals(other, index => other.FirstOrDefault(x =>
                x.ChannelIndex == this[index].ChannelIndex));
        }
    }
}
