using System.Globalization;
using System.Text;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Maps between an editor's formatted text and its value string (the digits, and '.' for the decimal separator
    /// when the editor has one): positions, lengths and where a position falls.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>The digits of text, and its first decimal separator as '.' when hasSeparator.</summary>
        public static string GetValueString(string text, string separator, bool hasSeparator)
        {
            StringBuilder value = new StringBuilder();
            bool separatorSeen = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsDigit(text[i]))
                {
                    value.Append(text[i]);
                }
                else if (hasSeparator && !separatorSeen && IsSeparatorAt(text, i, separator))
                {
                    value.Append('.');
                    separatorSeen = true;
                }
            }
            return value.ToString();
        }

        /// <summary>How many digits stand from start up to the '.' (or the end) of the value string.</summary>
        public static int GetDigitsToSeparator(int start, string value)
        {
            int separator = value.IndexOf('.');
            int end = separator < 0 ? value.Length : separator;
            return end > start ? end - start : 0;
        }

        /// <summary>Whether a value-string position lies before the decimal separator of text's value or after it.</summary>
        public static InsertType GetInsertTypeByPositionInValue(int position, string separator, string text, bool hasSeparator)
        {
            int separatorAt = GetValueString(text, separator, hasSeparator).IndexOf('.');
            return separatorAt < 0 || position < separatorAt ? InsertType.BeforeSeparator : InsertType.AfterSeparator;
        }

        /// <summary>The value-string position of a text position: the value characters before it.</summary>
        public static int GetSelectionInValue(int textPosition, string text, string separator, bool hasSeparator)
        {
            int count = 0;
            bool separatorSeen = false;
            for (int i = 0; i < textPosition && i < text.Length; i++)
            {
                if (char.IsDigit(text[i]))
                {
                    count++;
                }
                else if (hasSeparator && !separatorSeen && IsSeparatorAt(text, i, separator))
                {
                    count++;
                    separatorSeen = true;
                }
            }
            return count;
        }

        /// <summary>How many value characters (digits and the separator) a text selection covers.</summary>
        public static int GetSelectionLengthInValue(int start, int length, string text, string separator)
        {
            int count = 0;
            for (int i = start; i < start + length && i < text.Length; i++)
            {
                if (char.IsDigit(text[i]) || IsSeparatorAt(text, i, separator))
                    count++;
            }
            return count;
        }

        /// <summary>The text position that follows the first valuePosition value characters.</summary>
        public static int GetSelectionPositionFromValuePosition(int valuePosition, string text, string separator, bool hasSeparator)
        {
            int count = 0;
            bool separatorSeen = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (count == valuePosition)
                    return i;
                if (char.IsDigit(text[i]))
                {
                    count++;
                }
                else if (hasSeparator && !separatorSeen && IsSeparatorAt(text, i, separator))
                {
                    count++;
                    separatorSeen = true;
                }
            }
            return text.Length;
        }

        public static string GetCurrencySeparator(CultureInfo culture)
        {
            return culture.NumberFormat.CurrencyDecimalSeparator;
        }

        private static bool IsSeparatorAt(string text, int index, string separator)
        {
            return !string.IsNullOrEmpty(separator) && string.CompareOrdinal(text, index, separator, 0, separator.Length) == 0;
        }
    }
}
