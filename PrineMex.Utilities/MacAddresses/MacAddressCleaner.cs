/*
 * Normalizes MAC address text to upper-case pairs joined by colons, or returns null when the
 * result has neither accepted shape. The steps run in a fixed order. A six-character raw form is
 * expanded first. Then separators are unified, and each colon-separated part is padded with a
 * leading '0' to two characters. Last, a bare 12-digit form is split into pairs, or a 17-character
 * form is accepted.
 */
using PrineMex.Utilities.Converters;
using System;
using System.Linq;
using System.Text;
using PrineMex.Utilities.Converters.Strings;

namespace PrineMex.Utilities.MacAddresses
{
    public class MacAddressCleaner
    {
        private readonly IConverter<string> _leadingZeroesConverter = new DelimitedValuesConverter(':', new PadLeadingCharacterConverter('0', 2));

        public string Convert(string macAddress)
        {
            if (macAddress == null)
                return null;

            // Six characters are read as six raw bytes, and each is written as the lowercase hex
            // of its char code; for example, code 10 becomes "a".
            if (macAddress.Length == 6)
                macAddress = String.Join(":", macAddress.Select(c => ((int)c).ToString("x")));

            macAddress = macAddress.Trim();
            // Dots, spaces and dashes all become colons so that the delimited converter can pad
            // every part, e.g. "1-2-3-4-5-6" becomes "1:2:3:4:5:6".
            macAddress = macAddress.Replace('.', ':').Replace(' ', ':').Replace('-', ':');
            macAddress = _leadingZeroesConverter.Convert(macAddress);
            // Twelve characters with no colon are treated as bare hex. Any other input passes only
            // at 17 characters with a colon at index 2; the later colon positions are not checked.
            if (macAddress.Length == 12 && !macAddress.Contains(':'))
            {
                macAddress = macAddress.Substring(0, 2) + ":" + macAddress.Substring(2, 2) + ":" + macAddress.Substring(4, 2) + ":" + macAddress.Substring(6, 2) + ":" + macAddress.Substring(8, 2) + ":" + macAddress.Substring(10, 2);
            }
            else if (macAddress.Length != 17 || macAddress[2] != ':')
            {
                return null;
            }

            return macAddress.ToUpperInvariant();
        }
    }
}
