/*
 * Reports an enum member name that could not be resolved, as an entry list carrying one diagnostic
 * with code BadUnresolvedEnumMember at the given location.
 */
using System;

internal sealed class UnresolvedEnumMemberError : EntryList, IQueryNode, IDescribable, IEntryOwner
{
    private readonly string name;
    private readonly QuerySource source;
    private static readonly Func<UnresolvedEnumMemberError, BaseNode> computeOwner = error => error.CreateOwner();
    private readonly ThreadSafeLazy<UnresolvedEnumMemberError, BaseNode> lazyOwner = new ThreadSafeLazy<UnresolvedEnumMemberError, BaseNode>();
    /// <summary>
    /// The message is formatted from name before the null check below, so the diagnostic gets the
    /// name exactly as passed.
    /// </summary>
    public UnresolvedEnumMemberError(string name,  QuerySource source,  ContainerRef location) : base(new Diagnostic[] {new Diagnostic(location, ErrorCodes.BadUnresolvedEnumMember, MessageFormatter.FormatUnresolvedEnumMember(name))})
    {
        // A null name is stored as an empty string, so Name never returns null.
        this.name = name ?? (string.Empty);
        this.source = source;
    }
    
    public string Name
    {
        get
        {
            return this.name;
        }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public BaseNode GetOwner()
    {
        return this.lazyOwner.GetValue(this, UnresolvedEnumMemberError.computeOwner, null);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public QuerySource GetSource()
    {
        return this.source;
    }
    
    private BaseNode CreateOwner()
    {
        // The owner is an IntegerNode holding 0; it is built on the first request and then reused
        // from lazyOwner.
        return new IntegerNode(0L);
    }
}
