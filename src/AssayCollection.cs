/*
 * Keeps a list of Assay items whose Detector always follows the collection's own Detector.
 * InsertItem and SetItem stamp each incoming assay with it, and the Detector setter restamps every
 * assay already held. Cloning, comparison and serialization are handed to the CesCollection base
 * through InternalClone, InternalEquals and its serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 检测器的体系集合
    /// </summary>
    [Serializable]
    public class AssayCollection : CesCollection<Assay>, ICesModel<AssayCollection>, ISerializable
    {
        public AssayCollection()
        {
        }

        /// <summary>
        /// Stays null until owning code assigns Detector. Assays added before then carry a null
        /// Detector until the setter restamps them.
        /// </summary>
        private Detector _detector;

        /// <summary>
        /// 所属的检测器，设置时同时设置各体系的检测器
        /// </summary>
        public Detector Detector
        {
            get
            {
                return _detector;
            }
            internal set
            {
                _detector = value;
                // Restamps existing items so that earlier assays match later ones, which
                // InsertItem and SetItem stamp on arrival.
                foreach (var assay in this)
                {
                    assay.Detector = value;
                }
            }
        }

        /// <summary>
        /// 插入前设置新体系所属的检测器
        /// </summary>
        protected override void InsertItem(int index, Assay item)
        {
            // Set before the base call, so the item already carries this collection's detector
            // when it enters the list.
            item.Detector = this.Detector;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// 设置对应index的元素时设置新体系所属的检测器
        /// </summary>
        protected override void SetItem(int index, Assay item)
        {
            item.Detector = this.Detector;
            base.SetItem(index, item);
        }

        public AssayCollection DeepClone()
        {
            // The clone's own Detector is not copied here, so it starts out null.
            var clone = new AssayCollection();
            this.InternalClone(clone);
            return clone;
        }

        public bool AreEqual(AssayCollection other)
        {
            return this.InternalEquals(other);
        }

        #region ISerializable

        protected AssayCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
