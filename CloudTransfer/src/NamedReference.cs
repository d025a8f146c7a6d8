/// <summary>
/// Stores an owner, an identifier, a name and an optional payload as read-only values of a named
/// element. Both constructors pass owner, identifier and name through NameSplitter.EnsureNotNull
/// before storing them, while the payload gets no such check.
/// </summary>
internal sealed class NamedReference : NamedElementBase
{
    private readonly IEntryOwner owner;
    private readonly string identifier;
    private readonly string name;
    private readonly object payload;
    public NamedReference(IEntryOwner owner,  string identifier,  string name, object payload)
    {
        NameSplitter.EnsureNotNull<IEntryOwner>(owner, StringLookup.GetString(-588467863));
        NameSplitter.EnsureNotNull<string>(identifier, StringLookup.GetString(-588468155));
        NameSplitter.EnsureNotNull<string>(name, StringLookup.GetString(-588467814));
        this.owner = owner;
        this.identifier = identifier;
        this.name = name;
        this.payload = payload;
    }
    
    /// <summary>
    /// This form never assigns payload, so it stays null and GetPayload returns null.
    /// </summary>
    public NamedReference(IEntryOwner owner,  string identifier,  string name)
    {
        NameSplitter.EnsureNotNull<IEntryOwner>(owner, StringLookup.GetString(-588467863));
        NameSplitter.EnsureNotNull<string>(identifier, StringLookup.GetString(-588468155));
        NameSplitter.EnsureNotNull<string>(name, StringLookup.GetString(-588467814));
        this.owner = owner;
        this.identifier = identifier;
        this.name = name;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public IEntryOwner GetOwner()
    {
        return this.owner;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public string GetIdentifier()
    {
        return this.identifier;
    }
    
    public string Name
    {
        get
        {
            return this.name;
        }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public object GetPayload()
    {
        return this.payload;
    }
}
