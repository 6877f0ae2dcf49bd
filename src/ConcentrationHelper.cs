/*
 * Clamps concentrations into a fixed range and rounds them to three significant digits through
 * scientific-notation text.
 */
namespace Qualero.LineGene.Models
{
    public static class ConcentrationHelper
    {
        /// <summary>
        /// 浓度的列出的默认值
        /// </summary>
        public static double DefaultStandardConcentration = 0.0001;

        /// <summary>
        /// 浓度的最小值
        /// </summary>
        public static double MinConcentration = 0.000000000001;
        /// <summary>
        /// 浓度的最大值
        /// </summary>
        public static double MaxConcentration = 9.99e12;
        /// <summary>
        /// Zero gets a plain "0"; any other value is written in scientific notation, so 12345
        /// becomes "1.23e+04".
        /// </summary>
        public static string Format(double concentration)
        {
            if (concentration == 0)
                return "0";
            return concentration.ToString("0.00e+00");
        }
        /// <summary>
        /// Clamping comes first, so 0 or a negative value becomes 1e-12 and 2e13 becomes 9.99e12.
        /// The text round trip then rounds, so 0.000123456 becomes 0.000123.
        /// </summary>
        public static double NormalizeConcentration(double concentration)
        {
            if (concentration < MinConcentration)
                concentration = MinConcentration;
            else if (concentration > MaxConcentration)
                concentration = MaxConcentration;
            return double.Parse(Format(concentration));
        }
    }
}
