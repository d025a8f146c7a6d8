using System;
using System.Globalization;
using System.Text.RegularExpressions;
using LS.Exceptions;

namespace LS.Extensions
{
    public class StringToDecimalConverter
    {
        public StringToDecimalConverter() { }

        /// <summary>
        /// Converts a raw positive string to a decimal value for the current culture
        /// </summary>
        /// <param name="rawPrice">
        /// Raw string to convert
        /// </param>
        /// <returns>
        /// Returns a decimal value
        /// </returns>
        /// <exception cref="CustomException">
        /// Throws exception when conversion not possible for price
        /// </exception>
        public decimal ConvertPositivePrice(string rawPrice)
        {
            return ConvertPositivePrice(rawPrice, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts a raw positive string to a decimal value for the specific culture
        /// </summary>
        /// <param name="rawPrice">
        /// Raw string to convert
        /// </param>
        /// <param name="culture">
        /// A culture
        /// </param>
        /// <returns>
        /// Returns a decimal value
        /// </returns>
        /// <exception cref="CustomException">
        /// Throws exception when conversion not possible for price
        /// </exception>
        public decimal ConvertPositivePrice(string rawPrice, CultureInfo culture)
        {
            if (rawPrice.StartsWith("-"))
                throw new CustomException("A license price can't be negative");

            string fixedPrice, cleanPrice, groupSeperator;

            string decimalSeperator = culture.NumberFormat.CurrencyDecimalSeparator;
            groupSeperator = culture.NumberFormat.CurrencyGroupSeparator;

            var ex = new CustomException(string.Format("A license price can only contain numbers and the decimal ({0}) and thousand ({1}) seperators for the configured currency {2}!", decimalSeperator, groupSeperator, culture.NumberFormat.CurrencySymbol));

            cleanPrice = rawPrice.Trim()
                        .Replace(" ", string.Empty);

            // For cultures that group with a typographic apostrophe, other tick and quote
            // characters are treated as that same separator.
            if (groupSeperator == "’")
            {
                // just put all the weird ticks into the ticks -.-
                // many users don't configure their windows currency correctly
                cleanPrice = Regex.Replace(cleanPrice, "[‘`']", "’");
            }

            // The return value is ignored; on failure number becomes 0, which then fails the
            // round-trip check unless the input was zero.
            Decimal.TryParse(cleanPrice, NumberStyles.Currency, culture, out decimal number);

            // The parsed value must print the same as the input without group separators and
            // leading zeros, so a string that parses but loses information is rejected. In en-US,
            // "1,234.50" becomes "1234.50", and 1234.50m prints the same way.
            fixedPrice = cleanPrice.Replace(groupSeperator, string.Empty)
                                .TrimStart(new char[] { '0' });

            // Input like ".5" loses nothing but its missing zero, so a leading 0 is added before
            // comparing.
            if (!Regex.IsMatch(fixedPrice, @"^\d"))
            {
                fixedPrice = "0" + fixedPrice;
            }

            if (number.ToString(culture) == fixedPrice)
            {
                return number;
            }

            // Swaps the two separators through a placeholder, so "1.234,50" entered under en-US
            // becomes "1,234.50". The placeholder is the letter "a", so input that already
            // contains an "a" is altered too.
            cleanPrice = cleanPrice.Replace(decimalSeperator, "a")
                            .Replace(groupSeperator, decimalSeperator)
                            .Replace("a", groupSeperator);

            Decimal.TryParse(cleanPrice, NumberStyles.Currency, culture, out number);

            fixedPrice = cleanPrice.Replace(groupSeperator, string.Empty)
                                .TrimStart(new char[] { '0' });

            if (!Regex.IsMatch(fixedPrice, @"^\d"))
            {
                fixedPrice = "0" + fixedPrice;
            }

            if (number.ToString(culture) == fixedPrice)
            {
                return number;
            }

            // I rather not guess about this input and just return an error message to the user
            throw ex;
        }
    }
}
