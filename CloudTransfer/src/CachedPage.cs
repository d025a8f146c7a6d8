/// <summary>
/// Abstract base that adds nothing and only passes the geometry and component to the Channel
/// constructor.
/// </summary>
internal abstract class PageEntryBase : Channel {
    internal PageEntryBase(GeometryInfo geometry, ComponentBase component) : base(geometry, component) {
    }
}
internal sealed class CachedPage : CacheNode, IExpirable, ValueSource2, IEntryProvider, IEntryOwner {
    public CachedPage(ImportScope scope, PageValue value) : base(scope, value) {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public System.Nullable<int> GetCount() {
        // Casts the inherited gqo through object to PageValue, so it throws InvalidCastException
        // when gqo holds another type.
        return ((PageValue)(object)gqo).nux();
    }
}
