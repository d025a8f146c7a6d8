/*
 * Exposes three reads of its source, each casting Source to NullableSource and forwarding the
 * call, so an InvalidCastException follows if Source holds another type.
 */
#region

#endregion

internal sealed class NullableValueAdapter : CacheNode, IValueSource2, ValueSource2, IEntryProvider, IEntryOwner
{
    public NullableValueAdapter(ImportScope scope, NullableSource source) : base(scope, source)
    {
    }

    public bool? ReadNullableFlag()
    {
        return ((NullableSource)Source).GetNullableFlag();
    }

    public bool ReadFlag()
    {
        return ((NullableSource)Source).GetFlag();
    }

    public int? ReadNullableNumber()
    {
        return ((NullableSource)Source).GetNullableNumber();
    }
}
