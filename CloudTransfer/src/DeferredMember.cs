/*
 * Represents a declared value member whose value is built from the declaration's value expression
 * only when first requested. The import scope it was created with supplies the module name and the
 * symbol scope, and through that scope the member list. The declaration supplies the name and also
 * serves as the location.
 */
using System;

internal sealed class DeferredMember : ResourceBase, IBaseEntity, IValueHolder, IEntryCollection, IDescribable, IEntryOwner, IDeferredValue
{
    protected readonly ImportScope definition;
    protected Declaration declaration;
    /// <summary>
    /// One static delegate is shared by every instance, so GetLazyValue allocates no closure per
    /// call.
    /// </summary>
    private static readonly Func<DeferredMember, IEntryProvider> computeValue = member => member.ComputeLazyValue();
    private readonly ThreadSafeLazy<DeferredMember, IEntryProvider> lazyValue = new ThreadSafeLazy<DeferredMember, IEntryProvider>();
    public DeferredMember(ImportScope definition,  Declaration declaration) : base(declaration)
    {
        this.definition = definition;
        this.declaration = declaration;
    }
    
    public string Name
    {
        get
        {
            return this.declaration.Name;
        }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public string GetDefinitionToken()
    {
        return this.definition.ModuleName();
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public NodeKind GetValueTerm()
    {
        return NodeKind.ValueTerm;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public ValueKind GetValueKind()
    {
        return ValueKind.Value;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public IEntryProvider GetLazyValue()
    {
        // The value comes from ComputeLazyValue on the first call and is served from lazyValue
        // after that.
        return this.lazyValue.GetValue(this, DeferredMember.computeValue, null);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override EntryInfo GetSymbolScope()
    {
        return this.definition.GetScope();
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override IResourceLocation GetLocation()
    {
        return this.declaration;
    }
    
    protected override System.Collections.Generic.IEnumerable<SemanticMember> EnumerateMembers()
    {
        // Members are not stored here; each call asks the definition's scope for them, passing
        // this member and the definition.
        return this.GetSymbolScope().GetMembers(this, this.definition);
    }
    
    private IEntryProvider ComputeLazyValue()
    {
        return EntryInfo.CreateProvider(this.definition, this.declaration.GetValueExpression());
    }
}
