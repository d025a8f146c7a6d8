/*
 * Lazily filters a string down to printable ASCII characters, from space through tilde.
 */
using System;
using System.Collections.Generic;

internal static class PrintableCharFilter
{
    internal static IEnumerable<char> GetPrintableChars(string value)
    {
        foreach (char character in value)
        {
            if (char.IsControl(character))
            {
                continue;
            }

            // The range check also drops every character outside ASCII.
            ushort code = Convert.ToUInt16(character);
            if (code < 32 || code > 126)
            {
                continue;
            }

            yield return character;
        }
    }
}
