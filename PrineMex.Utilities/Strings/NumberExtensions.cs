using System.Globalization;

namespace PrineMex.Utilities.Strings
{
    public static class NumberExtensions
    {
        /// <summary>
        /// Writes the value with an explicit sign, e.g. 5.5 gives "+5.5" and -3 gives "-3".
        /// </summary>
        public static string AddSignToInputValue(this double value)
        {
            return (value >= 0 ? "+" : string.Empty) + value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
