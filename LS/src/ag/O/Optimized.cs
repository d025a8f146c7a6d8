/*
 * Provides Any and FirstOrDefault shortcuts for arrays and Lists that check Length or Count and
 * read index zero directly instead of enumerating.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ag.O
{
	/// <summary>
	/// LINQ implementation, optimized for arrays and simple lists.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class Optimized
    {
	    /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is <b>null</b>.</exception>
	    internal static bool ArrayAny<

	    T>(this T[] source)
        {
            if (source == null)
            {
                // The exception is thrown without a parameter name.
                throw new ArgumentNullException();
            }
            // Returns true for any non-empty array, even one whose elements are all null.
            return source.Length != 0;
        }

        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is <b>null</b>.</exception>
        internal static bool ListAny<

        T>(this List<

            T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException();
            }
            return source.Count != 0;
        }

        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is <b>null</b>.</exception>
        internal static T ArrayFirstOrDefault<

        T>(T[] source)
        {
            // Unlike the other three helpers, this one is not an extension method and must be
            // called as Optimized.ArrayFirstOrDefault(array).
            if (source == null)
            {
                throw new ArgumentNullException();
            }
            // An empty array yields default(T), such as 0 for int, so a stored default value
            // cannot be told apart from an empty array.
            return (source.Length != 0) ? source[0] : default(T);
        }

        /// <exception cref="T:System.ArgumentNullException"><paramref name="source" /> is <b>null</b>.</exception>
        internal static T ListFirstOrDefault<

        T>(this List<

            T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException();
            }
            // An empty list gives default(T), the same as in the array version.
            return (source.Count > 0) ? source[0] : default(T);
        }
    }
}
