/*
 * Null-tolerant helpers for ICesModel<T> values: comparison, cloning and an emptiness test. Every
 * AreEqual overload ends in the Func-based one. That overload can swap a null side for a default
 * model before it calls the model's own AreEqual.
 */
using System;
using System.Collections.Generic;

namespace Qualero.LineGene.Models
{
    public static partial class CesModelHelper
    {

        #region AreEqual
        /// <summary>
        /// With useDefaultIfNull, the default is a fresh T from Activator.CreateInstance, which
        /// needs a public parameterless constructor. If T is not an ICesModel&lt;T&gt;, the cast
        /// yields null and that side stays empty, so the result is false.
        /// </summary>
        public static bool AreEqual<T>(ICesModel<T> m1, ICesModel<T> m2, bool useDefaultIfNull) where T : class
        {
            if (useDefaultIfNull)
                return AreEqual(m1, m2, () => Activator.CreateInstance<T>() as ICesModel<T>);
            else
                return AreEqual(m1, m2, null as Func<ICesModel<T>>);
        }
        public static bool AreEqual<T>(ICesModel<T> m1, ICesModel<T> m2, ICesModel<T> nullDefault = null) where T : class
        {
            return AreEqual(m1, m2,
                nullDefault == null ? null as Func<ICesModel<T>> : () => nullDefault);
        }
        public static bool AreEqual<T>(ICesModel<T> m1, ICesModel<T> m2, Func<ICesModel<T>> nullDefault) where T : class
        {
            // Two empty sides are equal before any default is built, so null against a zero-count
            // collection gives true.
            if (IsEmpty(m1) && IsEmpty(m2))
                return true;
            if (nullDefault != null)
            {
                if (m1 == null)
                    m1 = nullDefault();
                if (m2 == null)
                    m2 = nullDefault();
            }
            if (IsEmpty(m1) || IsEmpty(m2))
                return false;

            return m1.AreEqual(m2 as T);
        }
        #endregion
        #region DeepClone
        public static T DeepClone<T>(ICesModel<T> source) where T:class
        {
            if (source == null)
                return null;
            return source.DeepClone();
        }
        #endregion


        #region IsEmpty
        public static bool IsEmpty<T>(ICesModel<T> source) where T : class
        {
            if (source == null)
                return true;
            // A model that is also an ICollection counts as empty when it holds zero items.
            var collection = source as System.Collections.ICollection;
            if (collection != null && collection.Count == 0)
                return true;
            return false;
        }
        #endregion
    }
}
