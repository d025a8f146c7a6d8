/// <summary>
/// Applies the transform returned by settings.abwd() to types found on route options, entries and
/// azo members, using the model and time context given at construction. When abwd() returns null,
/// types pass through unchanged. Otherwise TransformEntry rebuilds a provider from the transformed
/// type and keeps the original __nbacc7914a740dc5bd1311bac() value, and TransformType sends the
/// type through ahb.nsv and discards the resolution it reports.
/// </summary>
internal sealed class TypeTransformResolver : cvs
{
    public TypeTransformResolver(DependencyNode model, cji settings, TimeContext timeContext)
    {
        this.model = model;
        this.settings = settings;
        this.timeContext = timeContext;
    }

    internal override IDataContainer ResolveDescriptor(RouteOptions options)
    {
        if (options != null)
        {
            // Null options give null; otherwise the transformed type is cast, so it must implement
            // IDataContainer.
            return (IDataContainer)TransformType(options.__n64afeab08c3b66f2cdfe9501());
        }

        return null;
    }

    internal override IEntryProvider __n3e3f8c890528d352eeeca0f2(ChildEntry entry)
    {
        if (entry != null && entry.__n0137db3a79ee572041c50c09() != null)
        {
            return TransformEntry(entry.__n0137db3a79ee572041c50c09());
        }

        return null;
    }

    internal override IEntryProvider ResolveFirstCall(
        System.Collections.Generic.IEnumerable<ChildEntry> entries)
    {
        // Only the first entry counts; an empty sequence gives null through FirstOrDefault and the
        // null check in the called method.
        ChildEntry first = System.Linq.Enumerable.FirstOrDefault<ChildEntry>(entries);
        return __n3e3f8c890528d352eeeca0f2(first);
    }

    internal override IEntryProvider ResolveMember(azo member)
    {
        if (member != null)
        {
            return TransformEntry(member.__nb5de6db26a0233aa1ba4e37e());
        }

        return null;
    }

    private IEntryProvider TransformEntry(IEntryProvider entry)
    {
        System.Func<INamed, string, INamed> transform = settings.abwd();
        if (transform == null)
        {
            return entry;
        }

        return ProviderLookup.gsy(TransformType(entry.__n69751135cf76bf6076284cc4()), entry.__nbacc7914a740dc5bd1311bac());
    }

    private INamed TransformType(INamed type)
    {
        System.Func<INamed, string, INamed> transform = settings.abwd();
        if (transform == null)
        {
            return type;
        }

        ExcludedType excluded = type as ExcludedType;
        anm resolution;
        // An ExcludedType whose __ncb35bb39305d30694738a3e0() passes ckn.acbm gets that inner type
        // transformed, rebuilt with its original __nbacc7914a740dc5bd1311bac() value and wrapped
        // in a baf, so the outer wrapping survives the transform.
        if (excluded != null && ckn.acbm(excluded.__ncb35bb39305d30694738a3e0()))
        {
            IEntryProvider elementType = excluded.__ncb35bb39305d30694738a3e0();
            INamed transformed = ahb.nsv(model, null, FrameworkLookup.ipk(elementType), transform, timeContext, out resolution);
            return new baf(ProviderLookup.gsy(transformed, elementType.__nbacc7914a740dc5bd1311bac()));
        }

        return ahb.nsv(model, null, ProviderLookup.gsk(type), transform, timeContext, out resolution);
    }

    private readonly DependencyNode model;
    private readonly cji settings;
    private readonly TimeContext timeContext;
}
