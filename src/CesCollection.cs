/*
 * Provides a Collection<T> base for model lists that can be frozen. Freeze sets IsFrozen, and
 * every insert, clear, remove or replace then throws until Unfreeze is called. Subclasses build
 * their AreEqual and DeepClone on InternalEquals and InternalClone, which rely on each item's own
 * AreEqual and DeepClone through ICesModel<T>. Serialization stores only the items under the
 * "Items" key, so IsFrozen is not saved and a deserialized collection starts unfrozen.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    [Serializable]
    public class CesCollection<T> : Collection<T>, ISerializable
        where T : class, ICesModel<T>
    {
        public CesCollection()
        {

        }

        public void Freeze()
        {
            this.IsFrozen = true;
        }

        public void Unfreeze()
        {
            this.IsFrozen = false;
        }

        public bool IsFrozen { get; private set; }

        /// <summary>
        /// Checks the frozen state once, then appends through Collection&lt;T&gt;.InsertItem
        /// directly, so the per-item check in the override is skipped. The items keep their order
        /// and land after the existing ones.
        /// </summary>
        public void Add(CesCollection<T> items)
        {
            this.CheckFrozenState();

            foreach (var item in items)
            {
                base.InsertItem(this.Count, item);
            }
        }

        #region InsertItem ClearItems RemoveItem SetItem

        protected override void InsertItem(int index, T item)
        {
            this.CheckFrozenState();
            base.InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            this.CheckFrozenState();
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            this.CheckFrozenState();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            this.CheckFrozenState();
            base.SetItem(index, item);
        }
        #endregion

        /// <summary>
        /// Central guard behind all four mutators; it is virtual so a subclass can change the rule.
        /// </summary>
        protected virtual void CheckFrozenState()
        {
            if (this.IsFrozen)
            {
                throw new Exception("Collection has been frozen.");
            }
        }

        #region For IDeepClone
        /// <summary>
        /// Two collections are equal when their counts match and each item of this one is AreEqual
        /// to its partner. With no find, the partner is other[i] by position; otherwise find(i)
        /// picks it, for example by name. Two empty collections compare equal.
        /// </summary>
        protected bool InternalEquals(CesCollection<T> other, Func<int, T> find = null)
        {
            if (other == null)
            {
                return false;
            }
            if (this.Count != other.Count)
            {
                return false;
            }

            if (find == null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (!this[i].AreEqual(other[i]))
                    {
                        return false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (!this[i].AreEqual(find(i)))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Appends a deep clone of each item to other, after anything it already holds, and returns
        /// it. other.Add runs the frozen check, so a frozen target throws.
        /// </summary>
        protected CesCollection<T> InternalClone(CesCollection<T> other)
        {
            foreach (var item in this)
            {
                other.Add(item.DeepClone());
            }
            return other;
        }
        #endregion

        #region ISerializable

        protected CesCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList<T>("Items", this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList<T>("Items", this);
        }

        #endregion
    }
}
