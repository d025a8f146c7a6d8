/// <summary>
/// Exposes state values through typed accessors: each method casts the gqo member to IStateSource
/// and returns that call's result unchanged, so a null from a nullable accessor passes straight
/// through.
/// </summary>
internal sealed class StateAdapter : CacheNode, IStateReadable, ValueSource2, IEntryProvider, IEntryOwner
{
    /// <summary>
    /// Both arguments go to the base constructor.
    /// </summary>
    public StateAdapter(ImportScope scope, IStateSource source) : base(scope, source) { }
    public bool? OptionalFlag() { return ((IStateSource)this.gqo).skv(); }
    public bool RequiredFlag() { return ((IStateSource)this.gqo).skw(); }
    public int? OptionalCount() { return ((IStateSource)this.gqo).skx(); }
    public bool? OptionalToggle() { return ((IStateSource)this.gqo).sky(); }
    public string Label() { return ((IStateSource)this.gqo).skz(); }
}
