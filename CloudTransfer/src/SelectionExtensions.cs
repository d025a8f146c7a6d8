/// <summary>
/// Small null-aware selection helpers, plus a writer that prints doubles in invariant culture.
/// </summary>
internal static class SelectionExtensions
{
    public static void WriteInvariant(this System.IO.TextWriter writer, double value)
    {
        // Invariant culture keeps the output independent of the current thread culture.
        writer.Write(
            value.ToString(StringLookup.GetString(-588457560),
                System.Globalization.CultureInfo.InvariantCulture));
    }

    internal static
        System.Nullable<TResult>
        SelectNullableValue<TArg, TResult>(
            this TArg source,
            System.Func<TArg, TResult> selector)
        where TArg : class
        where TResult : struct
    {
        // A null source yields an empty Nullable without calling the selector.
        if (source != null)
        {
            return new System.Nullable<TResult>(selector.Invoke(source));
        }

        return default(System.Nullable<TResult>);
    }

    internal static TResult SelectReferenceValue<TArg, TResult>(this TArg source, System.Func<TArg, TResult> selector)
        where TArg : class where TResult : class
    {
        // Same rule for reference results: a null source gives null and the selector is skipped.
        if (source != null)
        {
            return selector.Invoke(source);
        }

        return default(TResult);
    }
}
