/*
 * Converts between a list of strings and one separator-joined string, so a list can be stored as a
 * single text value and read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public static class MappingHelpers
    {
        public static string GetStringFromList(IEnumerable<string> list, string separator)
        {
            return list == null ? string.Empty : string.Join(separator, list);
        }

        public static List<string> GetListFromString(string list, string separator)
        {
            // Null, empty or whitespace input gives an empty list, and empty pieces are dropped,
            // so "a,,b" split on "," gives a and b.
            return string.IsNullOrWhiteSpace(list) ? new List<string>(0) : list.Split(new[]{ separator }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

    }
}
