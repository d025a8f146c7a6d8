/// <summary>
/// Passes a ResourceOwner and an ownership flag to the base wrapper, then reads its inner value
/// back typed.
/// </summary>
internal sealed class ScopedHandle : WrapperBase, IReleasable, IEntryProvider, IEntryOwner {
    public ScopedHandle(ResourceOwner owner, bool ownsHandle) : base(owner, ownsHandle) {
    }
    /// <summary>
    /// Casting through object makes a runtime check that throws if the inner value is not a
    /// ResourceOwner.
    /// </summary>
    public ResourceOwner GetResource() {
        return (ResourceOwner)(object)GetInner();
    }
}
