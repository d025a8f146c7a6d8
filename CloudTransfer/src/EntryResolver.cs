/*
 * Resolves a requested name to an INamed for an import scope. Result asks the ThreadSafeLazy field
 * for its value, passing this resolver and the static resolveFunc, which calls Resolve on it.
 * Resolve first looks the name up as a class in the scope. If that fails, it builds a
 * FallbackEntry from the scope's alias for the name, or the name itself, plus Origin().
 */
using System;
internal sealed class EntryResolver : ResourceBase, IEntryProvider, IEntryOwner
{
    private readonly ImportScope importScope;
    private readonly IResourceRequest resourceRequest;
    private readonly ThreadSafeLazy<EntryResolver,INamed> result = new ThreadSafeLazy<EntryResolver,INamed>();
    public EntryResolver( ImportScope scope, IResourceRequest request) : base(request)
    {
        importScope = scope;
        resourceRequest = request;
    }
    public INamed Result()
    {
        return result.GetValue(this, resolveFunc, null);
    }
    public bool IsOptional()
    {
        return resourceRequest.IsOptional();
    }
    public override EntryInfo Descriptor()
    {
        return importScope.GetScope();
    }
    public override IResourceLocation Location()
    {
        return resourceRequest;
    }
    public override string ToString()
    {
        return ObjectDescriptor.Describe(this);
    }
    private INamed Resolve()
    {
        INamed found = importScope.FindClass( resourceRequest.GetName() );
        INamed entry = found;
        // A lookup miss never yields null here, because the fallback entry is always constructed
        // instead.
        if ( found == null )
        {
            entry = new FallbackEntry( importScope.ResolveAlias( resourceRequest.GetName() ) ?? resourceRequest.GetName(), Origin() );
        }
        return entry;
    }
    /// <summary>
    /// A static delegate lets Result pass the resolve step without capturing this; the resolver
    /// itself is the argument.
    /// </summary>
    private static readonly Func<EntryResolver,INamed> resolveFunc = ResolveEntry;
    private static INamed ResolveEntry( EntryResolver resolver)
    {
        return resolver.Resolve();
    }
}
