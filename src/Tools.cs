/*
 * Turns large numbers into short text with Chinese ten-thousand units.
 */
namespace Utils
{
    public static class Tools
    {
        public enum ShareType
        {
            WX = 2,
            QQ = 1,
        }

        private static readonly string[] units = { "", "万", "亿", "万亿" };

        /// <summary>
        /// 大数字显示: 9999 -> "9999", 12345 -> "1.23万", 3.5e8 -> "3.5亿"; at most digits decimals.
        /// </summary>
        public static string UnitConversion(double value, int digits = 2)
        {
            int unit = 0;
            // Divides by 10000 per unit step and stops at the last unit: 123456789 gives
            // 1.23456789 with unit 2, shown as "1.23亿"; 1e17 stops at 100000 with unit 3.
            while (System.Math.Abs(value) >= 10000 && unit < units.Length - 1)
            {
                value /= 10000;
                unit++;
            }
            // "0.##" rounds and drops trailing zeros; digits of 0 or less gives a whole number,
            // and InvariantCulture keeps "." as the separator.
            string format = digits > 0 ? "0." + new string('#', digits) : "0";
            return value.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + units[unit];
        }
    }
}
