/*
 * Extension helpers for one-, two- and three-level arrays: null-aware element comparison, cloning
 * that copies every array level, and conversion between jagged arrays and the rectangular arrays
 * used for serialization. The jagged AreEqual overloads peel off one level at a time through the
 * private per-item comparer until the one-dimensional overload compares elements. Convert1 sizes
 * the rectangular array by the longest row and pads shorter rows with default values. Convert2
 * always produces rows of equal length, so a ragged array does not come back with its original row
 * lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Qualero.LineGene.Commons
{
    /// <summary>
    /// 数组帮助类：比较、深度克隆，以及交错数组与多维数组之间的转换（多维数组用于序列化）
    /// </summary>
    public static class ArrayHelper
    {
        #region AreEqual

        /// <summary>
        /// 比较两个数组的内容是否相等（均为null时相等）
        /// </summary>
        public static bool AreEqual<T>(this T[] array, T[] other)
        {
            // Two nulls count as equal; exactly one null is unequal.
            if (array == null || other == null)
            {
                return array == other;
            }
            // Elements are compared with T's default equality comparer, which for array elements
            // would compare references; the jagged overloads exist so that rows are compared by
            // content.
            return array.SequenceEqual(other, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// 比较两个交错数组的内容是否相等
        /// </summary>
        public static bool AreEqual<T>(this T[][] array, T[][] other)
        {
            // Each row pair goes to the one-dimensional overload, so {[1,2],[3]} against
            // {[1,2],[3]} is true and against {[1,2],[3,4]} is false.
            return AreEqual(array, other, (x, y) => AreEqual(x, y));
        }

        /// <summary>
        /// 比较两个三维交错数组的内容是否相等
        /// </summary>
        public static bool AreEqual<T>(this T[][][] array, T[][][] other)
        {
            return AreEqual(array, other, (x, y) => AreEqual(x, y));
        }

        private static bool AreEqual<T>(T[] array, T[] other, Func<T, T, bool> itemEquals)
        {
            if (array == null || other == null)
            {
                return array == other;
            }
            // A length mismatch is decided before any item comparison, and the loop stops at the
            // first unequal pair.
            if (array.Length != other.Length)
            {
                return false;
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (!itemEquals(array[i], other[i]))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region DeepClone

        /// <summary>
        /// 深度克隆数组
        /// </summary>
        public static T[] DeepClone<T>(this T[] array)
        {
            // Array.Clone copies each element value, so for reference-type elements the clone
            // holds the same objects; the nested overloads reach this method, which gives each
            // level a fresh array.
            return array == null ? null : (T[])array.Clone();
        }

        /// <summary>
        /// 深度克隆交错数组
        /// </summary>
        public static T[][] DeepClone<T>(this T[][] array)
        {
            return array == null ? null : array.Select(x => DeepClone(x)).ToArray();
        }

        /// <summary>
        /// 深度克隆三维交错数组
        /// </summary>
        public static T[][][] DeepClone<T>(this T[][][] array)
        {
            return array == null ? null : array.Select(x => DeepClone(x)).ToArray();
        }

        #endregion

        #region Convert

        /// <summary>
        /// 交错数组转换为二维数组（行长度取最长的行）
        /// </summary>
        public static T[,] Convert1<T>(this T[][] array)
        {
            if (array == null)
            {
                return null;
            }
            // Max over nullable lengths yields null for an empty outer array, so ?? 0 gives a 0 by
            // 0 result. For {[1,2,3],[4]} the result is 2 by 3, and cells [1,1] and [1,2] keep
            // default(T).
            var result = new T[array.Length, array.Max(x => (int?)x.Length) ?? 0];
            for (int i = 0; i < array.Length; i++)
            {
                for (int j = 0; j < array[i].Length; j++)
                {
                    result[i, j] = array[i][j];
                }
            }
            return result;
        }

        /// <summary>
        /// 三维交错数组转换为三维数组
        /// </summary>
        public static T[,,] Convert1<T>(this T[][][] array)
        {
            if (array == null)
            {
                return null;
            }
            // The second dimension is the longest middle array and the third is the longest
            // innermost array anywhere. For example, {{{1,2}},{{3},{4,5,6}}} becomes 2 by 2 by 3,
            // and missing cells keep default(T).
            var rows = array.Max(x => (int?)x.Length) ?? 0;
            var cols = array.SelectMany(x => x).Max(x => (int?)x.Length) ?? 0;
            var result = new T[array.Length, rows, cols];
            for (int i = 0; i < array.Length; i++)
            {
                for (int j = 0; j < array[i].Length; j++)
                {
                    for (int k = 0; k < array[i][j].Length; k++)
                    {
                        result[i, j, k] = array[i][j][k];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 二维数组转换为交错数组
        /// </summary>
        public static T[][] Convert2<T>(this T[,] array)
        {
            if (array == null)
            {
                return null;
            }
            // Every row gets the full second dimension, so padding written by Convert1 comes back
            // as trailing default elements.
            var result = new T[array.GetLength(0)][];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new T[array.GetLength(1)];
                for (int j = 0; j < result[i].Length; j++)
                {
                    result[i][j] = array[i, j];
                }
            }
            return result;
        }

        /// <summary>
        /// 三维数组转换为三维交错数组
        /// </summary>
        public static T[][][] Convert2<T>(this T[,,] array)
        {
            if (array == null)
            {
                return null;
            }
            // Initalize allocates all three levels up front, so the copy loops can index every
            // leaf.
            var result = Initalize<T>(array.GetLength(0), array.GetLength(1), array.GetLength(2));
            for (int i = 0; i < result.Length; i++)
            {
                for (int j = 0; j < result[i].Length; j++)
                {
                    for (int k = 0; k < result[i][j].Length; k++)
                    {
                        result[i][j][k] = array[i, j, k];
                    }
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// 创建指定各维长度的三维交错数组
        /// </summary>
        public static T[][][] Initalize<T>(int length1, int length2, int length3)
        {
            // Every inner array is allocated at its given length, so no row is left null; a zero
            // length at any level yields empty arrays there.
            var result = new T[length1][][];
            for (int i = 0; i < length1; i++)
            {
                result[i] = new T[length2][];
                for (int j = 0; j < length2; j++)
                {
                    result[i][j] = new T[length3];
                }
            }
            return result;
        }
    }
}
