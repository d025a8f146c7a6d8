/// <summary>
/// Exposes WrapperBase under the listed interfaces, adding no members beyond passing both
/// constructor arguments to WrapperBase.
/// </summary>
internal class PassthroughWrapper : WrapperBase, ValueSource2, IEntryProvider, IEntryOwner
{
    public PassthroughWrapper(WrappedTarget target, bool flag) : base(target, flag)
    {
    }
}
