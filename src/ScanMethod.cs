/*
 * Decides which lines are scanned: either all of them, or those whose bit is set in an integer
 * mask indexed by line number. IsScanAll overrides the mask without clearing it, so turning it off
 * brings back the earlier line selection. New instances scan all lines. Equality, cloning and
 * serialization cover both the flag and the mask.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 扫描方式
    /// 是否分线扫描或者全扫描
    /// </summary>
    [Serializable]
    public class ScanMethod : ICesModel<ScanMethod>,
        ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// 是否全扫描
        /// </summary>
        public bool IsScanAll
        {
            get; set;
        }

        /// <summary>
        /// Bit n set means line n is scanned; the mask is kept even while IsScanAll is true.
        /// </summary>
        private int LineScanFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 是否扫描指定列
        /// 全扫描时始终返回 true
        /// </summary>
        public bool IsScanLine(int lineIndex)
        {
            if (IsScanAll)
            {
                return true;
            }
            // For example, lineIndex 3 tests mask 8, binary 1000.
            var mask = 1 << lineIndex;
            return (LineScanFlag & mask) > 0;
        }

        /// <summary>
        /// 设置是否扫描某一列
        /// </summary>
        public void SetScanLine(int lineIndex, bool isScan)
        {
            // Changes only that bit and leaves IsScanAll and the other bits as they are, so the
            // change shows only once IsScanAll is false.
            var mask = 1 << lineIndex;
            if (isScan)
            {
                LineScanFlag |= mask;
                return;
            }

            LineScanFlag &= ~mask;
        }

        /// <summary>
        /// 构造函数，默认全扫描
        /// </summary>
        public ScanMethod()
        {
            IsScanAll = true;
        }

        /// <summary>
        /// 判断和另一个 <see cref="ScanMethod"/> 是否相等
        /// </summary>
        /// <param name="other">另一个 <see cref="ScanMethod"/></param>
        /// <returns>是否相等</returns>
        public bool AreEqual(ScanMethod other)
        {
            // Masks are compared even under IsScanAll, so two all-scan settings with different
            // masks are unequal.
            return IsScanAll == other.IsScanAll &&
                   LineScanFlag == other.LineScanFlag;
        }

        /// <summary>
        /// 创建一个当前对象的克隆
        /// </summary>
        /// <returns></returns>
        public ScanMethod DeepClone()
        {
            //成员都是值类型，只使用MemberwiseClone即可。
            return (ScanMethod)this.MemberwiseClone();
        }

        /// <summary>
        /// 反序列化构造方法
        /// </summary>
        protected ScanMethod(
            SerializationInfo info,
            StreamingContext context)
        {
            AppDebuger.Debug.Out("ScanMethod diserialize.");
            // Version 1 is the only layout, so the stored version is not consulted.
            var schema = info.GetInt32("schema");
            this.IsScanAll = info.GetBoolean("IsScanAll");
            this.LineScanFlag = info.GetInt32("LineScanFlag");
        }

        /// <summary>
        /// 返回序列化所需要的数据
        /// </summary>
        public virtual void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("IsScanAll", this.IsScanAll);
            info.AddValue("LineScanFlag", this.LineScanFlag);
        }
    }
}
