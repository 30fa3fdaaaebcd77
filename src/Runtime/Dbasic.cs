using System;
using System.Globalization;

namespace Dbasic
{
    public partial class b4p
    {
        // the culture of every parse and format: the data, the ini file and the literals use '.' decimals
        public static CultureInfo cul = CultureInfo.InvariantCulture;
    }

    // the three shapes of a sub in htSubs
    public delegate string del0();
    public delegate string del1(string var_argument);
    public delegate string del2(string var_index, string var_value);

    // Basic's power operator: a * new DDouble(b) is a raised to b
    public struct DDouble
    {
        private readonly double exponent;

        public DDouble(double exponent)
        {
            this.exponent = exponent;
        }

        /// <summary>
        /// Only double * DDouble is defined, so a power reads as a product and keeps its precedence
        /// over + and -: 2 * new DDouble(3) gives 8.
        /// </summary>
        public static double operator *(double a, DDouble b)
        {
            return Math.Pow(a, b.exponent);
        }
    }
}
