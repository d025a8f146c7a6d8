using System.Collections.Generic;
using System.Linq;

internal static class EntryExtensions
{
    /// <summary>
    /// Get all entries holding an instance of <typeparamref name="T">T</typeparamref>, wrapped into <see cref="TypedEntry{T}">TypedEntry</see>
    /// </summary>
    /// <typeparam name="T">Return type</typeparam>
    /// <param name="expressions">IEnumerable instance</param>
    /// <returns>All instances of <typeparamref name="T">T</typeparamref> as <see cref="TypedEntry{T}">TypedEntry</see></returns>
    internal static IEnumerable<TypedEntry<T>> WrapEntries<T>(this IEnumerable<RawEntry> expressions) where T : class
    {
        foreach (RawEntry expression in expressions)
        {
            // An entry that already is a TypedEntry of T is passed through as is rather than
            // wrapped again.
            TypedEntry<T> result = expression as TypedEntry<T>;
            if (result != null)
			{
				yield return result;
			}
			else if (expression.ResolveToObject() is T)
			{
                // Otherwise a new wrapper is built from the entry's type name, context and
                // resolved value; entries whose value is not a T are skipped.
                yield return new TypedEntry<T>(expression.GetTypeName(), expression.GetContext(), expression.ResolveAs<T>());
			}
        }
    }

    /// <summary>
    /// Get all instances of <typeparamref name="T">T</typeparamref> that are held by the entries
    /// </summary>
    /// <typeparam name="T">Return type</typeparam>
    /// <param name="expressions">IEnumerable instance</param>
    /// <returns>All instances of <typeparamref name="T">T</typeparamref></returns>
    internal static IEnumerable<T> SelectValues<T>(this IEnumerable<RawEntry> expressions) where T : class
    {
        return expressions.WrapEntries<T>().Select(x => x.GetWrapped());
    }

    /// <summary>
    /// Yields only entries reporting IsValid, cast to ValidEntry; an invalid entry is dropped, and
    /// a valid one that is not a ValidEntry throws on the cast.
    /// </summary>
    internal static IEnumerable<ValidEntry> FilterEntries(this IEnumerable<RawEntry> expressions)
    {
        foreach (RawEntry expression in expressions)
        {
            if (expression.IsValid())
            {
                yield return (ValidEntry)expression;
            }
        }
    }
}
