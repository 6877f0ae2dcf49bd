namespace Qualero.LineGene.Commons
{
    /// <summary>
    /// 程序常量
    /// </summary>
    public static class AppConsts
    {
        /// <summary>
        /// 荧光通道数，即按通道保存的增益、强度数组的长度。
        /// ChannelSetting：有效的通道数量最多只能为 8；RawFlrData 旧版本数据按 8 个通道补齐通道温度。
        /// </summary>
        public const int ChannelCount = 8;

        /// <summary>
        /// 一个阶段可被分析的最少采样点数。
        /// 默认基线为第 3～15 个循环（WellBaselineSetting、ImportedStdCurveItem），采样点不足 15 个时无法计算基线。
        /// </summary>
        public const int MinSamplingPointCount = 15;
    }
}
