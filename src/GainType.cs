namespace Qualero.LineGene.Models
{
    /// <summary>
    /// Reference is 0, so an unset gain type reads as reference-dye gain.
    /// </summary>
    public enum GainType
    {
        /// <summary>
        /// 参考染料增益
        /// </summary>
        Reference = 0,
        /// <summary>
        /// 自动增益
        /// </summary>
        Auto = 1,
        /// <summary>
        /// 自定义增益
        /// </summary>
        Custom = 2,
    }
}
