/*
 * String extensions. Trimm, XMLEncode and XMLDecode return an empty string for null, while
 * UpperFirst needs a non-empty value.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace PrineMex.Utilities.Strings
{
    public static partial class StringExtensions
    {
        public static string Trimm(this string value)
        {
            string resultValue = value == null ? string.Empty : value.Trim();
            return resultValue;
        }
        public static string XMLEncode(this string value)
        {
            // XmlConvert.EncodeName escapes characters that are not valid in an XML name as
            // _xHHHH_ sequences, and DecodeName reverses them.
            string resultValue = value == null ? string.Empty : XmlConvert.EncodeName(value);
            return resultValue;
        }

        public static string XMLDecode(this string value)
        {
            string resultValue = value == null ? string.Empty : XmlConvert.DecodeName(value);
            return resultValue;
        }
        public static string UpperFirst(this string value)
        {
            // Lowercases the whole value, then swaps in the upper-cased first character, e.g.
            // "hELLO" becomes "Hello". Both case changes use the current culture. Null throws, and
            // so does an empty string, at Substring(0, 1).
            string result = value.ToLower().Remove(0, 1).Insert(0, value.Substring(0, 1).ToUpper());

            return result;
        }
    }
}
