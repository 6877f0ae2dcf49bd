
namespace Qualero.LineGene.Models
{
    /// <summary>
    /// 荧光扫描数据
    /// </summary>
    public class FluorescenceInfo
    {
        /// <summary>
        /// 阶段
        /// </summary>
        public byte Stage
        {
            // Plain data holder with no validation, so Stage, Channel and Gain accept any byte
            // value from 0 to 255.
            get; set;
        }

        /// <summary>
        /// 步骤
        /// </summary>
        public int Step
        {
            get; set;
        }

        /// <summary>
        /// 通道索引
        /// </summary>
        public byte Channel
        {
            get; set;
        }

        /// <summary>
        /// 循环
        /// </summary>
        public int Cycle
        {
            get; set;
        }

        /// <summary>
        /// 温度
        /// </summary>
        public double Temp
        {
            get; set;
        }

        /// <summary>
        /// 增益
        /// </summary>
        public byte Gain
        {
            get; set;
        }

        /// <summary>
        /// 扫描数据
        /// </summary>
        public ushort[][] Flrs
        {
            // Null until assigned. The inner arrays are not required to share one length.
            get;
            set;
        }

        /// <summary>
        /// 进度
        /// </summary>
        public int k
        {
            get;
            set;
        }

        /// <summary>
        /// 制冷槽温度
        /// </summary>
        public double ChannelTemp
        {
            get;
            set;
        }
    }
}
