/*
 * Two helpers that both reject null input: one returns a list's first element or the default
 * value, the other compares byte arrays by length and then element by element.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Helper methods for lists and arrays.
/// </summary>
internal static class ArrayHelpers
{
    internal static T TakeFirst<T>(List<T> list)
    {
        if (list == null)
        {
            throw new ArgumentNullException();
        }

        if (list.Count > 0)
        {
            return list[0];
        }

        // An empty list returns default(T), which is null for reference types and so looks the
        // same as a list whose first item is null.
        return default(T);
    }

    internal static bool BytesEqual(byte[] first, byte[] second)
    {
        if (first == null || second == null)
        {
            throw new ArgumentNullException();
        }

        if (first == second)
        {
            return true;
        }

        if (first.Length != second.Length)
        {
            return false;
        }

        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }

        return true;
    }
}
