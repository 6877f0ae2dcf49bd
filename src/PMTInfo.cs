/*
 * Holds a serial number and a sensitivity value, with field-by-field equality and copying.
 * Serialization stores sensitivity as an integer count of hundredths, so a round trip keeps only
 * two decimals.
 */
using System;
using System.Runtime.Serialization;

namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 反应管
    /// </summary>
    [Serializable]
    public class PMTInfo : ICesModel<PMTInfo>,
        ISerializable
    {
        private const int schema = 1;
        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNo
        {
            get; set;
        }

        /// <summary>
        /// 灵敏度
        /// </summary>
        public double Sensitivity
        {
            get; set;
        }



        /// <summary>
        /// 构造函数
        /// </summary>
        public PMTInfo()
        {

        }

        /// <summary>
        /// 判断和另一个 <see cref="PMTInfo"/> 是否相等
        /// </summary>
        /// <param name="other">另一个 <see cref="PMTInfo"/></param>
        /// <returns>是否相等</returns>
        public bool AreEqual(PMTInfo other)
        {
            // Uses exact double comparison, so a value that went through serialization can differ
            // from its unrounded source: 1.234 reads back as 1.23.
            if (SerialNo != other.SerialNo ||
                Sensitivity != other.Sensitivity)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 创建一个当前对象的克隆
        /// </summary>
        /// <returns></returns>
        public PMTInfo DeepClone()
        {
            return new PMTInfo
                       {
                           SerialNo = SerialNo,
                           Sensitivity = Sensitivity
                       };
        }

        /// <summary>
        /// 反序列化构造方法
        /// </summary>
        protected PMTInfo(
            SerializationInfo info,
            StreamingContext context)
        {

            AppDebuger.Debug.Out("PMTInfo diserialize.");
            var schema = info.GetInt32("schema");
            this.SerialNo = info.GetString("SerialNo");
            // Stored hundredths are divided back: 123 becomes 1.23.
            this.Sensitivity = info.GetInt32("Sensitivity") / 100d;

        }

        /// <summary>
        /// 返回序列化所需要的数据
        /// </summary>
        public virtual void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("SerialNo", this.SerialNo);
            // Multiplied by 100 and rounded with Math.Round's default midpoint-to-even rule: 1.234
            // gives 123.4, which is stored as 123.
            info.AddValue("Sensitivity", (int)Math.Round(this.Sensitivity * 100));
        }
    }
}
